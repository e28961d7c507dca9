/// <summary>
/// Flurry answers availability later, by event, so the provider adds itself and sends the update
/// then.
/// </summary>
public class FlurryVideoProvider : VideoProvider
{
    public string videoType;

    public string currency;

    public int reward;

    public FlurryVideoProvider()
    {
        // Priority comes from the "flurry" entry of the settings.
        GameSettings.instance.definition.videoProviderPriorities.Get("flurry", ref this.priority);
    }

    public override void CheckInventory(bool isFire)
    {
        // The answer comes later through one of these two events. isFire is not used here, because
        // OnAvailable fires the inventory update itself.
        FlurryHandler.adAvailableForSpace += OnAvailable;
        FlurryHandler.adNotAvailableForSpace += OnNotAvailable;
        FlurryHandler.CheckIfAdIsAvailable(this.videoType);
    }

    private void OnAvailable()
    {
        // Both handlers are unhooked first, so this answer ends the check. A not-available answer
        // only unhooks them and adds nothing.
        OnNotAvailable();
        VideoInventory.debugStr += "\nFlurry.CheckInventory - isAvailable:True";
        VideoInventory.AddToCurrentInventory(this);
        VideoInventory.FireInventoryCheckUpdate();
    }

    private void OnNotAvailable()
    {
        FlurryHandler.adAvailableForSpace -= OnAvailable;
        FlurryHandler.adNotAvailableForSpace -= OnNotAvailable;
    }

    internal override bool Play()
    {
        return FlurryHandler.DisplayAd(this.videoType, this.currency, this.reward);
    }
}
