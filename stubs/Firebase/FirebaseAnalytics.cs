// Stand-in for Firebase.Analytics.FirebaseAnalytics (Firebase Analytics SDK): each call is logged with its name and parameters.
using System;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static string UserPropertySignUpMethod
        {
            get { return "sign_up_method"; }
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Host.Log("Analytics: SetAnalyticsCollectionEnabled " + enabled);
        }

        public static void SetUserProperty(string name, string property)
        {
            Host.Log("Analytics: SetUserProperty " + name + " = " + property);
        }

        public static void SetUserId(string userId)
        {
            Host.Log("Analytics: SetUserId " + userId);
        }

        public static void SetMinimumSessionDuration(TimeSpan timeSpan)
        {
            Host.Log("Analytics: SetMinimumSessionDuration " + timeSpan);
        }

        public static void SetSessionTimeoutDuration(TimeSpan timeSpan)
        {
            Host.Log("Analytics: SetSessionTimeoutDuration " + timeSpan);
        }

        /// <summary>
        /// The event only goes to the host log, unlike Firebase, which records it and uploads it to
        /// the project's analytics.
        /// </summary>
        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Host.Log("Analytics: LogEvent " + name + " " + parameterName + " = " + parameterValue);
        }
    }
}
