/*
 * Two readiness states an adapter can report: NotReady and Ready.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum AdapterState {
        NotReady  = 0,
        Ready = 1
    }
}
