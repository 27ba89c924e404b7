// Stand-in for Firebase Remote Config (its old static API): holds no remote values, so every value is the static default.
using System;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public enum ValueSource { StaticValue, RemoteValue, DefaultValue }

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

        public static ConfigValue GetValue(string key)
        {
            return new ConfigValue(ValueSource.StaticValue, string.Empty);
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            return false;
        }
    }
}
