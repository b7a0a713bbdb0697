// Stands in for Android (Mono.Android): Android.Text (editable text, watchers, input types).
// Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence
    {
        void Clear();
    }

    /// <summary>The text of an EditText as its watchers see it.</summary>
    public sealed class Editable : Java.Lang.Object, IEditable
    {
        private readonly Android.Widget.TextView _owner;

        internal Editable(Android.Widget.TextView owner)
        {
            _owner = owner;
        }

        public int Length() => (_owner.Text ?? string.Empty).Length;

        public void Clear() => _owner.Text = string.Empty;

        public override string ToString() => _owner.Text ?? string.Empty;
    }

    public interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationEmailAddress = 0x20,
        TextVariationPassword = 0x80,
        TextVariationVisiblePassword = 0x90,
        TextVariationPersonName = 0x60,
        TextFlagCapSentences = 0x4000,
        TextFlagNoSuggestions = 0x80000,
        NumberVariationPassword = 0x10,
        NumberFlagDecimal = 0x2000
    }

    public enum TextUtilsTruncateAt
    {
        Start = 0,
        Middle = 1,
        End = 2,
        Marquee = 3
    }

    /// <summary>The laid-out text of a TextView; views are not laid out here, so TextView.Layout is null.</summary>
    public abstract class Layout : Java.Lang.Object
    {
        public abstract int GetEllipsisStart(int line);

        /// <summary>
        /// This stub paints nothing, unlike Android's Layout.Draw, which draws the laid-out text
        /// onto the canvas.
        /// </summary>
        public virtual void Draw(Android.Graphics.Canvas canvas)
        {
        }
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string text) => string.IsNullOrEmpty(text);
    }
}
