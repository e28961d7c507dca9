/*
 * Tracks the gap between server time and local UTC as measured at the last Refresh and applies it
 * to the current local clock. For example, if the server reports 1000 when the local clock reads
 * 990, then later, at local 1050, Now gives 1060.
 */
using UnityEngine;

public static class NTPDate {
	private static MongoDate serverTime = MongoDate.NowUTC;
	private static MongoDate localTime = MongoDate.NowUTC;

	public static MongoDate Now {
		get {
			return MongoDate.NowUTC + (serverTime - localTime);
		}
	}

	/// <param name="requestStartTime">When was the request started?</param>
	/// <param name="requestServerTime">When did the server say it was?</param>
	public static void Refresh(MongoDate requestStartTime, MongoDate requestServerTime) {
		localTime = MongoDate.NowUTC;
		serverTime = requestServerTime;

		// These durations only feed the log; the offset used by Now is not corrected for latency.
		int requestDuration = localTime.sec - requestStartTime.sec;
		int serverDuration = serverTime.sec - requestStartTime.sec;
		int diff = requestDuration - serverDuration;

		Debug.LogWarning(
			string.Format("NTPDate::Refresh()\nrequestDuration:{0}\nserverDuration:{1}\nclientOffset:{2}\nLocalUTC:" + localTime.Pretty() + "\nServerUTC:" + serverTime.Pretty() + "\nAdjustedUTC:" + Now.Pretty(), 
				requestDuration, 
				serverDuration, 
				diff)
		);
	}
}
