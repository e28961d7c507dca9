// Stands in for the game's Java tracking plug-in (com.renrorel.tracking.Tracking): the install referrer and device ids of a plain device.
namespace com.renrorel.tracking
{
	public static class Tracking
	{
		public static string GetReferrer()
		{
			return "utm_source=google-play&utm_medium=organic";
		}

		public static string GetIMEI()
		{
			return "000000000000000";
		}

		public static string GetMACAddress()
		{
			return "02:00:00:00:00:00";
		}
	}
}
