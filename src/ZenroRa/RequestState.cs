/*
 * Immutable record of a finished request's error and time; success simply means the error is null.
 */
namespace ZenroRa
{
	public struct RequestState
	{
		public enum Result 
		{
			ERROR=0,
			SUCCESS=1,
		}
		
		public readonly float time;
		public readonly APIError error;
		
		public RequestState (APIError error, float time) 
		{
			this.error = error;
			this.time = time;
		}
		
		public Result result 
		{
			get 
			{ 
				return error != null? Result.ERROR : Result.SUCCESS; 
			}
		}
	}
}
