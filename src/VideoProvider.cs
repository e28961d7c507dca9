/// <summary>
/// The base video source, holding a priority and a location. Its inventory check does nothing and
/// its Play returns false unless a subclass overrides them.
/// </summary>
public class VideoProvider
{
    public int priority;

    public string location = string.Empty;

    public VideoProvider()
    {
    }

    public virtual void CheckInventory(bool isFire)
    {
    }

    internal virtual bool Play()
    {
        return false;
    }
}
