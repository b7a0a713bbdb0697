using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace AndroidHostExample
{
    /// <summary>
    /// The touch screen: finds views by their Resource.Id name on the top dialog or else the top activity, drives them
    /// through their own members, and prints what is on screen.
    /// </summary>
    public static class Commands
    {
        public static string Run(string line)
        {
            var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            switch (parts[0])
            {
                case "screen":
                    return Screen();
                case "back":
                    AndroidHost.Back();
                    return "";
                case "tap":
                    Find<View>(parts).PerformClick();
                    return "";
                case "swipe":
                    var row = Find<View>(new[] { parts[0], parts[1], parts.Length > 2 ? parts[2] : "0" });
                    row.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 300, 10));
                    row.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, 100, 10));
                    row.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 100, 10));
                    return "";
                case "press":
                    var texts = line.Substring(line.IndexOf(' ') + 1).Trim();
                    var root = AndroidHost.Dialogs.LastOrDefault()?.Window.DecorView ?? AndroidHost.TopActivity?.Window.DecorView;
                    (Labelled(root, texts) ?? throw new ArgumentException("no \"" + texts + "\" on screen")).PerformClick();
                    return "";
                case "check":
                    Find<CompoundButton>(parts).PerformClick();
                    return "";
                case "type":
                    Find<TextView>(parts).Text = parts.Length > 2 ? parts[2] : "";
                    return "";
                case "seek":
                    Find<SeekBar>(parts).PerformSeek(Number(parts));
                    return "";
                case "item":
                    var list = Find<AdapterView>(parts);
                    var position = Number(parts);
                    if (list is Spinner spinner)
                    {
                        spinner.SetSelection(position);
                    }
                    else
                    {
                        list.PerformItemClick(list.GetChildAt(position), position, list.GetItemIdAtPosition(position));
                    }
                    return "";
                default:
                    return "unknown command: " + parts[0] + "\n";
            }
        }

        /// <summary>The top activity, its fragments, the open dialogs and every view shown, with id, type and state.</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            var activity = AndroidHost.TopActivity;
            if (activity == null)
            {
                return "no activity (the app has ended)\n";
            }
            text.AppendLine("activity " + activity.GetType().Name + (string.IsNullOrEmpty(activity.Title) ? "" : " \"" + activity.Title + "\""));
            if (activity is FragmentActivity fragmentActivity)
            {
                foreach (var fragment in fragmentActivity.SupportFragmentManager.Fragments.Where(f => f.IsAdded))
                {
                    text.AppendLine("fragment " + fragment.GetType().Name + (fragment.Tag == null ? "" : " (" + fragment.Tag + ")"));
                }
            }
            Views(text, activity.Window.DecorView, 1);
            foreach (var dialog in AndroidHost.Dialogs)
            {
                text.AppendLine("dialog" + (string.IsNullOrEmpty(dialog.Title) ? "" : " \"" + dialog.Title + "\"")
                    + (dialog is AlertDialog alert && !string.IsNullOrEmpty(alert.Message) ? ": " + alert.Message : ""));
                Views(text, dialog.Window.DecorView, 1);
            }
            foreach (var toast in AndroidHost.Toasts)
            {
                text.AppendLine("toast: " + toast);
            }
            return text.ToString();
        }

        private static void Views(StringBuilder text, View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var line = Describe(view);
            if (line != null)
            {
                text.Append(new string(' ', depth * 2)).AppendLine(line);
                depth++;
            }
            if (view is AdapterView list)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    text.Append(new string(' ', depth * 2)).AppendLine("row " + i + ": " + RowText(list, i));
                }
                return;
            }
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    Views(text, group.GetChildAt(i), depth);
                }
            }
        }

        /// <summary>One line for a view with an id or something to read; null for a bare layout.</summary>
        private static string Describe(View view)
        {
            var name = view.Id > 0 ? ResourceIdManager.GetName(view.Id) : null;
            var state = new StringBuilder();
            switch (view)
            {
                case CompoundButton button:
                    state.Append(button.Checked ? " [x]" : " [ ]");
                    break;
                case SeekBar seek:
                    state.Append(" " + seek.Progress + "/" + seek.Max);
                    break;
                case ProgressBar progress:
                    state.Append(" " + progress.Progress + "/" + progress.Max);
                    break;
                case Spinner spinner:
                    state.Append(" selected " + spinner.SelectedItemPosition);
                    break;
            }
            if (view is TextView textView)
            {
                if (!string.IsNullOrEmpty(textView.Text))
                {
                    state.Append(" \"" + textView.Text.Replace("\n", "\\n") + "\"");
                }
                else if (!string.IsNullOrEmpty(textView.Hint))
                {
                    state.Append(" (hint \"" + textView.Hint + "\")");
                }
            }
            if (!view.Enabled)
            {
                state.Append(" (disabled)");
            }
            if (name == null && state.Length == 0)
            {
                return null;
            }
            return (name ?? "-") + " " + view.GetType().Name + state;
        }

        private static string RowText(AdapterView list, int position)
        {
            var item = list.GetItemAtPosition(position);
            var adapter = list.GetType().GetProperty("Adapter")?.GetValue(list) as IAdapter;
            var row = adapter?.GetView(position, null, list);
            var texts = row == null ? Enumerable.Empty<string>() : Texts(row);
            var joined = string.Join(" | ", texts);
            return joined.Length > 0 ? joined : item?.ToString() ?? "";
        }

        private static System.Collections.Generic.IEnumerable<string> Texts(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            if (view is CompoundButton button)
            {
                yield return (button.Checked ? "[x] " : "[ ] ") + button.Text;
            }
            else if (view is TextView textView && !string.IsNullOrEmpty(textView.Text))
            {
                yield return textView.Text;
            }
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    foreach (var child in Texts(group.GetChildAt(i)))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>The view with this Resource.Id name: on the top dialog if one is open, else on the top activity.</summary>
        private static T Find<T>(string[] parts) where T : View
        {
            if (parts.Length < 2)
            {
                throw new ArgumentException(parts[0] + " needs an id");
            }
            var id = ResourceIdManager.GetId("id", parts[1]);
            if (id == 0)
            {
                throw new ArgumentException("no id named " + parts[1]);
            }
            var dialog = AndroidHost.Dialogs.LastOrDefault();
            var skip = parts.Length > 2 && (parts[0] == "tap" || parts[0] == "swipe") && int.TryParse(parts[2], out var n) ? n : 0;
            var view = Shown(dialog != null ? dialog.Window.DecorView : AndroidHost.TopActivity?.Window.DecorView, id, ref skip);
            if (view == null)
            {
                throw new ArgumentException(parts[1] + " is not on screen");
            }
            return view as T ?? throw new ArgumentException(parts[1] + " is a " + view.GetType().Name);
        }

        /// <summary>
        /// The shown view with this id after skipping as many (an id stands in each row of a list, and can stand in
        /// several layouts of one screen).
        /// </summary>
        private static View Shown(View view, int id, ref int skip)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return null;
            }
            if (view.Id == id && view.IsShown && skip-- == 0)
            {
                return view;
            }
            var group = view as ViewGroup;
            for (var i = 0; group != null && i < group.ChildCount; i++)
            {
                var found = Shown(group.GetChildAt(i), id, ref skip);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>The first shown view whose text is this (a dialog's buttons have no id).</summary>
        private static View Labelled(View view, string text)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return null;
            }
            if (view is TextView textView && textView.Text == text)
            {
                return view;
            }
            var group = view as ViewGroup;
            for (var i = 0; group != null && i < group.ChildCount; i++)
            {
                var found = Labelled(group.GetChildAt(i), text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static int Number(string[] parts)
        {
            if (parts.Length < 3 || !int.TryParse(parts[2], out var number))
            {
                throw new ArgumentException(parts[0] + " needs an id and a number");
            }
            return number;
        }
    }
}
