/*
 * Pairs a row's display text with whether that row is checked.
 */
namespace Basic.Droid.UILayer
{
    public class LanguageRowData
    {
        public string TextData { get; set; }
        public bool ItemChecked { get; set; }
    }
}
