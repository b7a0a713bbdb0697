/*
 * Builds the info menu, a column of nine rows, and hands each tap to the host activity.
 * OnCreateView reads the single-pane flag first, because both the action bar setup and the row
 * highlighting depend on it. Initialize finds the rows, sets their font and wires each click
 * through Select, which moves the highlight and then calls the matching IInfoFragmentCommunication
 * method. The activity reference used by those callbacks is taken in OnAttach. Highlighting only
 * changes in two-pane mode.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// The info menu: medical information, supported hearing instruments, user guide, FAQs, statistics, app
    /// information and the imprint pages. A tap is handed to the activity (IInfoFragmentCommunication).
    /// </summary>
    public class InfoFragment : BaseFragment
    {
        private TextView _txtMedicalInfo, _txtSupportedHIs, _txtUserGuide, _txtFaQs, _txtStatistics, _txtAppInfo;
        private TextView _txtImprint, _txtTerms, _txtPrivacy;
        /// <summary>
        /// Current and last highlighted rows, kept so a new tap can restore the old row's look.
        /// </summary>
        private TextView _selectedTextView, _previouslySelectedTextView;
        private bool _singlePane;
        /// <summary>
        /// Set in OnAttach, so it is ready before any row can be tapped.
        /// </summary>
        private IInfoFragmentCommunication _dataPass;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Must be read before HandleActionBar and Initialize, since both branch on it.
            _singlePane = MFApplication.AppInstance.SinglePane;
            var view = inflater.Inflate(Resource.Layout.Info, container, false);
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The cast throws InvalidCastException if the hosting activity does not implement
            // IInfoFragmentCommunication.
            _dataPass = (IInfoFragmentCommunication)Activity;
        }

        public void HandleActionBar()
        {
            // Single pane shows the action bar with the info icon. Two-pane only sets the title.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.info_title), Resource.Drawable.ic_info, -1, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.info_title), false);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Only the left button is handled, as a back navigation. Any other button is ignored.
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    ((BaseCustomerActivity)Activity).OnBackClick();
                    break;
            }
        }

        private void Initialize(View view)
        {
            _txtMedicalInfo = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_MedicalInfo);
            _txtSupportedHIs = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_SupportedHIs);
            _txtUserGuide = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_UserGuide);
            _txtFaQs = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_FAQs);
            _txtStatistics = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_Statistics);
            _txtAppInfo = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_AppInfo);
            _txtImprint = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_Imprint);
            _txtTerms = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_Terms);
            _txtPrivacy = view.FindViewById<TextView>(Resource.Id.frag_Info_txt_Privacy);

            // The same body font goes to all nine rows.
            foreach (var textView in new[] { _txtMedicalInfo, _txtSupportedHIs, _txtUserGuide, _txtFaQs, _txtStatistics, _txtAppInfo, _txtImprint, _txtTerms, _txtPrivacy })
            {
                textView.Typeface = FontManager.Instance.Body;
            }

            _txtMedicalInfo.Click += (b, c) => Select(_txtMedicalInfo, () => _dataPass.OnInfoClick(InfoDetailEnum.MedicalInfo));
            _txtSupportedHIs.Click += (b, c) => Select(_txtSupportedHIs, () => _dataPass.OnInfoClick(InfoDetailEnum.SupportedHearingAids));
            _txtFaQs.Click += (b, c) => Select(_txtFaQs, () => _dataPass.OnInfoClick(InfoDetailEnum.FAQs));
            _txtStatistics.Click += (b, c) => Select(_txtStatistics, () => _dataPass.OnInfoClick(InfoDetailEnum.Statistics));
            _txtAppInfo.Click += (b, c) => Select(_txtAppInfo, () => _dataPass.OnInfoClick(InfoDetailEnum.AppInfo));
            // Unlike the other rows, the user guide passes a bundle with the row's text as "TITLE"
            // and the web content type as "TYPE".
            _txtUserGuide.Click += (b, c) => Select(_txtUserGuide, () =>
            {
                var bundle = new Bundle();
                bundle.PutString("TITLE", _txtUserGuide.Text);
                bundle.PutInt("TYPE", (int)WebViewActivity.WebContentType.UserGuide);
                _dataPass.OnUserGuideClick(InfoDetailEnum.UserGuide, bundle);
            });
            _txtImprint.Click += (b, c) => Select(_txtImprint, () => _dataPass.OnImprintClick(ImprintFragment.ImprintType.Imprint));
            _txtTerms.Click += (b, c) => Select(_txtTerms, () => _dataPass.OnImprintClick(ImprintFragment.ImprintType.TermsAndConditions));
            _txtPrivacy.Click += (b, c) => Select(_txtPrivacy, () => _dataPass.OnImprintClick(ImprintFragment.ImprintType.PrivacyPolicy));

            // Medical info starts as the selected row. There is no previous row yet, so null is
            // passed.
            _selectedTextView = _txtMedicalInfo;
            SetTextViewBackground(null, _selectedTextView);
        }

        /// <summary>
        /// Records the tapped row, updates the highlight and only then runs the callback. The
        /// selection fields change in both modes, even though the look only changes in two-pane
        /// mode.
        /// </summary>
        private void Select(TextView textView, Action open)
        {
            _previouslySelectedTextView = _selectedTextView;
            _selectedTextView = textView;
            SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
            open();
        }

        private void SetTextViewBackground(TextView prev, TextView curr)
        {
            // In single pane the rows keep their default look.
            if (!_singlePane)
            {
                // prev is null only on the first highlight from Initialize.
                if (prev != null)
                {
                    prev.SetBackgroundResource(Resource.Drawable.toggle_button_background);
                    prev.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.colorEndGradient)));
                }
                curr.SetBackgroundResource(Resource.Drawable.toggle_button_background_selected);
                curr.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.tab_option_colour_selected)));
            }
        }

        /// <summary>
        /// Marks the first row (medical information) as the selected one again (tablet tab 0 shows it).
        /// </summary>
        public void SetTextViewBackGroungDefault()
        {
            // If medical info is already selected, prev and curr are the same row. It is first
            // reset and then marked again, so it ends up highlighted.
            _previouslySelectedTextView = _selectedTextView;
            _selectedTextView = _txtMedicalInfo;
            SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
        }
    }
}
