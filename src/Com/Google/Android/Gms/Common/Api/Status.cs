/*
 * Declares a result that carries a status, and a callback that receives such results.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;
namespace Com.Google.Android.Gms.Common.Api
{
 public interface Result {
 Status getStatus();
}
 /// <summary>
 /// R is constrained to Result, so onResult can always read the status.
 /// </summary>
 public interface ResultCallback<R>
         where R : Result{
 void onResult(R arg_Result_1);
}
}
