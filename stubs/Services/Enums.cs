// Stand-in for the ad and analytics SDK enums the scripts name (AdType, AnalyticsPlatform).
public enum AdType
{
    Unknow,
    Interstitial,
}

public enum AnalyticsPlatform
{
    GP = 32,
}
