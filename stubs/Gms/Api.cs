// Stand-in for the Play services SDK types the Gms interfaces in src/ name
// (Com.Google.Android.Gms.Common.Api): declarations only. Compiled with src/, beside Result.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }

	public interface PendingResult<R> where R : Result { }

	public interface GoogleApiClient { }
}
