// Stand-in for Firebase Analytics: prints each event and user property it is given.
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        private readonly string name;
        private readonly object value;

        public Parameter(string name, string value) { this.name = name; this.value = value; }
        public Parameter(string name, long value) { this.name = name; this.value = value; }
        public Parameter(string name, double value) { this.name = name; this.value = value; }

        public override string ToString()
        {
            return name + "=" + value;
        }
    }

    public static class FirebaseAnalytics
    {
        /// <summary>
        /// The real SDK also has LogEvent overloads that take one parameter name and value; this
        /// stub has only this params form.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("[FirebaseAnalytics] " + name + " {" + string.Join(", ", (object[])parameters) + "}");
        }

        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("[FirebaseAnalytics] user property " + name + "=" + property);
        }
    }
}
