// Stands in for Android (Mono.Android): Android.Widget.ViewFlipper. Android is a host that is not rebuilt:
// one child is shown at a time; flipping is a state (no timer runs, nothing is animated).
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ViewFlipper : FrameLayout
    {
        private int _displayedChild;

        public ViewFlipper(Context context) : base(context)
        {
        }

        public ViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool IsFlipping { get; private set; }

        public int DisplayedChild
        {
            get => _displayedChild;
            set
            {
                _displayedChild = ChildCount == 0 ? 0 : (value % ChildCount + ChildCount) % ChildCount;
                for (var i = 0; i < ChildCount; i++)
                {
                    GetChildAt(i).Visibility = i == _displayedChild ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        public void ShowNext() => DisplayedChild = _displayedChild + 1;

        public void StartFlipping() => IsFlipping = true;

        public void StopFlipping() => IsFlipping = false;

        public void SetInAnimation(Context context, int resourceId)
        {
        }

        public void SetOutAnimation(Context context, int resourceId)
        {
        }
    }
}
