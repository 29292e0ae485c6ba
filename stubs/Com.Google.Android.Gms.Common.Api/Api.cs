// Stand-in for Com.Google.Android.Gms.Common.Api.Status, GoogleApiClient and PendingResult<R> (Google Play services Java bindings): empty types the vendored src/Com/Google files name.
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Status
    {
    }

    public interface GoogleApiClient
    {
    }

    public interface PendingResult<R>
    {
    }
}
