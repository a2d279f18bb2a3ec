/*
 * A result exposes a Status, and a typed callback receives one such result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}

    public interface ResultCallback<R> where R : Result
    {
        void onResult(R result);
    }

}
