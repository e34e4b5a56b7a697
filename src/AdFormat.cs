/// <summary>
/// Integer codes for ad kinds, numbered one through seven, with no member for zero.
/// </summary>
public enum AdFormat : int
{
    INTERSTITIAL = 1,
    VIDEO = 2,
    REWARDED = 3,
    BANNER = 4,
    POPUP = 5,
    OFFERWALL = 6,
    NATIVE = 7
}
