// Stands in for Android (Mono.Android): Android.App.Dialog and AlertDialog. Android is a host that is not rebuilt:
// a shown dialog is listed in AndroidHost.Dialogs until dismissed; its buttons are views that can be clicked.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnDismissListener
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private bool _created;
        private IDialogInterfaceOnDismissListener _dismissListener;
        private IDialogInterfaceOnCancelListener _cancelListener;

        public Dialog(Context context)
        {
            Context = context;
            Window = new Window(context);
        }

        /// <summary>
        /// The theme is ignored in this stub.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context)
        {
        }

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;

        public Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public string Title { get; private set; }
        public LayoutInflater LayoutInflater => new LayoutInflater(Context);

        public void SetContentView(int layoutResId) => Window.SetContent(LayoutInflater.Inflate(layoutResId, null));
        public void SetContentView(View view) => Window.SetContent(view);
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById(id) as T;
        /// <summary>
        /// Has no effect here and returns true, unlike Android, which changes the window's
        /// features.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// Ignored here, unlike Android, where this setting decides whether a touch outside the
        /// dialog cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public virtual void SetTitle(string title) => Title = title;
        public void SetTitle(int titleId) => SetTitle(Context.Resources.GetString(titleId));
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _dismissListener = listener;
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _cancelListener = listener;

        public virtual void Show()
        {
            lock (AndroidHost.UiLock)
            {
                if (!_created)
                {
                    _created = true;
                    OnCreate(null);
                }
                if (IsShowing)
                {
                    return;
                }
                IsShowing = true;
                OnStart();
                AndroidHost.Shown(this);
                ShowEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void Dismiss()
        {
            lock (AndroidHost.UiLock)
            {
                if (!IsShowing)
                {
                    return;
                }
                IsShowing = false;
                AndroidHost.Dismissed(this);
                OnStop();
                _dismissListener?.OnDismiss(this);
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void Cancel()
        {
            _cancelListener?.OnCancel(this);
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>
        /// Dismisses the dialog here, so the dismiss listener and DismissEvent run, unlike Android,
        /// where Hide only hides the window and leaves the dialog undismissed.
        /// </summary>
        public void Hide() => Dismiss();

        /// <summary>The back key while the dialog is on top: cancels it if it may be cancelled.</summary>
        public virtual void OnBackPressed()
        {
            if (Cancelable)
            {
                Cancel();
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }
    }

    /// <summary>A dialog with a title, a message or a custom view, a list of items and up to three buttons.</summary>
    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons =
            new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        private string _message;
        private View _view;
        private string[] _items;
        private EventHandler<DialogClickEventArgs> _itemHandler;
        private LinearLayout _content;

        /// <summary>Ids of the dialog's own views (android.R.id.button1..3, message, title).</summary>
        public const int PositiveButtonId = 0x01020019;
        public const int NegativeButtonId = 0x0102001a;
        public const int NeutralButtonId = 0x0102001b;
        public const int MessageId = 0x0102000b;
        public const int TitleId = 0x01020016;
        public const int ListId = 0x0102000a;

        protected AlertDialog(Context context) : base(context)
        {
        }

        protected AlertDialog(Context context, int themeResId) : base(context)
        {
        }

        public string Message => _message;

        public void SetMessage(string message)
        {
            _message = message;
            Build();
        }

        public override void SetTitle(string title)
        {
            base.SetTitle(title);
            Build();
        }

        public void SetView(View view)
        {
            _view = view;
            Build();
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            _buttons[whichButton] = (text, handler);
            Build();
        }

        public void SetButton(DialogButtonType whichButton, string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)whichButton, text, handler);

        public Button GetButton(int whichButton) => FindViewById<Button>(ButtonId(whichButton));

        public Button GetButton(DialogButtonType whichButton) => GetButton((int)whichButton);

        public ListView ListView => FindViewById<ListView>(ListId);

        internal void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
        {
            _items = items;
            _itemHandler = handler;
            Build();
        }

        /// <summary>Lays the dialog out as views: title, message, custom view, item list, buttons.</summary>
        private void Build()
        {
            if (_content == null)
            {
                _content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
                SetContentView(_content);
            }
            if (_view != null && _view.Parent != null && _view.Parent != _content)
            {
                ((ViewGroup)_view.Parent).RemoveView(_view);
            }
            _content.RemoveAllViews();
            if (!string.IsNullOrEmpty(Title))
            {
                _content.AddView(new TextView(Context) { Id = TitleId, Text = Title });
            }
            if (!string.IsNullOrEmpty(_message))
            {
                _content.AddView(new TextView(Context) { Id = MessageId, Text = _message });
            }
            if (_view != null)
            {
                _content.AddView(_view);
            }
            if (_items != null)
            {
                var list = new ListView(Context) { Id = ListId };
                list.Adapter = new ArrayAdapter<string>(Context, Resource.Layout.SimpleListItem1, _items);
                list.ItemClick += (sender, e) =>
                {
                    _itemHandler?.Invoke(this, new DialogClickEventArgs(e.Position));
                    Dismiss();
                };
                _content.AddView(list);
            }
            foreach (var which in _buttons.Keys.OrderBy(k => k))
            {
                var (text, handler) = _buttons[which];
                var button = new Button(Context) { Id = ButtonId(which), Text = text };
                button.Click += (sender, e) =>
                {
                    handler?.Invoke(this, new DialogClickEventArgs(which));
                    Dismiss();
                };
                _content.AddView(button);
            }
        }

        /// <summary>
        /// Any value other than -1 or -2 gets the neutral button's id here, unlike Android, which
        /// rejects an unknown button with an exception.
        /// </summary>
        private static int ButtonId(int which) => which == -1 ? PositiveButtonId : which == -2 ? NegativeButtonId : NeutralButtonId;

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog;

            public Builder(Context context)
            {
                Context = context;
                _dialog = new AlertDialog(context);
            }

            public Builder(Context context, int themeResId) : this(context)
            {
            }

            public Context Context { get; }

            public Builder SetTitle(string title) { _dialog.SetTitle(title); return this; }
            public Builder SetTitle(int titleId) { _dialog.SetTitle(Context.Resources.GetString(titleId)); return this; }
            public Builder SetMessage(string message) { _dialog.SetMessage(message); return this; }
            public Builder SetMessage(int messageId) { _dialog.SetMessage(Context.Resources.GetString(messageId)); return this; }
            public Builder SetView(View view) { _dialog.SetView(view); return this; }
            public Builder SetView(int layoutResId) { _dialog.SetView(LayoutInflater.From(Context).Inflate(layoutResId, null)); return this; }
            public Builder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return this; }
            /// <summary>
            /// The icon is ignored in this stub.
            /// </summary>
            public Builder SetIcon(int iconId) => this;
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton(-1, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton(-2, text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton(-3, text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Context.Resources.GetString(textId), handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Context.Resources.GetString(textId), handler);
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { _dialog.SetItems(items, handler); return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { _dialog.SetOnDismissListener(listener); return this; }

            /// <summary>
            /// Returns the one dialog the builder has been changing from its construction on, so a
            /// second call gives the same dialog, unlike Android, which builds a new dialog from
            /// the builder's settings on each call.
            /// </summary>
            public AlertDialog Create() => _dialog;

            public AlertDialog Show()
            {
                _dialog.Show();
                return _dialog;
            }
        }
    }
}
