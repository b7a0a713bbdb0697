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
                case "touch":
                    Touch(Find<View>(parts), (MotionEventActions.Down, 100), (MotionEventActions.Up, 100));
                    return "";
                case "swipe":
                    Touch(Find<View>(parts), (MotionEventActions.Down, 300), (MotionEventActions.Move, 100), (MotionEventActions.Up, 100));
                    return "";
                case "check":
                    Find<CompoundButton>(parts).PerformClick();
                    return "";
                case "type":
                    if (Find<View>(parts) is DatePicker datePicker)
                    {
                        // a turn of the wheels to this date (yyyy-MM-dd)
                        datePicker.DateTime = DateTime.ParseExact(parts[2], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                        return "";
                    }
                    Find<TextView>(parts).Text = parts.Length > 2 ? parts[2] : "";
                    return "";
                case "seek":
                    if (Find<View>(parts) is NumberPicker picker)
                    {
                        picker.Value = Number(parts); // a turn of the wheel to the N-th value
                        return "";
                    }
                    Find<SeekBar>(parts).PerformSeek(Number(parts));
                    return "";
                case "plug":
                    // the device's hand: a wired headset plugged in (or "plug out")
                    ((Android.Media.AudioManager)Application.Context.GetSystemService(Android.Content.Context.AudioService)).WiredHeadsetOn = parts.Length < 2 || parts[1] != "out";
                    return "";
                case "noise":
                    // the sound around the device, as the microphone hears it (amplitude 0..32767)
                    Android.Media.MediaRecorder.SoundLevel = int.Parse(parts[1]);
                    return "";
                case "deny":
                    // the device's user: a permission denied for good ("don't ask again"), e.g. android.permission.GET_ACCOUNTS
                    AndroidHost.DeniedPermissions.Add(parts[1]);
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
                case "rows":
                    return Rows(parts);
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

        /// <summary>What the app has stored: the rows of one table of its database, read through the app's own connection.</summary>
        private static string Rows(string[] parts)
        {
            var connection = Basic.Core.BusinessLayer.DBManager.DbData.SqLiteConnection;
            var table = connection.TableMappings.FirstOrDefault(m => parts.Length > 1 && m.TableName == parts[1])
                ?? throw new ArgumentException("tables: " + string.Join(", ", connection.TableMappings.Select(m => m.TableName).Distinct()));
            var text = new StringBuilder();
            foreach (var row in connection.Query(table, "SELECT * FROM \"" + table.TableName + "\""))
            {
                text.AppendLine(string.Join(" | ", table.Columns.Select(c => c.Name + "=" + c.GetValue(row))));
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
                case NumberPicker picker:
                    state.Append(" value " + picker.Value + (picker.GetDisplayedValues() is string[] shown && picker.Value - picker.MinValue < shown.Length ? " \"" + shown[picker.Value - picker.MinValue] + "\"" : ""));
                    break;
                case Spinner spinner:
                    state.Append(" selected " + spinner.SelectedItemPosition);
                    break;
                case ImageView image when image.Drawable is Android.Graphics.Drawables.ClipDrawable clip:
                    state.Append(" level " + clip.Level + "/10000"); // a meter: the part of its picture shown
                    break;
                case Android.Webkit.WebView web:
                    state.Append(" " + web.Url);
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
            if (!(view is TextView) && !string.IsNullOrEmpty(view.ContentDescription))
            {
                // what a screen reader says of a drawn view (e.g. an audiogram's values)
                state.Append(" {" + view.ContentDescription + "}");
            }
            if (!view.Enabled)
            {
                state.Append(" (disabled)");
            }
            if (name == null && state.Length == 0)
            {
                return null;
            }
            if (name == null && view.Parent is ViewGroup parent && parent.Id > 0)
            {
                // a view without id is reached through its parent: NAME/N (e.g. a dialog's buttons)
                name = ResourceIdManager.GetName(parent.Id) + "/" + parent.IndexOfChild(view);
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

        /// <summary>A finger on the view: the events at these x positions (a tap: down, up; a swipe left: down, move, up).</summary>
        private static void Touch(View view, params (MotionEventActions Action, float X)[] events)
        {
            foreach (var (action, x) in events)
            {
                view.DispatchTouchEvent(new MotionEvent(action, x, 10));
            }
        }

        /// <summary>
        /// The view shown with this Resource.Id name (NAME#N: the N-th one shown, from 0, e.g. in the N-th list row; NAME/N: its
        /// N-th child, e.g. a dialog's button without id): on the top dialog if one is open, else on the top activity.
        /// </summary>
        private static T Find<T>(string[] parts) where T : View
        {
            if (parts.Length < 2)
            {
                throw new ArgumentException(parts[0] + " needs an id");
            }
            var child = parts[1].Split('/');
            var name = child[0].Split('#');
            var id = ResourceIdManager.GetId("id", name[0]);
            var dialog = AndroidHost.Dialogs.LastOrDefault();
            var root = dialog != null ? dialog.Window.DecorView : AndroidHost.TopActivity?.Window.DecorView;
            // a view without id and without a parent with id (e.g. a dialog's "OK") is named by its text
            var view = Shown(root).Where(v => id != 0 ? v.Id == id : (v as TextView)?.Text == name[0]).ElementAtOrDefault(name.Length > 1 ? int.Parse(name[1]) : 0);
            if (child.Length > 1)
            {
                view = (view as ViewGroup)?.GetChildAt(int.Parse(child[1]));
            }
            if (view == null || !view.IsShown)
            {
                throw new ArgumentException(parts[1] + " is not on screen");
            }
            return view as T ?? throw new ArgumentException(parts[1] + " is a " + view.GetType().Name);
        }

        private static System.Collections.Generic.IEnumerable<View> Shown(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return view;
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    foreach (var child in Shown(group.GetChildAt(i)))
                    {
                        yield return child;
                    }
                }
            }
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
