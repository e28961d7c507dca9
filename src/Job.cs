using System;

/// <summary>
/// A job of a JobCollection; it reports its end, and whether it was killed, through jobComplete.
/// </summary>
public class Job
{
	public event Action<Job, bool> jobComplete;
}
