/*
 * Receives the integer result of the storage and coarse-location permission requests, with one
 * callback for each.
 */
namespace AppodealAds.Unity.Common
{
    public interface IPermissionGrantedListener
    {
        void writeExternalStorageResponse(int result);
        void accessCoarseLocationResponse(int result);
    }
}
