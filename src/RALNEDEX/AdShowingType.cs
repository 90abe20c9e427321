/*
 * An enum naming three ad networks, one value for each.
 */
namespace RALNEDEX
{
    public enum AdShowingType
    {
        UnityAds,
        AdColony,
        Chartboost
    }
}
