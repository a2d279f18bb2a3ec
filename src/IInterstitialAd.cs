/// <summary>
/// Interstitial ad contract: initialise, check readiness, and attempt to show.
/// </summary>
public interface IInterstitialAd
{
    void Initialise();
    bool isInterstitialReady();
    bool TryShowInterstitial();
}
