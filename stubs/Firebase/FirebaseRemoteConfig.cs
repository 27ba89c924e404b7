// Stand-in for Firebase Remote Config (its old static API): holds no remote values, so every value is the static
// default, unless the host puts values on the server (ServerValues): a fetch brings them and ActivateFetched makes
// them the remote values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public enum ValueSource { StaticValue, RemoteValue }

    public class ConfigSettings
    {
        public bool IsDeveloperMode { get; set; }
    }

    public struct ConfigValue
    {
        public ConfigValue(ValueSource source, string value)
        {
            Source = source;
            StringValue = value;
        }

        public ValueSource Source { get; }
        public string StringValue { get; }
    }

    public static class FirebaseRemoteConfig
    {
        public static ConfigSettings Settings { get; set; } = new ConfigSettings();

        // What the server would answer, by key; empty by default.
        public static readonly Dictionary<string, string> ServerValues = new Dictionary<string, string>();

        private static Dictionary<string, string> fetched = new Dictionary<string, string>();
        private static Dictionary<string, string> active = new Dictionary<string, string>();

        public static ConfigValue GetValue(string key)
        {
            return active.TryGetValue(key, out string value)
                ? new ConfigValue(ValueSource.RemoteValue, value)
                : new ConfigValue(ValueSource.StaticValue, string.Empty);
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            fetched = new Dictionary<string, string>(ServerValues);
            return Task.CompletedTask;
        }

        // True when the fetched values differ from the active ones, which they then replace.
        public static bool ActivateFetched()
        {
            if (fetched.Count == active.Count && !fetched.Except(active).Any())
            {
                return false;
            }
            active = fetched;
            return true;
        }
    }
}
