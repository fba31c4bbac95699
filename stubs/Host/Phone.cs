// The stand-in phone (stubs/Host): no phone or emulator runs here, so this plays the part of the
// Android head project and the renderers. It starts `new App()` as the platform does, sends pages
// their Appearing as a device does (MainPage, Shell navigation, modals, popups), completes scrolls,
// prints the screen as text and carries out the user's typed commands (Commands.cs).
using System.ComponentModel;
using QUAVILIO.Products.Mobile;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandInPhone;

public sealed partial class Phone : IDisposable
{
    readonly SynchronizationContext? _previousContext;
    readonly Modals _modals;
    Shell? _shell;
    bool _realizeQueued;

    public static TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(45); // longer than a web call may take

    public UiLoop Loop { get; } = new();
    public App App { get; private set; } = null!;

    Phone()
    {
        _previousContext = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(Loop);
        Device.PlatformServices = new PlatformServices(Loop);
        Device.Info = new PhoneDeviceInfo();
        Device.SetIdiom(TargetIdiom.Phone);
        DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        _modals = new Modals(this);
    }

    /// <summary>Starts the app as an Android activity does: new App(), OnStart, then MainPage on screen.</summary>
    public static Phone Start()
    {
        var phone = new Phone();
        phone.Invoke(() =>
        {
            var app = new App();
            Application.SetCurrentApplication(app);
            phone.App = app;
            app.NavigationProxy.Inner = phone._modals;
            app.PropertyChanging += phone.OnAppPropertyChanging;
            app.PropertyChanged += phone.OnAppPropertyChanged;
            app.DescendantAdded += OnDescendantAdded;
            app.SendStart();
            phone.Present(app.MainPage);
        });
        return phone;
    }

    /// <summary>Runs queued UI work until every event handler has finished.</summary>
    public void RunUntilIdle() => Loop.RunUntil(() => Loop.PendingAsyncVoids == 0, Timeout, "the app to finish what it was doing");

    /// <summary>Runs an action on the UI thread, as a user's touch would, then until idle.</summary>
    public void Invoke(Action action)
    {
        Loop.Post(_ => action(), null);
        RunUntilIdle();
    }

    /// <summary>The page on screen: the top popup, else the top modal, else the Shell's page, else MainPage.</summary>
    public Page TopPage => PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Visible(_modals.Pages.LastOrDefault() ?? App.MainPage);

    static Page Visible(Page page) => page switch
    {
        Shell shell => shell.CurrentPage ?? shell,
        NavigationPage navigation => navigation.CurrentPage,
        _ => page
    };

    Page? Root => _modals.Pages.LastOrDefault() ?? App?.MainPage;

    // ---------- what the renderers do ----------

    // A ScrollView's renderer scrolls and then reports that it finished; ScrollToAsync waits for that.
    static void OnDescendantAdded(object? sender, ElementEventArgs e)
    {
        if (e.Element is ScrollView scrollView)
        {
            scrollView.ScrollToRequested -= OnScrollToRequested;
            scrollView.ScrollToRequested += OnScrollToRequested;
        }
    }

    static void OnScrollToRequested(object? sender, ScrollToRequestedEventArgs e)
    {
        var scrollView = (ScrollView)sender!;
        ((IScrollViewController)scrollView).SetScrolledPosition(e.ScrollX, e.ScrollY);
        ((IScrollViewController)scrollView).SendScrollFinished();
    }

    void OnAppPropertyChanging(object? sender, Xamarin.Forms.PropertyChangingEventArgs e)
    {
        if (e.PropertyName != nameof(Application.MainPage) || App.MainPage == null) return;
        Root?.SendDisappearing();
        foreach (var modal in _modals.Pages) Track(modal, false);
        _modals.Pages.Clear(); // a new root drops the old modal stack, as Platform.SetPage does
        Watch(null);
    }

    void OnAppPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(Application.MainPage)) Present(App.MainPage);
    }

    void Present(Page? page)
    {
        if (page == null) return;
        Track(page, true);
        Watch(page as Shell);
        page.SendAppearing();
        QueueRealize();
    }

    // A Shell renderer creates the page of the visible ShellContent; Shell then sends it Appearing.
    void Watch(Shell? shell)
    {
        if (_shell != null)
        {
            _shell.PropertyChanged -= OnShellPropertyChanged;
            ((IShellController)_shell).StructureChanged -= OnShellStructureChanged;
        }
        _shell = shell;
        if (_shell != null)
        {
            _shell.PropertyChanged += OnShellPropertyChanged;
            ((IShellController)_shell).StructureChanged += OnShellStructureChanged;
        }
    }

    void OnShellPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(Shell.CurrentState) or nameof(Shell.CurrentItem)) QueueRealize();
    }

    void OnShellStructureChanged(object? sender, EventArgs e) => QueueRealize();

    void QueueRealize()
    {
        if (_realizeQueued) return;
        _realizeQueued = true;
        Loop.Post(_ =>
        {
            _realizeQueued = false;
            if (_shell == null || _modals.Pages.Count > 0) return;
            if (_shell.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content)
                content.GetOrCreateContent();
        }, null);
    }

    // A NavigationPage keeps its stack itself; its renderer sends Appearing to pushed and popped pages.
    void Track(Page page, bool on)
    {
        if (page is not NavigationPage navigation) return;
        navigation.Pushed -= OnPushed; navigation.Popped -= OnPopped;
        if (on) { navigation.Pushed += OnPushed; navigation.Popped += OnPopped; }
    }

    void OnPushed(object? sender, NavigationEventArgs e)
    {
        var stack = ((NavigationPage)sender!).Navigation.NavigationStack;
        if (stack.Count > 1) stack[^2].SendDisappearing();
        e.Page.SendAppearing();
    }

    void OnPopped(object? sender, NavigationEventArgs e)
    {
        e.Page.SendDisappearing();
        ((NavigationPage)sender!).CurrentPage.SendAppearing();
    }

    public void Dispose()
    {
        Watch(null);
        if (App != null)
        {
            App.PropertyChanging -= OnAppPropertyChanging;
            App.PropertyChanged -= OnAppPropertyChanged;
            App.DescendantAdded -= OnDescendantAdded;
        }
        PopupNavigation.Instance.PopAllAsync(false);
        Application.ClearCurrent();
        SynchronizationContext.SetSynchronizationContext(_previousContext);
    }

    /// <summary>The platform's INavigation behind Application.NavigationProxy: the modal stack.</summary>
    sealed class Modals(Phone phone) : INavigation
    {
        public readonly List<Page> Pages = new();

        public IReadOnlyList<Page> ModalStack => Pages.ToList();
        public IReadOnlyList<Page> NavigationStack => Array.Empty<Page>();

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);
        public Task PushModalAsync(Page modal, bool animated)
        {
            phone.Root?.SendDisappearing();
            Pages.Add(modal);
            phone.Track(modal, true);
            modal.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public Task<Page> PopModalAsync(bool animated)
        {
            if (Pages.Count == 0) return Task.FromResult<Page>(null!);
            var modal = Pages[^1];
            Pages.RemoveAt(Pages.Count - 1);
            modal.SendDisappearing();
            phone.Track(modal, false);
            phone.Root?.SendAppearing();
            phone.QueueRealize();
            return Task.FromResult(modal);
        }

        static Exception NoStack() => new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        public void InsertPageBefore(Page page, Page before) => throw NoStack();
        public Task<Page> PopAsync() => throw NoStack();
        public Task<Page> PopAsync(bool animated) => throw NoStack();
        public Task PopToRootAsync() => throw NoStack();
        public Task PopToRootAsync(bool animated) => throw NoStack();
        public Task PushAsync(Page page) => throw NoStack();
        public Task PushAsync(Page page, bool animated) => throw NoStack();
        public void RemovePage(Page page) => throw NoStack();
    }
}
