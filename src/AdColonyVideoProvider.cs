/// <summary>
/// Offers one AdColony zone's reward video to VideoInventory. The constructor reads its priority
/// from the "adcolony" entry of the settings. CheckInventory adds it when the zone has a video, and
/// Play shows that video.
/// </summary>
public class AdColonyVideoProvider : VideoProvider
{
    public string zoneId;

    public AdColonyVideoProvider()
    {
        GameSettings.instance.definition.videoProviderPriorities.Get("adcolony", ref this.priority);
    }

    public override void CheckInventory(bool isFire)
    {
        bool isAvailable = AdColonyHandler.IsVideoAvailable(this.zoneId);
        VideoInventory.debugStr += "\nAdColony.CheckInventory - isAvailable:" + isAvailable;
        if (isAvailable)
        {
            VideoInventory.AddToCurrentInventory(this);
        }
        if (isFire)
        {
            VideoInventory.FireInventoryCheckUpdate();
        }
    }

    internal override bool Play()
    {
        return AdColonyHandler.PlayVideo(this.zoneId);
    }
}
