/// <summary>
/// A video provider whose priority comes from its entry in the provider priorities. When enabled in
/// settings, checking inventory requests a full-screen ad for its currency, and Play shows that ad.
/// </summary>
public class TapjoyVideoProvider : VideoProvider
{
    public string currency;

    public TapjoyVideoProvider()
    {
        GameSettings.instance.definition.videoProviderPriorities.Get("tapjoy", ref this.priority);
    }

    public override void CheckInventory(bool isFire)
    {
        if (!GameSettings.instance.definition.tapJoyEnabled)
        {
            return;
        }
        TapjoyHandler.instance.GetFullScreenAdWithCurrencyID(this.currency);
    }

    internal override bool Play()
    {
        return TapjoyHandler.instance.ShowFullScreenAd();
    }
}
