/// <summary>
/// Implementing this together with IInterstitialAd lets one public Initialise satisfy both
/// interfaces.
/// </summary>
public interface IRewardedVideoAd
{
    void Initialise();
    bool isReady();
    /// <param name="rebornAd">Только для реанимации на уровне</param>
    bool TryShow(bool rebornAd = false);
}
