/*
 * Declares the contract a platform-specific interstitial ad helper implements.
 */
namespace FenbeTec
{
    public interface IAdmobInterstitialDeviceHelper
    {
        void Initialize();

        bool IsAvailable();

        void ShowInterstitial();

        void HideBanner();
    }
}
