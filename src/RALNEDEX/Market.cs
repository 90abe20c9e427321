/*
 * An enum naming three app stores, one value for each.
 */
namespace RALNEDEX
{
    public enum Market
    {
        GooglePlay,
        Amazon,
        AppStore
    }
}
