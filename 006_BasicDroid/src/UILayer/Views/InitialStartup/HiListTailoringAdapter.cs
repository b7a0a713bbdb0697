/*
 * Lists instrument names, each with an on/off switch, taking the names and initial states from a
 * dictionary. Each switch change is passed to the owning fragment's
 * SaveHiTailoringDataOnSwitchChange and then to its CheckAllHiDisabledState.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Screens.InitialStartup;

namespace Basic.Droid.UILayer.Views.InitialStartup
{
    class HiListTailoringAdapter : BaseAdapter<string>
    {
        readonly Activity _context;
        IDictionary<string, bool> _hiListEnabledState;
        IList<string> _hiList;
        bool _defaultValue;

        HiListTailoringFragment _fragment;

        public HiListTailoringAdapter(
            Activity context,
            IDictionary<string, bool> hiListEnabledState,
            HiListTailoringFragment frag)
        {
            _context = context;
            _hiListEnabledState = hiListEnabledState;
            // The keys are copied once, so row positions follow the dictionary's key order at
            // construction. Enabled states are still looked up live in the dictionary by name.
            _hiList = _hiListEnabledState.Select(hi => hi.Key).ToList();

            _fragment = frag;
        }

        public override int Count
        {
            get { return _hiList.Count; }
        }

        public override string this[int position]
        {
            get { return _hiList[position]; }
        }

        bool GetEnabledState(string hiName)
        {
            return _hiListEnabledState[hiName];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // A fresh row is inflated on every call, so each CheckedChange handler goes onto a new
            // switch and handlers do not pile up on reused views.
            view = _context.LayoutInflater.Inflate(Resource.Layout.hi_switch_item, parent, false);

            var itemData = this[position];
            var enabledState = GetEnabledState(itemData);

            var _switch = view.FindViewById<Switch>(Resource.Id.switch1);

            var tvHiName = view.FindViewById<TextView>(Resource.Id.tvHiName);

            tvHiName.Typeface = FontManager.Instance.Body;
            tvHiName.Text = itemData;
            // Checked is set before the handler is attached, so the initial value does not trigger
            // a save.
            _switch.Checked = enabledState;
            _switch.ContentDescription = itemData + "_" + _context.GetString(Resource.String.switchAccessibilityInfo);

            _switch.CheckedChange += (object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e) =>
            {
                // itemData is captured per row, so the save applies to this row's name.
                _fragment.SaveHiTailoringDataOnSwitchChange(itemData, _switch.Checked);

                _fragment.CheckAllHiDisabledState(_switch);
            };

            return view;
        }
    }
}
