/*
 * Shows the important-information screen in the initial setup flow as three text blocks in body
 * font, under a visible action bar with a back arrow and the ImpInfo title. It keeps the host
 * activity as IInitialStartupCommunication but wires no click handlers of its own.
 */
namespace Basic.Droid.UILayer
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Basic.Droid.ApplicationLayer.Managers;

    [Activity(Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ImportantInfoActivity : BaseFragment
    {
        private TextView _txtImpInfoMsg1;
        private TextView _txtImpInfoMsg2;
        private TextView _txtImpInfoMsg3;

        private IInitialStartupCommunication _dataPass;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ImportantInformationPart1, container, false);
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // Uses the Activity overload of OnAttach; the host must implement
            // IInitialStartupCommunication or the cast throws.
            _dataPass = (IInitialStartupCommunication)activity;
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
            ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.ImpInfo), Resource.Drawable.ic_arrow_back_white_24dp, -1, false, null, false);
        }

        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
        }

        private void FindViewReferences(View view)
        {
            _txtImpInfoMsg1 = view.FindViewById<TextView>(Resource.Id.txtImpInfoMsg1);
            _txtImpInfoMsg2 = view.FindViewById<TextView>(Resource.Id.txtImpInfoMsg2);
            _txtImpInfoMsg3 = view.FindViewById<TextView>(Resource.Id.txtImpInfoMsg3);
        }

        private void StyleViews()
        {
            _txtImpInfoMsg1.Typeface = FontManager.Instance.Body;
            _txtImpInfoMsg2.Typeface = FontManager.Instance.Body;
            _txtImpInfoMsg3.Typeface = FontManager.Instance.Body;
        }
    }
}
