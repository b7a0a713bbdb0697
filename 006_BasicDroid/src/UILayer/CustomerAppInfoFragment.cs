/*
 * Shows an application-information screen. OnCreateView sets up the host activity's action bar,
 * inflates the FragmentAppInfo layout and hands it to Initialize. Initialize looks up six heading
 * and eight message text views and then applies fonts from FontManager: bold body for headings,
 * regular body for messages. No text is assigned here, so the displayed content comes from the
 * layout itself.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;


namespace Basic.Droid.UILayer
{
    public class CustomerAppInfoFragment : BaseFragment
    {
        /// <summary>
        /// Heading views, one per section; SetStyles gives all six the bold body typeface.
        /// </summary>
        private TextView _txtAppInfoHeading1;
        private TextView _txtAppInfoHeading2;
        private TextView _txtAppInfoHeading3;
        private TextView _txtAppInfoHeading4;
        private TextView _txtAppInfoHeading5;
        private TextView _txtAppInfoHeading6;
        /// <summary>
        /// Message views get the regular body typeface; after Msg5 there are three views numbered
        /// 61 to 63 rather than a single sixth one.
        /// </summary>
        private TextView _txtAppInfoMsg1;
        private TextView _txtAppInfoMsg2;
        private TextView _txtAppInfoMsg3;
        private TextView _txtAppInfoMsg4;
        private TextView _txtAppInfoMsg5;
        private TextView _txtAppInfoMsg61;
        private TextView _txtAppInfoMsg62;
        private TextView _txtAppInfoMsg63;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The action bar is configured before inflation because it depends only on the host
            // activity, not on this fragment's view.
            HandleActionBar();

            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.FragmentAppInfo, container, false);
            Initialize(view);
            return view;
        }

        /// <summary>
        /// In single-pane mode the activity's action bar is made visible with the app-info title
        /// and the back-button drawable. In dual-pane mode the other InitializeActionBar overload
        /// receives the same title and two flags. The cast requires the host activity to be a
        /// BaseFragmentActivity.
        /// </summary>
        public void HandleActionBar()
        {
            var singlePane = MFApplication.AppInstance.SinglePane;
            if (singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.text_appInfo),
                Resource.Drawable.ic_back_btn, -1, false, null, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.text_appInfo), true, false);
            }
        }

        private void Initialize(View view)
        {
            // Lookups must come first, since SetStyles dereferences every field they fill.
            FindViewReferences(view);
            SetStyles();
        }

        private void FindViewReferences(View view)
        {
            _txtAppInfoHeading1 = view.FindViewById<TextView>(Resource.Id.txtAppInfoHeading1);
            _txtAppInfoHeading2 = view.FindViewById<TextView>(Resource.Id.txtAppInfoHeading2);
            _txtAppInfoHeading3 = view.FindViewById<TextView>(Resource.Id.txtAppInfoHeading3);
            _txtAppInfoHeading4 = view.FindViewById<TextView>(Resource.Id.txtAppInfoHeading4);
            _txtAppInfoHeading5 = view.FindViewById<TextView>(Resource.Id.txtAppInfoHeading5);
            _txtAppInfoHeading6 = view.FindViewById<TextView>(Resource.Id.txtAppInfoHeading6);
            _txtAppInfoMsg1 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg1);
            _txtAppInfoMsg2 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg2);
            _txtAppInfoMsg3 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg3);
            _txtAppInfoMsg4 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg4);
            _txtAppInfoMsg5 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg5);
            _txtAppInfoMsg61 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg61);
            _txtAppInfoMsg62 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg62);
            _txtAppInfoMsg63 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg63);
        }

        private void SetStyles()
        {
            _txtAppInfoHeading1.Typeface = FontManager.Instance.BodyBold;
            _txtAppInfoHeading2.Typeface = FontManager.Instance.BodyBold;
            _txtAppInfoHeading3.Typeface = FontManager.Instance.BodyBold;
            _txtAppInfoHeading4.Typeface = FontManager.Instance.BodyBold;
            _txtAppInfoHeading5.Typeface = FontManager.Instance.BodyBold;
            _txtAppInfoHeading6.Typeface = FontManager.Instance.BodyBold;
            _txtAppInfoMsg1.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg2.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg3.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg4.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg5.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg61.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg62.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg63.Typeface = FontManager.Instance.Body;
        }
    }
}
