/*
 * Holds one FAQ entry: its number, question text and answer text.
 */
namespace Basic.Droid.UILayer
{
    public class FaQsRowData
    {
        public int QuestionNumber { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
