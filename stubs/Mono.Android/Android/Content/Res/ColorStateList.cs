// Stands in for Android (Mono.Android): Android.Content.Res.ColorStateList, colours by view state (a selector
// resource). Nothing is drawn here: it keeps the resource it was read from.
namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }
    }
}
