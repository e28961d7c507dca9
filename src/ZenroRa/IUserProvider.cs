namespace ZenroRa
{
	/// <summary>
	/// Makes the local user, so a game can keep its own User subclass.
	/// </summary>
	public interface IUserProvider
	{
		User CreateUser();
	}
}
