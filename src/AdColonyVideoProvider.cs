public class AdColonyVideoProvider : VideoProvider
{
    public string zoneId;

    public AdColonyVideoProvider()
    {
        GameSettings.instance.definition.videoProviderPriorities.Get("adcolony", ref this.priority);
    }

    public override void CheckInventory(bool isFire)
    {
        bool flag = AdColonyHandler.IsVideoAvailable(this.zoneId);
        VideoInventory.debugStr += "\nAdColony.CheckInventory - isAvailable:" + flag;
        if (flag)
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
