/// <summary>
/// Banner size options numbered explicitly from 1 to 8, so the default value 0 matches no member.
/// </summary>
public enum GADAdSize
{
    kGADAdSizeBanner = 1,
    kGADAdSizeLargeBanner = 2,
    kGADAdSizeMediumRectangle = 3,
    kGADAdSizeFullBanner = 4,
    kGADAdSizeLeaderboard = 5,
    kGADAdSizeSkyscraper = 6,
    kGADAdSizeSmartBannerPortrait = 7,
    kGADAdSizeSmartBannerLandscape = 8
}
