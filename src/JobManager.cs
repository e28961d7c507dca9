using UnityEngine;

public class JobManager : MonoBehaviour
{
	private static JobManager _instance = null;
	public static JobManager instance
	{
		get
		{
			// If we don't have an instance yet, try to find one.
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(JobManager)) as JobManager;

				// If we found no instance, create an instance ourselves to ensure we
				// always will have an instance we can use.
				if (!_instance)
				{
					GameObject go = new GameObject("JobManager");

					_instance = go.AddComponent<JobManager>();
				}
			}

			return _instance;
		}
	}

	void OnApplicationQuit()
	{
		// Cleared on quit so the static field does not keep the reference after shutdown.
		_instance = null;
	}
}
