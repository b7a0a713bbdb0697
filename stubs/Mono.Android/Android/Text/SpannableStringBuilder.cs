// Stands in for Android (Mono.Android): Android.Text.SpannableStringBuilder (text with styled ranges).
// Android is a host that is not rebuilt: the spans are kept, nothing is drawn.
using System.Collections.Generic;

namespace Android.Text
{
    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        private string _text;
        private readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> _spans =
            new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableStringBuilder(string text)
        {
            _text = text ?? string.Empty;
        }

        /// <summary>The spans set on the text, in the order they were set.</summary>
        public IReadOnlyList<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans => _spans;

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            _spans.Add((what, start, end, flags));
        }

        public int Length() => _text.Length;

        public void Clear()
        {
            _text = string.Empty;
            _spans.Clear();
        }

        public override string ToString() => _text;
    }
}
