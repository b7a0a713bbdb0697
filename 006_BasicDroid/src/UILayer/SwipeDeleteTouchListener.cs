/*
 * Handles touches on one list row, so that a leftward drag slides the row to reveal the delete
 * layout and a short tap counts as a click. Down records raw screen coordinates, Move decides
 * whether a swipe has started, and Up either reports a click or snaps the row, always finishing
 * with OnViewSwiped.
 */
using System;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Basic.Droid.UILayer
{
	class SwipeDeleteTouchListener : Java.Lang.Object, View.IOnTouchListener
	{
		private View _layoutDelete;
		private ISwipeDeleteCallback _swipeDeleteCallback;

		private AbsListView _listView;
		private float _downX;
		private float _downY;
		private float _slop;
		private bool _swiping;

		public SwipeDeleteTouchListener(AbsListView listView, ISwipeDeleteCallback callback, View layoutDelete)
		{
			ViewConfiguration vc = ViewConfiguration.Get(listView.Context);
			_slop = vc.ScaledTouchSlop;
			_listView = listView;
			_swipeDeleteCallback = callback;
			_layoutDelete = layoutDelete;
		}

		bool View.IOnTouchListener.OnTouch(View view, MotionEvent motionEvent)
		{
			switch (motionEvent.Action)
			{
				case MotionEventActions.Down:
					if (view != null)
					{
						_downX = motionEvent.RawX;
						_downY = motionEvent.RawY;
						view.OnTouchEvent(motionEvent);
					}

					return true;

				case MotionEventActions.Up:
					float deltaX = motionEvent.RawX - _downX;
					float deltaY = motionEvent.RawY - _downY;

					// A tap is movement under the touch slop sideways and under 8 px vertically;
					// the row's background is cleared before the callback handles the click.
					if (Math.Abs(deltaX) < _slop && Math.Abs(deltaY) < 8)
					{
						view.SetBackgroundResource(Resource.Color.transparent);
						_swipeDeleteCallback.OnViewClicked(view);
						_swiping = false;
					}
					else if (Math.Abs(deltaY) <= (view.Height / 2))
					{
						view.Animate().TranslationX(deltaX < 0 ? -(_layoutDelete.Width) : 0);
					}

					_swipeDeleteCallback.OnViewSwiped(view);
					_swiping = false;
					break;

				case MotionEventActions.Move:
					float deltaMoveX = motionEvent.RawX - _downX;
					float deltaMoveY = motionEvent.RawY - _downY;

					// A swipe starts once the finger moves left past the slop with a vertical
					// drift of at most half the row height, and the list is then kept from taking
					// over the gesture.
					if (deltaMoveX < 0 && Math.Abs(deltaMoveX) > _slop && Math.Abs(deltaMoveY) <= (view.Height / 2))
					{
						_swiping = true;
						_listView.RequestDisallowInterceptTouchEvent(true);
					}

					if (_swiping)
					{
						// The row snaps instead of following the finger: with a 200 px delete
						// layout, a 150 px drag leaves it at 0 and a 250 px drag moves it to -200.
						view.Animate().TranslationX(Math.Abs(deltaMoveX) < _layoutDelete.Width ? 0 : -(_layoutDelete.Width));
						return true;
					}

					break;
			}

			return false;
		}
	}
}
