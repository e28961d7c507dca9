/// <summary>
/// A video provider whose priority comes from its priorities entry. When enabled in settings, it
/// asks its handler whether an ad is available, appends the answer to the inventory debug text, and
/// adds itself to the current inventory if one is. If isFire is true, it fires the inventory update
/// even when disabled. Play shows an incentivized ad using its name, currency and reward.
/// </summary>
public class VungleVideoProvider : VideoProvider
{
    public string name;

    public string currency;

    public int reward;

    public VungleVideoProvider()
    {
        GameSettings.instance.definition.videoProviderPriorities.Get("vungle", ref this.priority);
    }

    public override void CheckInventory(bool isFire)
    {
        if (!GameSettings.instance.definition.vungleEnabled)
        {
            if (isFire)
            {
                VideoInventory.FireInventoryCheckUpdate();
            }
            return;
        }
        bool isAvailable = VungleHandler.CheckIfAdIsAvailable();
        VideoInventory.debugStr = string.Concat(new object[] { VideoInventory.debugStr, "\nVungle.CheckInventory - isAvailable:", isAvailable });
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
        return VungleHandler.DisplayIncentivizedAd(false, this.name, this.currency, this.reward);
    }
}
