// Stand-in for the phone's side of Xamarin.Essentials: preferences and the secure store are kept in
// a file beside the running program, so that the next start finds them; the dialer prints the
// number that it would call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "preferences.json");

        static Dictionary<string, string> Load()
        {
            return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        static void Change(Action<Dictionary<string, string>> change)
        {
            var values = Load();
            change(values);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static string Get(string key, string defaultValue) => Load().TryGetValue(key, out var value) ? value : defaultValue;

        public static void Set(string key, string value) => Change(values => values[key] = value);

        public static void Remove(string key) => Change(values => values.Remove(key));
    }

    public static class SecureStorage
    {
        // The phone's key store, in the same file under keys of its own.
        public static Task<string> GetAsync(string key) => Task.FromResult(Preferences.Get("secure:" + key, null));

        public static Task SetAsync(string key, string value)
        {
            Preferences.Set("secure:" + key, value);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Console.WriteLine("dial: " + number);
    }
}
