/*
 * Tracks pending jobs and raises allJobsComplete when the last one finishes. An empty collection
 * never raises it, and it fires again each time the count falls back to zero.
 */
using System;
using System.Collections.Generic;


public class JobCollection
{
    public List<Job> _jobList = new List<Job>();

    public event Action allJobsComplete;

    public void AddJob(Job j)
    {        
		j.jobComplete += OnJobComplete;
        _jobList.Add(j);
		
    }

	void OnJobComplete(Job completedJob, bool wasKilled)
	{
		// The job is removed before the count check, so completing the final job leaves the count
		// at zero and raises the event.
		_jobList.Remove(completedJob);
        if (_jobList.Count == 0 && allJobsComplete != null)
		{
            allJobsComplete();
		}
	}

}
