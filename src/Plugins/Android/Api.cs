/*
 * Declares Result, which exposes a Status, and ResultCallback, whose type argument must implement
 * Result.
 */
namespace Com.Google.Android.Gms.Common.Api {
//--  Stubbed --///
    public interface Result {
        //Stubbed
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
    
    public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result {
        //Stubbed
        void onResult(R arg_Result_1);
    } // ResultCallback
} // Api
