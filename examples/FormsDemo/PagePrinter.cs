/*
 * Walks a Xamarin.Forms element tree depth first and writes one indented line for each element
 * that Describe names. An element Describe returns null for prints nothing and adds no indent, so
 * its children line up with the nearest printed ancestor. Children decides which branches are
 * followed: both halves of a drawer page, only the current page of a navigation page, and
 * otherwise the logical children.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace FormsDemo
{
    /// <summary>
    /// Prints what a page shows: its title, toolbar, and each view with its text, value or rows.
    /// </summary>
    internal static class PagePrinter
    {
        public static void Print(Element element, int depth = 0)
        {
            var line = Describe(element);
            if (line != null)
            {
                var indent = new string(' ', depth * 2);
                Console.WriteLine(indent + line.Replace(Environment.NewLine, Environment.NewLine + indent + "  "));
                // Depth grows only when a line was printed.
                depth++;
            }

            foreach (var child in Children(element))
            {
                Print(child, depth);
            }
        }

        private static Element[] Children(Element element)
        {
            var masterDetailPage = element as MasterDetailPage;
            if (masterDetailPage != null)
            {
                return new Element[] { masterDetailPage.Master, masterDetailPage.Detail }.Where(page => page != null).ToArray();
            }

            var navigationPage = element as NavigationPage;
            if (navigationPage != null)
            {
                // Only the top of the navigation stack is walked; pages pushed beneath it are not
                // printed.
                return new Element[] { navigationPage.CurrentPage };
            }

            return element.LogicalChildren.ToArray();
        }

        private static string Describe(Element element)
        {
            var page = element as Page;
            if (page != null)
            {
                var toolbar = string.Join(", ", page.ToolbarItems.Select(item => "[" + item.Text + "]"));
                if (element is NavigationPage)
                {
                    return "navigation page";
                }

                var kind = element is MasterDetailPage ? "drawer page" : "page";
                // For example, a page titled Debug of type DebugPage with one toolbar item Add
                // prints: page "Debug" (DebugPage) toolbar [Add]. A page with no toolbar items
                // prints no toolbar part at all.
                return $"{kind} \"{page.Title}\" ({element.GetType().Name}){(toolbar.Length > 0 ? " toolbar " + toolbar : "")}";
            }

            var id = string.IsNullOrEmpty(element.AutomationId) ? "" : " #" + element.AutomationId;
            var visual = element as VisualElement;
            // A hidden view prints only its type name. Because the line is not null, Print still
            // walks its children, one level deeper.
            if (visual != null && !visual.IsVisible)
            {
                return "(hidden " + element.GetType().Name + ")";
            }

            if (element is Label label)
            {
                // The colour is added only when TextColor differs from default(Color).
                return $"label{id} \"{label.Text}\"" + (label.TextColor == default(Color) ? "" : " colour " + label.TextColor.ToHex());
            }

            if (element is Entry entry)
            {
                return $"entry{id} [{entry.Text}] ({entry.Keyboard} keyboard)";
            }

            if (element is Switch toggle)
            {
                return $"switch{id} {(toggle.IsToggled ? "on" : "off")}";
            }

            if (element is Button button)
            {
                return $"button{id} [{button.Text}]";
            }

            if (element is Image image)
            {
                // An image with no source yields null, so it prints nothing and its children keep
                // the current depth.
                return image.Source == null ? null : $"image {image.Source}";
            }

            if (element is ListView list)
            {
                return $"list, {list.TemplatedItems.Count} rows";
            }

            if (element is Cell)
            {
                return "row" + (element.BindingContext == null ? "" : " (" + element.BindingContext.GetType().Name + ")");
            }

            // Layouts appear only when they have a non-default background colour; otherwise they
            // fall through to null and are skipped.
            if (element is Layout<View> layout && layout.BackgroundColor != default(Color))
            {
                return "background " + layout.BackgroundColor.ToHex();
            }

            return null;
        }
    }
}
