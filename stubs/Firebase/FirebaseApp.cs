// Stand-in for Firebase.FirebaseApp and DependencyStatus (Firebase SDK): the dependency check always finds everything available.
using System;
using UnityEngine;

namespace Firebase
{
    public sealed class FirebaseApp
    {
        private FirebaseApp()
        {
        }

        public static DependencyStatusTask CheckAndFixDependenciesAsync()
        {
            Host.Log("Analytics: CheckAndFixDependenciesAsync");
            return new DependencyStatusTask(DependencyStatus.Available);
        }
    }

    public enum DependencyStatus
    {
        Available,
    }

    /// <summary>
    /// Stands in for the Task&lt;DependencyStatus&gt; the SDK returns. A real Task runs ContinueWith
    /// on a pool thread, where the game's continuation would race the engine loop; this one runs
    /// the continuation on the engine loop's thread at the start of the next frame.
    /// </summary>
    public sealed class DependencyStatusTask
    {
        internal DependencyStatusTask(DependencyStatus result)
        {
            Result = result;
        }

        public DependencyStatus Result { get; }

        public void ContinueWith(Action<DependencyStatusTask> continuation)
        {
            Host.NextFrame(() => continuation(this));
        }
    }
}
