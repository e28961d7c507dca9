/// <summary>
/// A value kept for ttl seconds by a TTLCollection.
/// </summary>
public class TTLData<T>
{
	public T data;
	public readonly double ttl;
	internal double expires;

	public TTLData(T data, double ttl)
	{
		this.data = data;
		this.ttl = ttl;
	}
}
