// Part of the stand-in phone (stubs/Host): what Forms.Init and an Android head project give
// Xamarin.Forms, minus drawing.
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandInPhone;

/// <summary>Device.PlatformServices: what Forms asks "the platform" for.</summary>
public sealed class PlatformServices(UiLoop loop) : IPlatformServices
{
    public string RuntimePlatform => Device.Android;
    public bool IsInvokeRequired => !loop.IsUiThread;
    public OSAppTheme RequestedTheme => OSAppTheme.Light;

    public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);
    public Ticker CreateTicker() => new NoAnimationTicker();
    public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException("The app starts no timers.");

    // DependencyService scans these for [assembly: Dependency]; Xamarin.Forms.Xaml must be among them.
    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Union(new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly }).ToArray();

    public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
    public string GetMD5Hash(string input) => GetHash(input);

    // Android's sizes (sp).
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
        NamedSize.Body => 16, NamedSize.Caption => 12, NamedSize.Header => 96, NamedSize.Subtitle => 16,
        NamedSize.Title => 24, _ => 14,
    };

    public Color GetNamedColor(string name) => Color.Default;

    // Only image loaders and renderers call these; there are none.
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
        Task.FromException<Stream>(new NotSupportedException($"No image loading on the stand-in phone: {uri}"));
    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No image cache on the stand-in phone.");
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new(new Size(-1, -1));

    public void OpenUriAction(Uri uri) => Console.WriteLine($"[browser] {uri}");
    public void QuitApplication() { }
}

/// <summary>Animations finish at once, as on a device with animations switched off.</summary>
public sealed class NoAnimationTicker : Ticker
{
    public override bool SystemEnabled => false;
    protected override void EnableTimer() { }
    protected override void DisableTimer() { }
}

/// <summary>Device.Info: a 360x640 dp phone at density 3.</summary>
public sealed class PhoneDeviceInfo : DeviceInfo
{
    public override Size PixelScreenSize => new(1080, 1920);
    public override Size ScaledScreenSize => new(360, 640);
    public override double ScalingFactor => 3;
}

/// <summary>ISystemResourcesProvider (Application's constructor asks for it): the Device.Styles keys.</summary>
public sealed class SystemResources : ISystemResourcesProvider
{
    public IResourceDictionary GetSystemResources()
    {
        var dictionary = new ResourceDictionary();
        void Add(string key, double size) => dictionary[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
        Add(Device.Styles.TitleStyleKey, 24);
        Add(Device.Styles.SubtitleStyleKey, 16);
        Add(Device.Styles.BodyStyleKey, 16);
        Add(Device.Styles.CaptionStyleKey, 12);
        Add(Device.Styles.ListItemTextStyleKey, 16);
        Add(Device.Styles.ListItemDetailTextStyleKey, 14);
        return dictionary;
    }
}
