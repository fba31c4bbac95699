// Stand-in for the device APIs of the Xamarin.Essentials package: the served package only throws
// off a phone. Preferences and secure storage keep values in memory; the device is the stand-in phone
// (stubs/Host); permissions are granted; the browser records and prints the address it is sent to.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        static T Read<T>(string key, T defaultValue) =>
            Values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string value) => Values[key] = value;
        public static void Set(string key, int value) => Values[key] = value;
        public static void Set(string key, bool value) => Values[key] = value;

        public static void Remove(string key) => Values.Remove(key);

        public static void Clear() => Values.Clear();
    }

    /// <summary>The phone's keystore-backed storage, apart from the preferences; null for a missing key.</summary>
    public static class SecureStorage
    {
        static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public static Task<string> GetAsync(string key) => Task.FromResult(Values.TryGetValue(key, out var value) ? value : null);

        public static Task SetAsync(string key, string value)
        {
            Values[key] = value ?? throw new ArgumentNullException(nameof(value));
            return Task.CompletedTask;
        }

        public static void RemoveAll() => Values.Clear();
    }

    public readonly struct DevicePlatform
    {
        readonly string _name;
        DevicePlatform(string name) => _name = name;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public override string ToString() => _name;
    }

    public readonly struct DeviceIdiom
    {
        readonly string _name;
        DeviceIdiom(string name) => _name = name;
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public override string ToString() => _name;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static string Model => "Stand-in phone";
        public static string Manufacturer => "stubs/Host";
        public static string Name => Environment.MachineName;
    }

    /// <summary>
    /// On Android, Xamarin.Essentials gives the app package's version name here. This stub instead
    /// gives the version of the assembly that holds Application.Current's type, cut to three parts,
    /// or "" when there is no current application.
    /// </summary>
    public static class AppInfo
    {
        /// <summary>The version of the running app (the assembly of Application.Current).</summary>
        public static string VersionString => Application.Current?.GetType().Assembly.GetName().Version.ToString(3) ?? "";
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public static class Browser
    {
        public static List<string> Opened { get; } = new List<string>();

        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Opened.Add(uri);
            Console.WriteLine($"[browser] {uri}");
            return Task.FromResult(true);
        }
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public abstract class BasePermission { }
        public class Camera : BasePermission { }
        public class Photos : BasePermission { }

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(PermissionStatus.Granted);
    }
}
