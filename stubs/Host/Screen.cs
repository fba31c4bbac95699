// Part of the stand-in phone (stubs/Host): the screen, printed as text.
using System.Reflection;
using System.Text;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Plugin.Calendar.Controls;

namespace StandInPhone;

public sealed partial class Phone
{
    /// <summary>One thing the screen shows: the view, the name the user calls it by, and its line.</summary>
    public sealed record Item(Element View, string Name, string Line, int Row);

    /// <summary>The top page's visible views in order, as the user sees them; list rows numbered from 1.</summary>
    public List<Item> Items()
    {
        var page = TopPage;
        var names = FieldNames(page);
        var items = new List<Item>();
        var counters = new Dictionary<string, int>();
        Walk(page, 0, true);
        return items;

        void Walk(Element element, int row, bool visible)
        {
            if (element is VisualElement v && !v.IsVisible) visible = false;
            if (!visible) return;
            string? line = Describe(element);
            if (line != null)
            {
                string name = names.TryGetValue(element, out var field) ? field : Generated(element);
                items.Add(new Item(element, name, line, row));
            }
            if (element is ListView list)
            {
                // Every row is walked, including rows scrolled off-screen, whereas an Android
                // ListView creates views only for the rows it shows. Rows whose cell is not a
                // ViewCell are skipped here.
                var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                for (int i = 0; i < cells.Count; i++)
                    if (cells[i] is ViewCell cell) Walk(cell.View, i + 1, true);
                return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, row, visible);
        }

        string Generated(Element element)
        {
            string type = element.GetType().Name;
            counters[type] = counters.GetValueOrDefault(type) + 1;
            return $"{type}#{counters[type]}";
        }
    }

    /// <summary>The screen: the page's title, the flyout's routes in the Shell, then each view on a line.</summary>
    public string Screen()
    {
        var page = TopPage;
        var text = new StringBuilder();
        string title = (Shell.GetTitleView(page) as Layout<View>)?.Children.OfType<Label>().FirstOrDefault()?.Text ?? page.Title ?? "";
        string under = page is PopupPage ? " (popup)" : _modals.Pages.Count > 0 ? $" (over {Visible(App.MainPage).GetType().Name})" : "";
        text.AppendLine($"== {page.GetType().Name}{(title.Length > 0 ? ": " + title : "")}{under} ==");
        if (App.MainPage is Shell shell && page is not PopupPage && _modals.Pages.Count == 0)
            text.AppendLine("flyout: " + string.Join(" | ", shell.Items.SelectMany(i => i.Items).SelectMany(s => s.Items).Select(c => c.Route)));
        foreach (var toolbarItem in ToolbarItems()) text.AppendLine($"{toolbarItem.Text} [toolbar]");
        int row = 0;
        foreach (var item in Items())
        {
            if (item.Row != row && item.Row > 0) text.AppendLine($"  -- row {item.Row} --");
            row = item.Row;
            string indent = item.Row > 0 ? "  " : "";
            text.AppendLine($"{indent}{item.Name}{item.Line}".Replace("\r", "").Replace("\n", Environment.NewLine + indent + "    "));
        }
        return text.ToString();
    }

    IEnumerable<ToolbarItem> ToolbarItems()
    {
        var root = _modals.Pages.LastOrDefault();
        return TopPage.ToolbarItems.Concat(root is NavigationPage navigation ? navigation.ToolbarItems : Enumerable.Empty<ToolbarItem>());
    }

    static string? Describe(Element element) => element switch
    {
        Label label when label.Parent is AbsoluteLayout => null, // a timeline's hour ruler
        Label label when !string.IsNullOrEmpty(label.Text) || label.FormattedText != null => $": {label.Text ?? label.FormattedText?.ToString()}",
        Entry entry => $" [entry]: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}",
        Editor editor => $" [editor]: {editor.Text}",
        Picker picker => $" [picker]: {picker.SelectedItem} (choices: {string.Join(" | ", picker.Items)})",
        DatePicker date => $" [date]: {date.Date:yyyy-MM-dd}",
        TimePicker time => $" [time]: {time.Time:hh\\:mm}",
        Switch toggle => $" [switch]: {(toggle.IsToggled ? "on" : "off")}",
        Button button => $" [button]: {button.Text}",
        ImageButton imageButton => $" [image button]: {Source(imageButton.Source)}",
        Image image when image.Source != null => $" [image]: {Source(image.Source)}",
        ActivityIndicator busy when busy.IsRunning => " [busy]",
        Calendar calendar => $" [calendar]: {calendar.MinimumDate:yyyy-MM-dd} to {calendar.MaximumDate:yyyy-MM-dd}, "
                             + $"{calendar.Events.Count} marked days{string.Join("", calendar.Events.Keys.OrderBy(d => d).Take(10).Select(d => $" {d:MM-dd}"))}",
        View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() =>
            view is BoxView box ? $" [tap]: {box.BackgroundColor.ToHex()}" : " [tap]",
        _ => null
    };

    static string Source(ImageSource source) => source switch
    {
        FileImageSource file => file.File,
        StreamImageSource stream => Picture(stream),
        _ => source?.ToString() ?? ""
    };

    /// <summary>Loads a picture as an image view does each time it is drawn.</summary>
    static string Picture(StreamImageSource source)
    {
        try
        {
            using var stream = source.Stream(CancellationToken.None).GetAwaiter().GetResult();
            return "(picture)";
        }
        catch (Exception e) { return $"(no picture: {e.GetType().Name})"; }
    }

    /// <summary>The names the page gives its views: its fields (x:Name, or the fields of a page built in code).</summary>
    static Dictionary<Element, string> FieldNames(Page page)
    {
        var names = new Dictionary<Element, string>();
        for (var type = page.GetType(); type != null && type.Assembly != typeof(Page).Assembly; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                if (field.GetValue(page) is Element element && element != page)
                    names.TryAdd(element, field.Name);
        return names;
    }
}
