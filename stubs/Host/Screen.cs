// Host stand-in: what the phone's renderers draw and where its touch lands. Reads the shown pages as indented text
// (visible elements only; list items realised from their ItemTemplate / DataTemplateSelector with their bindings)
// and finds the element a `tap TEXT` means and what tapping it does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Host
{
    // One line of the screen: the element, its text (what a tap matches), and whether it is printed.
    class Line
    {
        public Element Element;
        public int Depth;
        public string Shown, Text;
        public bool Printed = true;
        public Action Tap;
    }

    // A list item realised from its template: the list, the item and, for a ListView, its cell.
    class ItemInfo
    {
        public Element List;
        public object Item;
        public Cell Cell;
        public int Group, Index;
    }

    static class Screen
    {
        const int MaxItemsShown = 25;
        static readonly ConditionalWeakTable<Element, ItemInfo> items = new ConditionalWeakTable<Element, ItemInfo>();
        static readonly ConditionalWeakTable<Element, Dictionary<object, View>> realised = new ConditionalWeakTable<Element, Dictionary<object, View>>();
        static readonly ConditionalWeakTable<Element, object> realisedFrom = new ConditionalWeakTable<Element, object>();
        public static VisualElement Focused;
        public static bool RowAppeared;
        // The alert dialog over everything (Page.DisplayAlert), until one of its buttons closes it.
        public static Xamarin.Forms.Internals.AlertArguments Alert;

        public static string TextOf(Element e)
        {
            switch (e)
            {
                case Label l: return Clean(l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text);
                case Button b: return Clean(b.Text);
                case Entry en: return Clean(en.Text);
                case Editor ed: return Clean(ed.Text);
                case SearchBar sb: return Clean(sb.Text);
                default: return null;
            }
        }

        static string Clean(string text) => string.IsNullOrWhiteSpace(text) ? null : string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

        // The page the user sees: the Shell's current page or the main page.
        public static Page CurrentPage => Application.Current?.MainPage is Shell shell ? shell.CurrentPage : Application.Current?.MainPage;

        // The whole screen: Shell tab bar and flyout, the page with its toolbar, and the popups over it (bottom first).
        public static List<Line> Read()
        {
            var lines = new List<Line>();
            var main = Application.Current?.MainPage;
            if (main is Shell shell)
            {
                var sections = shell.CurrentItem?.Items ?? new List<ShellSection>();
                if (sections.Count > 1 && (shell.CurrentPage == null || Shell.GetTabBarIsVisible(shell.CurrentPage)))
                {
                    lines.Add(new Line { Shown = "tabs: " + string.Join(" | ", sections.Select(s => s == shell.CurrentItem.CurrentItem ? "*" + s.Title + "*" : s.Title)) });
                    foreach (var section in sections.Where(s => s.IsVisible))
                        lines.Add(new Line { Element = section, Text = section.Title, Printed = false, Tap = () => SelectTab(shell, section) });
                }
                if (shell.FlyoutIsPresented && shell.FlyoutContent is View flyout)
                {
                    lines.Add(new Line { Shown = "-- flyout --" });
                    Walk(flyout, 1, lines);
                }
            }
            var page = CurrentPage;
            if (page != null)
                ReadPage(page, lines);
            foreach (var popup in PopupNavigation.Instance.PopupStack)
                ReadPage(popup, lines);
            var alert = Alert;
            if (alert != null)
            {
                lines.Add(new Line { Shown = "-- alert: " + alert.Title + " --" });
                lines.Add(new Line { Depth = 1, Shown = Clean(alert.Message) });
                foreach (var (text, result) in new[] { (alert.Accept, true), (alert.Cancel, false) })
                    if (text != null)
                        lines.Add(new Line { Depth = 1, Shown = "[" + text + "]", Text = text, Tap = () => { Alert = null; alert.SetResult(result); } });
            }
            return lines;
        }

        static void ReadPage(Page page, List<Line> lines)
        {
            lines.Add(new Line { Element = page, Shown = "== " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title) + " ==" });
            if (page.ToolbarItems.Count > 0)
            {
                lines.Add(new Line { Shown = "toolbar: " + string.Join(" ", page.ToolbarItems.Select(t => "[" + t.Text + "]")) });
                foreach (var item in page.ToolbarItems)
                    lines.Add(new Line { Element = item, Text = item.Text, Printed = false, Tap = () => ((IMenuItemController)item).Activate() });
            }
            if (Shell.GetTitleView(page) is View titleView)
                Walk(titleView, 1, lines);
            Walk(page, 1, lines);
        }

        static void Walk(Element e, int depth, List<Line> lines)
        {
            if (e is VisualElement ve && !ve.IsVisible || e is MenuItem)
                return;
            string shown = null, text = TextOf(e);
            switch (e)
            {
                case Label _: shown = text; break;
                case Button b: shown = "[" + (text ?? NameOf(b)) + "]"; break;
                case ImageButton ib: shown = "[" + NameOf(ib) + IconOf(ib.Source) + "]"; break;
                case Entry en: shown = "[entry: " + (text ?? "(" + en.Placeholder + ")") + "]"; text = text ?? en.Placeholder; break;
                case Editor ed: shown = "[editor: " + (text ?? "(" + ed.Placeholder + ")") + "]"; text = text ?? ed.Placeholder; break;
                case SearchBar sb: shown = "[search: " + (text ?? "(" + sb.Placeholder + ")") + "]"; text = text ?? sb.Placeholder; break;
                case ActivityIndicator ai when ai.IsRunning: shown = "(busy)"; break;
                case WebView wv: shown = "[web: " + ((wv.Source as UrlWebViewSource)?.Url ?? PageText((wv.Source as HtmlWebViewSource)?.Html) ?? "html") + "]"; break;
                case SelriTra.Features.Video.FormsVideoLibrary.VideoPlayer vp: shown = "[video: " + vp.VideoTitle + " " + vp.Source + "]"; break;
                case SelriTra.Controls.QUATEZOAdMobView _: shown = "[ad]"; break;
            }
            // A tappable view that shows no text (icon, custom switch): named, and not entered.
            if (shown == null && e is View v && (v is Switch || v is CheckBox || v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) && !HasText(v))
            {
                text = NameOf(v);
                var state = StateOf(v);
                shown = state == null ? "[" + text + "]" : "[" + (state.Value ? "on" : "off") + "] " + text;
                lines.Add(new Line { Element = e, Depth = depth, Shown = shown, Text = text });
                return;
            }
            if (shown != null)
                lines.Add(new Line { Element = e, Depth = depth, Shown = shown, Text = text ?? shown.Trim('[', ']') });
            if (e is ItemsView || e is ListView)
                WalkItems((View)e, depth, lines);
            else
                foreach (var child in ((IElementController)e).LogicalChildren)
                    Walk(child, e is Frame ? depth + 1 : depth, lines);
        }

        // The text a web view shows of an HTML page: without its style, script and tags.
        static string PageText(string html) => html == null ? null
            : Clean(System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, @"<(style|script)[^>]*>.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]*>", " ")));

        static bool HasText(Element e) => TextOf(e) != null || ((IElementController)e).LogicalChildren.Any(c => !(c is VisualElement cv && !cv.IsVisible) && HasText(c));

        // A switch-like control's state, when it has one.
        static bool? StateOf(View v) =>
            v is Switch s ? s.IsToggled : v is CheckBox c ? c.IsChecked
            : v.GetType().GetProperty("SwitchState")?.GetValue(v) as bool?;

        // A name for a view without text: its AutomationId, its x:Name, its image, a label next to it, or its type.
        static string NameOf(View v)
        {
            if (!string.IsNullOrEmpty(v.AutomationId))
                return v.AutomationId;
            if (StateOf(v) != null)
                return NearLabel(v) ?? v.GetType().Name;
            for (var owner = v.Parent; owner != null; owner = owner.Parent)
            {
                var field = owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .FirstOrDefault(f => ReferenceEquals(f.GetValue(owner), v));
                if (field != null)
                    return field.Name;
            }
            var image = v as Image ?? (v as Layout)?.Children.OfType<Image>().FirstOrDefault();
            var source = (v as ImageButton)?.Source ?? (v as Button)?.ImageSource ?? image?.Source;
            if (source is FileImageSource file)
                return file.File;
            if (source is UriImageSource uri)
                return uri.Uri?.Segments.LastOrDefault();
            if (source is FontImageSource font)
                return font.Glyph;
            return NearLabel(v) ?? v.GetType().Name;
        }

        // The app's icon an image button shows, by its resource key (": HeartSelectIconDark"), so a star or bell shows its state.
        static string IconOf(ImageSource source)
        {
            string KeyIn(ResourceDictionary d) => d.FirstOrDefault(p => ReferenceEquals(p.Value, source)).Key ?? d.MergedDictionaries.Select(KeyIn).FirstOrDefault(k => k != null);
            var key = source == null || Application.Current == null ? null : KeyIn(Application.Current.Resources);
            return key == null ? "" : ": " + key;
        }

        static string NearLabel(Element v)
        {
            for (Element child = v, parent = v.Parent; parent != null && !(parent is Page); child = parent, parent = parent.Parent)
            {
                var label = ((IElementController)parent).LogicalChildren.Where(c => c != child).Select(FirstText).FirstOrDefault(t => t != null);
                if (label != null)
                    return label;
            }
            return null;
        }

        static string FirstText(Element e) => e is VisualElement ve && !ve.IsVisible ? null : e is Label ? TextOf(e) : ((IElementController)e).LogicalChildren.Select(FirstText).FirstOrDefault(t => t != null);

        static void WalkItems(View list, int depth, List<Line> lines)
        {
            var lv = list as ListView;
            var iv = list as ItemsView;
            var source = lv?.ItemsSource ?? iv?.ItemsSource;
            var template = lv?.ItemTemplate ?? iv?.ItemTemplate;
            var grouped = lv?.IsGroupingEnabled ?? (list as GroupableItemsView)?.IsGrouped ?? false;
            var groupTemplate = lv?.GroupHeaderTemplate ?? (list as GroupableItemsView)?.GroupHeaderTemplate;
            var header = lv?.Header ?? (list as StructuredItemsView)?.Header;
            var footer = lv?.Footer ?? (list as StructuredItemsView)?.Footer;

            if (!realisedFrom.TryGetValue(list, out var from) || from != source)
            {
                realisedFrom.AddOrUpdate(list, source);
                realised.AddOrUpdate(list, new Dictionary<object, View>(ReferenceEqualityComparer.Instance));
            }
            realised.TryGetValue(list, out var cache);

            // The list's header and footer belong to it, as the renderer adds them to the list.
            foreach (var part in new[] { header, footer }.OfType<View>().Where(p => p.Parent == null))
                part.Parent = list;
            AddHeaderFooter(header, depth, lines);
            var groups = source == null ? new List<IEnumerable>() : grouped ? source.Cast<object>().Select(g => g as IEnumerable ?? new object[0]).ToList() : new List<IEnumerable> { source };
            var count = 0;
            for (var g = 0; g < groups.Count; g++)
            {
                if (grouped && groupTemplate != null)
                    AddItem(list, groups[g], groupTemplate, -1, g, depth, lines, cache, "# ");
                var index = 0;
                var all = groups[g].Cast<object>().ToList();
                if (list is CarouselView carousel)
                    all = all.Skip(carousel.Position).Take(1).ToList();
                foreach (var item in all)
                {
                    var shown = ++count <= MaxItemsShown;
                    AddItem(list, item, template, index++, g, depth, lines, cache, shown ? "- " : null);
                }
            }
            if (count > MaxItemsShown)
                lines.Add(new Line { Depth = depth + 1, Shown = "... " + (count - MaxItemsShown) + " more" });
            if (count == 0 && iv != null)
            {
                var empty = iv.EmptyViewTemplate?.CreateContent() ?? iv.EmptyView;
                if (empty is View emptyView && emptyView.Parent == null)
                    emptyView.Parent = list;
                AddHeaderFooter(empty, depth, lines);
            }
            AddHeaderFooter(footer, depth, lines);
        }

        static void AddHeaderFooter(object content, int depth, List<Line> lines)
        {
            if (content is View view)
                Walk(view, depth + 1, lines);
            else if (content is string s)
                lines.Add(new Line { Depth = depth + 1, Shown = s, Text = s });
        }

        // The item as its template shows it, on one line; its inner elements stay tappable but are not printed.
        static void AddItem(View list, object item, DataTemplate template, int index, int group, int depth, List<Line> lines, Dictionary<object, View> cache, string prefix)
        {
            var key = item ?? new object();
            if (index < 0 || !cache.TryGetValue(key, out var view))
            {
                view = Realise(list, item, template, out var cell);
                if (index >= 0)
                    cache[key] = view;
                // The list's first row comes into view: the renderer tells the list it appears.
                if (index == 0 && group == 0 && list is ListView shownList && cell != null)
                {
                    shownList.SendCellAppearing(cell);
                    RowAppeared = true;
                }
                items.AddOrUpdate(view, new ItemInfo { List = list, Item = item, Cell = cell, Group = group, Index = index });
            }
            var inner = new List<Line>();
            Walk(view, depth + 2, inner);
            if (index < 0)
                items.Remove(view);
            if (prefix != null)
                lines.Add(new Line { Element = view, Depth = depth + 1, Shown = prefix + string.Join(" | ", inner.Where(l => l.Shown != null).Select(l => l.Shown)) });
            foreach (var l in inner)
                l.Printed = false;
            lines.AddRange(inner);
        }

        static View Realise(View list, object item, DataTemplate template, out Cell cell)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, list);
            var content = template?.CreateContent();
            cell = content as Cell;
            if (cell != null)
            {
                cell.BindingContext = item;
                cell.Parent = list;
            }
            var view = (cell as ViewCell)?.View
                ?? (cell is TextCell text ? new StackLayout { Children = { new Label { Text = text.Text }, new Label { Text = text.Detail } } } : null)
                ?? content as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            if (view.Parent == null)
                view.Parent = list;
            return view;
        }

        // How the element is drawn: its font size, its text colour and the colour behind it.
        public static string Look(VisualElement e)
        {
            var background = Color.Default;
            for (var v = (Element)e; v != null && background.IsDefault; v = v.Parent)
                background = (v as VisualElement)?.BackgroundColor ?? Color.Default;
            var font = (e as Label)?.FontSize ?? (e as Button)?.FontSize ?? (e as Entry)?.FontSize;
            var text = (e as Label)?.TextColor ?? (e as Button)?.TextColor ?? (e as Entry)?.TextColor ?? Color.Default;
            string Hex(Color c) => c.IsDefault ? "default" : c.ToHex();
            return $"font {font}, text {Hex(text)}, background {Hex(background)}";
        }

        public static string Render(List<Line> lines)
        {
            var text = new StringBuilder();
            foreach (var line in lines.Where(l => l.Printed && l.Shown != null))
                text.Append(' ', line.Depth * 2).AppendLine(line.Shown);
            return text.ToString();
        }

        // Where a tap on TEXT lands: only an alert, else the top popup takes touches while one is shown (what lies under
        // it too when its background lets touches through); the flyout covers the page.
        public static Line Find(List<Line> lines, string text)
        {
            var alertAt = lines.FindIndex(l => l.Shown != null && l.Shown.StartsWith("-- alert"));
            var popupAt = lines.FindLastIndex(l => l.Element is Rg.Plugins.Popup.Pages.PopupPage);
            // A popup whose background lets touches through (a snack bar) takes only the touches on its own content.
            while (popupAt >= 0 && ((Rg.Plugins.Popup.Pages.PopupPage)lines[popupAt].Element).BackgroundInputTransparent && Matches(lines.Skip(popupAt), text).Count == 0)
                popupAt = popupAt == 0 ? -1 : lines.FindLastIndex(popupAt - 1, l => l.Element is Rg.Plugins.Popup.Pages.PopupPage);
            var flyoutAt = lines.FindIndex(l => l.Shown == "-- flyout --");
            if (alertAt >= 0)
                lines = lines.Skip(alertAt).ToList();
            else if (popupAt >= 0)
                lines = lines.Skip(popupAt).Concat(((Rg.Plugins.Popup.Pages.PopupPage)lines[popupAt].Element).BackgroundInputTransparent ? lines.Take(popupAt) : new Line[0]).ToList();
            else if (flyoutAt >= 0)
                lines = lines.Skip(flyoutAt).TakeWhile(l => !(l.Element is Page)).ToList();
            // "TEXT #N": the Nth tappable element reading TEXT, where the screen shows it more than once.
            var nth = System.Text.RegularExpressions.Regex.Match(text, @"^(.+) #(\d+)$");
            if (nth.Success)
                text = nth.Groups[1].Value;
            var matches = Matches(lines, text);
            if (nth.Success)
                return matches.Where(l => ActionOf(l) != null).Distinct().Skip(int.Parse(nth.Groups[2].Value) - 1).FirstOrDefault();
            // A switch reads its label's text: the tap toggles it rather than the list row the label sits in.
            return matches.FirstOrDefault(l => l.Element is View v && StateOf(v) != null && ActionOf(l) != null)
                ?? matches.FirstOrDefault(l => ActionOf(l) != null) ?? matches.FirstOrDefault();
        }

        // The line as printed ("[off] Match Start"), then its text, exact, then contained.
        static List<Line> Matches(IEnumerable<Line> lines, string text) =>
            lines.Where(l => string.Equals(l.Shown, text, StringComparison.OrdinalIgnoreCase))
                .Concat(lines.Where(l => string.Equals(l.Text, text, StringComparison.OrdinalIgnoreCase)))
                .Concat(lines.Where(l => l.Text != null && l.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();

        // What a tap on the line does, or null when nothing reacts to it.
        public static Action ActionOf(Line line)
        {
            if (line.Tap != null)
                return line.Tap;
            switch (line.Element)
            {
                case Button b when b.IsEnabled: return b.SendClicked;
                case ImageButton ib when ib.IsEnabled: return ib.SendClicked;
                case Switch s when s.IsEnabled: return () => s.IsToggled = !s.IsToggled;
                case CheckBox c when c.IsEnabled: return () => c.IsChecked = !c.IsChecked;
                case InputView _:
                    return () => Focus((VisualElement)line.Element);
            }
            for (Element e = line.Element, child = null; e != null && !(e is Page); child = e, e = e.Parent)
            {
                if (e is View v && !v.IsEnabled)
                    return null;
                // A later child of a grid laid over the cell of the one tapped is drawn on top and takes the touch.
                var over = e is Grid grid && child is View under ? grid.Children.SkipWhile(c => c != under).Skip(1)
                    .LastOrDefault(c => c.IsVisible && !c.InputTransparent && c.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && Covers(c, under)) : null;
                if (over != null)
                    return () => over.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(over);
                var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                    return () => tap.SendTapped((View)e);
                if (items.TryGetValue(e, out var info))
                    return () => Select(info);
            }
            return null;
        }

        static bool Covers(View top, View under) =>
            Grid.GetRow(top) <= Grid.GetRow(under) && Grid.GetRow(under) < Grid.GetRow(top) + Grid.GetRowSpan(top) &&
            Grid.GetColumn(top) <= Grid.GetColumn(under) && Grid.GetColumn(under) < Grid.GetColumn(top) + Grid.GetColumnSpan(top);

        static void Select(ItemInfo info)
        {
            if (info.List is ListView lv)
            {
                if (lv.IsGroupingEnabled)
                    lv.NotifyRowTapped(info.Group, info.Index, info.Cell);
                else
                    lv.NotifyRowTapped(info.Index, info.Cell);
            }
            else if (info.List is SelectableItemsView cv && cv.SelectionMode == SelectionMode.Single)
            {
                if (Equals(cv.SelectedItem, info.Item))
                    cv.SelectedItem = null;
                cv.SelectedItem = info.Item;
            }
            else if (info.List is SelectableItemsView multi && multi.SelectionMode == SelectionMode.Multiple)
            {
                var selected = multi.SelectedItems.ToList();
                if (!selected.Remove(info.Item))
                    selected.Add(info.Item);
                multi.UpdateSelectedItems(selected);
            }
        }

        // A tab bar tap, as the bottom navigation proposes the section to the Shell.
        static void SelectTab(Shell shell, ShellSection section)
        {
            if (shell.CurrentItem.CurrentItem != section)
                ((IShellItemController)shell.CurrentItem).ProposeSection(section);
        }

        // A tap in a text box focuses it (the keyboard opens), as the renderer reports it.
        static void Focus(VisualElement input)
        {
            if (Focused != null && Focused != input)
                ((IElementController)Focused).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            Focused = input;
            ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
        }
    }
}
