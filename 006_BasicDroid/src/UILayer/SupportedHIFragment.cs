/*
 * Lists the HI names available for the configured brand and passes a tapped name to the hosting
 * activity. On view creation it resolves the data, configuration and brand-name services from the
 * Autofac container and sets up the action bar for single- or dual-pane mode. It then converts the
 * configured brand enum to a string, fetches the names for it and binds them to the list through
 * SupportedHIListAdapter. Taps go through OnSupportedHIClick to the ISupportedHICommunication
 * taken from the activity in OnAttach, so OnAttach must run first. In dual-pane mode the list also
 * gets tablet margins and colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Foundation.Core.BusinessLayer.Configuration;
using Color = Android.Graphics.Color;

namespace Basic.Droid.UILayer
{
    public class SupportedHIFragment : BaseFragment
    {
        #region Private member

        /// <summary>
        /// Names shown in the list, in the same order the adapter receives them; item-click
        /// positions index into this list.
        /// </summary>
        private List<string> _hiNames;
        /// <summary>
        /// Set in OnAttach; that cast throws if the host activity does not implement
        /// ISupportedHICommunication.
        /// </summary>
        private ISupportedHICommunication _supportedHIDataPass;
        private LinearLayout _listLayout;
        /// <summary>
        /// Read from the application on each OnCreateView; true selects the back-icon action bar,
        /// false adds the tablet layout changes.
        /// </summary>
        private bool _singlePane;
        private ListView _listView;
        private IHiDataManager _hiDataManager;
        private IConfigurationManager _configurationManager;
        private IHiBrandNameConverter _hiBrandNameConverter;

        #endregion

        /// <summary>
        /// The lifetime scope is disposed when the method returns, but the fields keep their
        /// references to the resolved services.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using var scope = AutofacContainer.IoCContainer.BeginLifetimeScope();
            _hiDataManager = scope.Resolve<IHiDataManager>();
            _configurationManager = scope.Resolve<IConfigurationManager>();
            _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
        }

        /// <summary>
        /// Forwards the tapped name unchanged to the host activity's callback.
        /// </summary>
        public void OnSupportedHIClick(string clickedHI)
        {
            _supportedHIDataPass.OnSupportedHIClick(clickedHI);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _supportedHIDataPass = (ISupportedHICommunication)Activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.supported_hi_fragment, container, false);
            _singlePane = MFApplication.AppInstance.SinglePane;
            // Must run before the brand and name lookups below, which use the resolved services.
            ResolveContainerObjects();
            HandleActionBar();
            var currentHiBrand = _hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand());
            // ToList gives the adapter and the click handler the same fixed list to index.
            _hiNames = _hiDataManager.GetHiNames(currentHiBrand).ToList();
            _listView = view.FindViewById<ListView>(Resource.Id.listView);
            _listView.Adapter = new SupportedHIListAdapter(Activity, _hiNames);
            // e.Position indexes _hiNames directly, matching the adapter, which uses the row
            // position as item id.
            _listView.ItemClick += (sender, e) =>
            {
                var selectedItem = _hiNames[e.Position];
                OnSupportedHIClick(selectedItem);
            };
            // Runs after _listView is assigned, because the tablet changes in Initialize style it.
            Initialize(view);
            return view;
        }

        private void Initialize(View view)
        {
            FindViewByReferences(view);
            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
        }

        /// <summary>
        /// Relies on _singlePane already being set; dual-pane mode sets only the title, with
        /// clearBackstack set and the down arrow hidden.
        /// </summary>
        public void HandleActionBar()
        {
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Supported_HIs_ActionBar_Title), Resource.Drawable.back_icon, titleColor: -1);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Supported_HIs_ActionBar_Title), clearBackstack: true, showDownArrow: false);
            }
        }

        private void FindViewByReferences(View view)
        {
            _listLayout = view.FindViewById<LinearLayout>(Resource.Id.ListLayout);
        }

        private void UiManipulationsForTab()
        {
            // The cast assumes the list layout sits in a LinearLayout; the same margin goes left
            // and right, none at top or bottom.
            var rl = (LinearLayout.LayoutParams)_listLayout.LayoutParameters;
            var margin = (int)Resources.GetDimension(Resource.Dimension.tablet_side_layout_width);
            rl.SetMargins(margin, 0, margin, 0);
            // Reassigning LayoutParameters makes the view apply the changed margins.
            _listLayout.LayoutParameters = rl;
            _listView.SetBackgroundResource(Resource.Color.tab_side_bar_color);
            // A colour resource is used as the divider drawable, with its height from a dimension
            // resource.
            _listView.Divider = ContextCompat.GetDrawable(Context, Resource.Color.list_view_divider_tab);
            _listView.DividerHeight = (int)Resources.GetDimension(Resource.Dimension.dividerHeight);
        }
    }
}
