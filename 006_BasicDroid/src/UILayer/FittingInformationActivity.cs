/*
 * Shows a paged set of fitting instructions with dot indicators and previous/next buttons. Its
 * arguments hold ear side, instruction type, fitting type and mold type; these choose the action
 * bar title and the page count. The same arguments bundle is also passed to
 * FittingInformationAdapter for the pages. HandleActionBar and Initialize each read the arguments
 * separately, and both must run in OnCreateView before the view is returned. Going back on the
 * final page, or through the action bar, is reported to the host through IFittingCommunication.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Screens.Fitting.Instructions;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using EnumEarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;

namespace Basic.Droid.UILayer
{
    public class FittingInformationActivity : BaseFragment
    {
        #region Variables

        /// <summary>
        /// Resolved from the container; it supplies the pressed and normal drawable pairs for the
        /// navigation buttons.
        /// </summary>
        private ApplicationUtils _applicationUtils;
        private string _customerId;
        private IFittingCommunication _dataPass;
        private EnumEarSide _earSide;
        private ImageButton _imgBtnPrev;
        private ImageButton _imgBtnNext;
        private LinearLayout _layoutPagerIndicator;
        /// <summary>
        /// Set in Initialize; it stays 0 when no fitting or mold case matches, which gives the
        /// adapter zero pages and creates no indicator dots.
        /// </summary>
        private int _pageCount = 0;
        private bool _singlePane;
        private ViewPager _viewPager;
        /// <summary>
        /// Assigned in Initialize before AddPageIndicatorViews uses it to load the indicator
        /// drawable.
        /// </summary>
        private Context _context;

        #endregion Variables

        #region Methods

        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
            }
        }

        #region Fragment Methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var fragment = inflater.Inflate(Resource.Layout.FittingInformationLayout, container, false);

            ResolveContainerObjects();

            // Runs before Initialize and reads the same argument keys with the same defaults, so
            // the title and the page count follow the same inputs.
            HandleActionBar();

            Initialize(fragment);

            return fragment;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            _dataPass = (IFittingCommunication)Activity;
        }

        #endregion Fragment Methods

        public void HandleActionBar()
        {
            _singlePane = MFApplication.AppInstance.SinglePane;

            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";

            // A missing key gives Left. Any stored value other than Right, for example an unknown
            // number, is also treated as Left.
            var tempEarSide = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);

            _earSide = tempEarSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;

            var iconResource = _earSide == EnumEarSide.Right ? Resource.Drawable.ic_tab_right_on : Resource.Drawable.ic_tab_left_on;

            var actionBarTitle = "";

            // InstructionType defaults to PureToneInst, while FittingType and MoldType default to
            // 0 when absent.
            var instructionType = Arguments.GetInt("InstructionType", (int)InstructionType.PureToneInst);

            var fittingType = (FittingType)Arguments.GetInt("FittingType", 0);

            // For pure-tone instructions a BTE title depends on the mold type, and ITC uses the
            // same CIC title string. A mold or fitting type that matches no case leaves the title
            // empty.
            if (instructionType == (int)InstructionType.PureToneInst)
            {
                switch (fittingType)
                {
                    case FittingType.BTE:

                        var btmType = (EnumMold)Arguments.GetInt("MoldType", 0);

                        switch (btmType)
                        {
                            case EnumMold.OpenBTE:
                                actionBarTitle = GetString(Resource.String.BTE_OPEN);
                                break;

                            case EnumMold.OtoBTE:
                                actionBarTitle = GetString(Resource.String.BTE_OTO);
                                break;

                            case EnumMold.HearingGlasses:
                                actionBarTitle = GetString(Resource.String.HearingGlasses);
                                break;
                        }

                        break;

                    case FittingType.CIC:
                        actionBarTitle = GetString(Resource.String.CIC);
                        break;

                    case FittingType.ITC:
                        actionBarTitle = GetString(Resource.String.CIC);
                        break;
                }
            }

            // Okay-screen instructions always get the speech title whatever the fitting type; any
            // other instruction type keeps the empty title.
            if (instructionType == (int)InstructionType.OkayScreenInst)
            {
                actionBarTitle = GetString(Resource.String.SPEECH);
            }

            // Single pane shows the action bar with a home icon on the left. Dual pane passes -1
            // in place of a left icon resource, together with the opposite boolean flag.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(actionBarTitle, Resource.Drawable.ic_home_med, iconResource, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(actionBarTitle, -1, iconResource, true);
            }
        }

        /// <summary>
        /// Left and LeftDetail both hand back navigation to the host; Right is ignored.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left || actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                _dataPass.OnBackClick();
            }
        }

        /// <summary>
        /// FindViewReferences must come before RegisterEventsToView, and _context must be set
        /// before AddPageIndicatorViews, because each later step uses what the earlier one set.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);
            RegisterEventsToView();

            _context = Activity;

            var instructionType = Arguments.GetInt("InstructionType", (int)InstructionType.PureToneInst);

            var fittingType = (FittingType)Arguments.GetInt("FittingType", 0);

            // Page counts for pure-tone instructions: OpenBTE gives 6, OtoBTE 4, HearingGlasses 3,
            // and CIC or ITC 2. For example, BTE with OtoBTE gives four pages and four dots.
            if (instructionType == (int)InstructionType.PureToneInst)
            {
                switch (fittingType)
                {
                    case FittingType.BTE:
                        var type = (EnumMold)Arguments.GetInt("MoldType", 0);

                        switch (type)
                        {
                            case EnumMold.OpenBTE:
                                _pageCount = 6;
                                break;

                            case EnumMold.OtoBTE:
                                _pageCount = 4;
                                break;

                            case EnumMold.HearingGlasses:
                                _pageCount = 3;
                                break;
                        }

                        break;

                    case FittingType.CIC:
                        _pageCount = 2;
                        break;

                    case FittingType.ITC:
                        _pageCount = 2;
                        break;
                }
            }

            if (instructionType == (int)InstructionType.OkayScreenInst)
            {
                switch (fittingType)
                {
                    case FittingType.BTE:

                        var type = (EnumMold)Arguments.GetInt("MoldType", 0);

                        // Any mold other than HearingGlasses, including the default 0, gives 4
                        // pages.
                        _pageCount = type == EnumMold.HearingGlasses ? 7 : 4;
                        break;

                    case FittingType.CIC:
                        _pageCount = 3;
                        break;

                    case FittingType.ITC:
                        _pageCount = 3;
                        break;
                }
            }

            // The adapter gets the page count and the whole arguments bundle. Using the child
            // fragment manager ties the page fragments to this fragment.
            _viewPager.Adapter = new FittingInformationAdapter(ChildFragmentManager, _pageCount, Arguments);
            _viewPager.OffscreenPageLimit = 0;

            // Creates one dot per page; the PageSelected handler indexes these dots by pager
            // position, so the two counts must match.
            AddPageIndicatorViews();

            if (!_singlePane)
            {
                UiManipulationForTabs();
            }
        }

        private void FindViewReferences(View view)
        {
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);
            _layoutPagerIndicator = view.FindViewById<LinearLayout>(Resource.Id.layoutPagerIndicator);
            _imgBtnPrev = view.FindViewById<ImageButton>(Resource.Id.imgBtnPrev);
            _imgBtnNext = view.FindViewById<ImageButton>(Resource.Id.imgBtnNext);
        }

        private void RegisterEventsToView()
        {
            // A disabled dot marks the current page. Only the two neighbouring dots are enabled
            // again, which is enough while every page change moves by one position.
            _viewPager.PageSelected += (sender, e) =>
            {
                var position = _viewPager.CurrentItem;

                if (position > 0)
                {
                    _layoutPagerIndicator.GetChildAt(position - 1).Enabled = true;
                }

                if (position < _layoutPagerIndicator.ChildCount - 1)
                {
                    _layoutPagerIndicator.GetChildAt(position + 1).Enabled = true;
                }

                _layoutPagerIndicator.GetChildAt(position).Enabled = false;

                // On the first page the previous button gets the plain left arrow. With 2 or 3
                // pages, next is reset to a right arrow, since those counts are not handled by the
                // later branches.
                if (position == 0)
                {
                    _imgBtnPrev.SetImageResource(Resource.Drawable.ic_arrow_keyboard_left_med);

                    if (_pageCount == 2 || _pageCount == 3)
                    {
                        if (_singlePane)
                        {
                            _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_arrow_keyboard_right_light, Resource.Drawable.ic_arrow_keyboard_right_dark));
                        }
                        else
                        {
                            _imgBtnNext.SetImageResource(Resource.Drawable.ic_arrow_keyboard_right_light);
                        }
                    }
                }
                else if (position == 1)
                {
                    _imgBtnPrev.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_arrow_keyboard_left_light, Resource.Drawable.ic_arrow_keyboard_left_dark));

                    // With 2 pages, position 1 is the last page, so next shows the finish icon: a
                    // pressed-state next button in single pane or a checkmark in dual pane.
                    if (_pageCount == 2)
                    {
                        if (_singlePane)
                        {
                            _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_btn_next, Resource.Drawable.ic_btn_next_pressed));
                        }
                        else
                        {
                            _imgBtnNext.SetImageResource(Resource.Drawable.checkmark_large);
                        }
                    }
                    else if (_pageCount == 3)
                    {
                        if (_singlePane)
                        {
                            _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_arrow_keyboard_right_light, Resource.Drawable.ic_arrow_keyboard_right_dark));
                        }
                        else
                        {
                            _imgBtnNext.SetImageResource(Resource.Drawable.ic_arrow_keyboard_right_light);
                        }
                    }
                }
                else
                {
                    if (position == _layoutPagerIndicator.ChildCount - 1)
                    {
                        if (_singlePane)
                        {
                            _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_btn_next, Resource.Drawable.ic_btn_next_pressed));
                        }
                        else
                        {
                            _imgBtnNext.SetImageResource(Resource.Drawable.checkmark_large);
                        }
                    }
                    else if (position == _layoutPagerIndicator.ChildCount - 2)
                    {
                        // This branch uses the pressed-state arrow in both pane modes.
                        _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_arrow_keyboard_right_light, Resource.Drawable.ic_arrow_keyboard_right_dark));
                    }
                }
            };

            _imgBtnPrev.Click += (sender, e) =>
            {
                var position = _viewPager.CurrentItem;

                // Tapping previous on the first page does nothing.
                if (position > 0)
                {
                    _viewPager.SetCurrentItem(position - 1, true);
                }
            };

            _imgBtnNext.Click += (sender, e) =>
            {
                var position = _viewPager.CurrentItem;

                // On the last page single pane goes back through the host, while in dual pane the
                // tap has no effect; otherwise the pager moves one page forward with animation.
                if (position == _pageCount - 1)
                {
                    if (_singlePane)
                    {
                        _dataPass.OnBackClick();
                    }
                }
                else
                {
                    _viewPager.SetCurrentItem(position + 1, true);
                }
            };
        }

        private void AddPageIndicatorViews()
        {
            // Every dot is square, sized by the pageIndicatorDimens dimension, with 5 pixel side
            // margins; all dots share this one LayoutParams instance.
            var linearLayoutParams = new LinearLayout.LayoutParams((int)Resources.GetDimension(Resource.Dimension.pageIndicatorDimens), (int)Resources.GetDimension(Resource.Dimension.pageIndicatorDimens));

            linearLayoutParams.LeftMargin = 5;
            linearLayoutParams.RightMargin = 5;

            for (var i = 0; i < _pageCount; i++)
            {
                var view = new View(Activity);
                view.LayoutParameters = linearLayoutParams;
                view.SetBackgroundDrawable(ContextCompat.GetDrawable(_context, Resource.Drawable.page_indicator));

                if (i == 0)
                {
                    // The first dot starts disabled to match the pager's starting position 0.
                    view.Enabled = false;
                }

                _layoutPagerIndicator.AddView(view);
            }
        }

        /// <summary>
        /// Used only in dual pane; it insets previous from the left and next from the right by the
        /// padding dimension. The casts throw if the buttons' layout params are not RelativeLayout
        /// params.
        /// </summary>
        private void UiManipulationForTabs()
        {
            var px = (int)Resources.GetDimension(Resource.Dimension.padding);

            var paramsLeft = (RelativeLayout.LayoutParams)_imgBtnPrev.LayoutParameters;
            paramsLeft.SetMargins(px, 0, 0, 0);
            _imgBtnPrev.LayoutParameters = paramsLeft;

            var paramsRight = (RelativeLayout.LayoutParams)_imgBtnNext.LayoutParameters;
            paramsRight.SetMargins(0, 0, px, 0);
            _imgBtnNext.LayoutParameters = paramsRight;
        }

        public override void OnDestroyView()
        {
            // The adapter is detached from the pager before the base teardown, and GC.Collect then
            // forces an immediate full collection.
            _viewPager.Adapter = null;
            base.OnDestroyView();
            System.GC.Collect();
        }

        #endregion Methods
    }
}
