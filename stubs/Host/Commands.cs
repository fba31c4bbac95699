// Part of the stand-in phone (stubs/Host): the user's typed commands.
using System.Globalization;
using Plugin.AzurePushNotification;
using Plugin.Media;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace StandInPhone;

public sealed partial class Phone
{
    public const string Help =
        "commands: show | type NAME TEXT | pick NAME ITEM | date NAME yyyy-MM-dd | time NAME HH:mm | toggle NAME | tap NAME [ROW] | "
        + "go ROUTE | back | scan TEXT | photo FILE | push TITLE BODY | quit";

    /// <summary>Carries out one command line, waits until the app is idle and returns the screen.</summary>
    public string Do(string commandLine)
    {
        string[] words = commandLine.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "show";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (command)
        {
            case "show": break;
            case "type":
                var (typeName, text) = Split(rest);
                Set(Find(typeName, all: false), v => v is Entry ? Entry.TextProperty : v is Editor ? Editor.TextProperty : null, text);
                break;
            case "pick":
                var (pickName, choice) = Split(rest);
                var picker = Find(pickName, all: false) as Picker ?? throw new ArgumentException($"{pickName} is not a picker.");
                int index = picker.Items.IndexOf(choice);
                if (index < 0) throw new ArgumentException($"{pickName} has no choice '{choice}'.");
                Set(picker, _ => Picker.SelectedIndexProperty, index);
                break;
            case "date":
                var (dateName, date) = Split(rest);
                Set(Find(dateName, all: true), v => v is DatePicker ? DatePicker.DateProperty : null,
                    DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                break;
            case "time":
                var (timeName, time) = Split(rest);
                Set(Find(timeName, all: false), v => v is TimePicker ? TimePicker.TimeProperty : null,
                    TimeSpan.ParseExact(time, "hh\\:mm", CultureInfo.InvariantCulture));
                break;
            case "toggle":
                var toggle = Find(rest, all: false) as Switch ?? throw new ArgumentException($"{rest} is not a switch.");
                Set(toggle, _ => Switch.IsToggledProperty, !toggle.IsToggled);
                break;
            case "tap": Tap(rest); break;
            case "go":
                var shell = App.MainPage as Shell ?? throw new ArgumentException("The flyout is shown once signed in.");
                Invoke(() => shell.GoToAsync(rest.StartsWith("/") ? rest : "//" + rest));
                break;
            case "back": Back(); break;
            case "scan":
                var scanner = TopPage as ZXingScannerPage ?? throw new ArgumentException("No scanner is open.");
                Invoke(() => scanner.RaiseScanResult(new Result(rest)));
                break;
            case "photo":
                if (!File.Exists(rest)) throw new ArgumentException($"No file {rest}.");
                // PhotoFile does not exist on the public Plugin.Media CrossMedia.Current, which
                // takes pictures from the device camera or gallery. In this stub it sets the file
                // that later photo requests return.
                CrossMedia.Current.PhotoFile = Path.GetFullPath(rest);
                return $"The camera and the gallery now hold {rest}.{Environment.NewLine}";
            case "push":
                var (title, body) = Split(rest);
                // Receive does not exist on the public Plugin.AzurePushNotification API, where
                // notifications arrive from the notification hub. This stub raises an incoming
                // notification directly from the given title and body.
                Invoke(() => CrossAzurePushNotification.Current.Receive(title, body));
                break;
            default: throw new ArgumentException(Help);
        }
        RunUntilIdle();
        return Screen();
    }

    /// <summary>The first word (or "quoted words") and the rest of the line.</summary>
    static (string First, string Remainder) Split(string text)
    {
        if (text.StartsWith('"') && text.IndexOf('"', 1) is var end and > 0)
            return (text[1..end], text[(end + 1)..].Trim());
        string[] parts = text.Split(' ', 2);
        return (parts[0], parts.Length > 1 ? parts[1].Trim() : "");
    }

    /// <summary>A view by the name the screen shows, or by its text; all: hidden views too (a picker opened by a button).</summary>
    Element Find(string name, bool all, int row = 0)
    {
        var items = Items();
        var found = items.FirstOrDefault(i => i.Name == name && (row == 0 || i.Row == row))
                    ?? items.FirstOrDefault(i => i.Line.EndsWith(": " + name) && (row == 0 || i.Row == row));
        if (found != null) return found.View;
        if (all && FieldNames(TopPage).FirstOrDefault(f => f.Value == name).Key is { } hidden) return hidden;
        throw new ArgumentException($"Nothing named '{name}'{(row > 0 ? $" in row {row}" : "")} is on the screen.");
    }

    void Set(Element view, Func<Element, BindableProperty?> property, object value)
    {
        var bindable = property(view) ?? throw new ArgumentException($"{view.GetType().Name} does not take that.");
        Invoke(() => ((IElementController)view).SetValueFromRenderer(bindable, value));
    }

    /// <summary>A touch on a button, a tappable view, a toolbar item, or what lies on top of the named view.</summary>
    void Tap(string rest)
    {
        var toolbarItem = ToolbarItems().FirstOrDefault(t => t.Text == rest);
        if (toolbarItem != null) { Invoke(() => ((IMenuItemController)toolbarItem).Activate()); return; }

        int row = 0;
        string[] words = rest.Split(' ');
        if (words.Length > 1 && int.TryParse(words[^1], out row)) rest = string.Join(' ', words[..^1]);
        var target = Find(rest, all: false, row) as Element;
        for (var element = target; element != null; element = element.Parent)
        {
            var touched = Touchable(element) ? element : Covering(element);
            if (touched == null) continue;
            Invoke(() =>
            {
                if (touched is IButtonController button) button.SendClicked();
                else foreach (var tap in ((View)touched).GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped((View)touched);
            });
            return;
        }
        throw new ArgumentException($"{rest} does not respond to a tap.");
    }

    static bool Touchable(Element element) =>
        element is Button or ImageButton || element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    /// <summary>A touchable view added later in the same grid cell lies on top and takes the touch.</summary>
    static Element? Covering(Element element) =>
        element is View view && view.Parent is Grid grid
            ? grid.Children.SkipWhile(c => c != view).Skip(1).LastOrDefault(c => Grid.GetRow(c) == Grid.GetRow(view) && Grid.GetColumn(c) == Grid.GetColumn(view) && c.IsVisible && Touchable(c))
            : null;

    /// <summary>Android's back button: closes the top popup, the top modal, or the page pushed last.</summary>
    void Back()
    {
        if (PopupNavigation.Instance.PopupStack.Count > 0) Invoke(() => PopupNavigation.Instance.PopAsync());
        else if (_modals.Pages.Count > 0) Invoke(() => _modals.PopModalAsync());
        else if (App.MainPage is Shell shell && shell.Navigation.NavigationStack.Count > 1) Invoke(() => shell.Navigation.PopAsync());
    }
}
