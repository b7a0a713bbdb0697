/*
 * Builds a detail screen for one device named by the "SupportedHI" argument, filling headings, a
 * bulleted feature list and two images from resources whose names are assembled at run time.
 * OnCreateView reads the name, resolves services and derives the `_productGroup` prefix before
 * Initialize runs, because every string lookup in GetHiProductGroupInfo and GetHiFeatureKeyInfo is
 * "<prefix>_<key>". Drawables are found by reflecting over `Resource.Drawable` using a cleaned
 * form of the name. Tapping the data-sheet label copies a bundled PDF from assets into internal
 * storage and opens it in an external viewer. Back presses go to whichever communication interface
 * OnAttach captured from the host activity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using Java.IO;

namespace Basic.Droid.UILayer
{
    public class HIMoreInformationFragment : BaseFragment
    {
        /// <summary>
        /// Starts as eight resource key suffixes and is overwritten in place with bulleted text;
        /// entries with no matching string are removed, so its final count varies.
        /// </summary>
        private readonly List<string> _hiKeyFeatureList = new List<string>();
        /// <summary>
        /// Four key suffixes whose positions 0 to 3 become the texts of heading 1, heading 2,
        /// heading 4 and the data-sheet label once resolved.
        /// </summary>
        private readonly List<string> _hiProductGroupInfo = new List<string>();
        private ApplicationUtils _applicationUtils;
        private IConfigurationManager _configurationManager;
        private IFittingCommunication _dataPassFitting;
        private ISettingsFragmentCommunication _dataPassSettings;
        private string _hiName = string.Empty;
        private IHiBrandNameConverter _hiBrandNameConverter;
        private IHiDataManager _hiDataManager;
        private ImageView _imgDesc;
        private ImageView _imgFitting;
        private ImageView _imgTouchControl;
        private LinearLayout _layoutHeading2Content;
        private ILogger _logger;
        /// <summary>
        /// Prefix for every string resource name; when no name argument is given it stays empty and
        /// lookups become "_BriefDescription" and so on.
        /// </summary>
        private string _productGroup = string.Empty;
        private bool _singlePane;
        private TextView _txtHeading1;
        private TextView _txtHeading2;
        private TextView _txtHeading4;
        private TextView _txtDataSheet;

        /// <summary>
        /// The services are copied into fields inside a short-lived lifetime scope, and the fields
        /// are used after the scope is disposed.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _logger = scope.Resolve<ILogger>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The name and pane mode are read first because HandleActionBar uses them as the title
            // and to pick the single-pane or two-pane action bar form.
            _hiName = Arguments.GetString("SupportedHI") ?? "";
            _singlePane = MFApplication.AppInstance.SinglePane;
            ResolveContainerObjects();
            HandleActionBar();

            if (!string.IsNullOrEmpty(_hiName))
            {
                // The first prefix comes from the data manager, keyed by the configured brand
                // converted to a string plus the name; the category check below may replace it.
                _productGroup = _hiDataManager.GetProductGroup(
                    _hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()), _hiName);

                MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiData hiData =
                    _hiDataManager.GetHiDataByName(_hiName);
                var hiCategory = Enum.GetName(typeof(MobileFitting.Core.BusinessLayer.DataStructures.HiData.
                    HiCategory), hiData?.Category);
                int? value = hiData?.Category;
                if (value.Value != (int)MobileFitting.Core.BusinessLayer.DataStructures.HiData.
                    HiCategory.Other)
                {
                    // For any category other than Other, the prefix is the category's enum name
                    // followed by the upper-cased product group text; for example, a category
                    // named "Foo" with text "bar" gives "FooBAR", so keys become
                    // "FooBAR_BriefDescription".
                    _productGroup = (hiCategory + hiData.ProductGroupText.ToUpper());
                }
            }

            View view = inflater.Inflate(Resource.Layout.hi_more_info, container, false);
            Initialize(view);
            return view;
        }

        /// <summary>
        /// Only one interface field is set, chosen by the host activity type; for any other host
        /// both stay null.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            if (Activity is BaseFittingActivity)
            {
                _dataPassFitting = (IFittingCommunication)Activity;
            }
            else if (Activity is BaseCustomerActivity)
            {
                _dataPassSettings = (ISettingsFragmentCommunication)Activity;
            }
        }
        
        public void HandleActionBar()
        {
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(_hiName, Resource.Drawable.icon_back, -1, false,
                    null, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(_hiName, Resource.Drawable.icon_back, -1,
                    true, null, false);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Only Left and LeftDetail clicks act; every other button is ignored.
            if (actionBarButtonClicks != BaseFragmentActivity.ActionBarButtonClicks.Left &&
                actionBarButtonClicks != BaseFragmentActivity.ActionBarButtonClicks.LeftDetail) return;
            // Dispatch mirrors OnAttach, so each branch uses the interface stored for that host
            // type.
            if (Activity is BaseFittingActivity)
            {
                _dataPassFitting.OnBackClick();
            }
            else if (Activity is BaseCustomerActivity)
            {
                _dataPassSettings.OnBackClick();
            }
        }

        private void Initialize(View view)
        {
            // Order matters: views must be found before they are styled or filled, and GetHiInfo
            // must add the four suffixes before GetHiProductGroupInfo replaces them with the
            // strings that PopulateHiProductGroupInfo reads by index.
            FindViewReferences(view);
            StyleViews();
            GetHiInfo();
            GetHiProductGroupInfo();
            RegisterEventsToView();
            PopulateHiProductGroupInfo();
        }

        private void FindViewReferences(View view)
        {
            _txtHeading1 = view.FindViewById<TextView>(Resource.Id.txtHeading1);
            _txtHeading2 = view.FindViewById<TextView>(Resource.Id.txtHeading2);
            _txtHeading4 = view.FindViewById<TextView>(Resource.Id.txtHeading4);
            _layoutHeading2Content = view.FindViewById<LinearLayout>(Resource.Id.layoutHeading2Content);
            _imgDesc = view.FindViewById<ImageView>(Resource.Id.imgDesc);
            _imgFitting = view.FindViewById<ImageView>(Resource.Id.imgFitting);
            _txtDataSheet = view.FindViewById<TextView>(Resource.Id.txtDataSheet);
            _imgTouchControl = view.FindViewById<ImageView>(Resource.Id.imgTouchControl);
        }

        private void StyleViews()
        {
            _txtHeading1.Typeface = FontManager.Instance.BodyBold;
            _txtHeading2.Typeface = FontManager.Instance.BodyBold;
            _txtHeading4.Typeface = FontManager.Instance.BodyBold;
            _txtDataSheet.Typeface = FontManager.Instance.Body;
        }

        private string GetTrimmedHiName(string hiName)
        {
            //Remove all white spaces  @ from string
            string trimHiName =
                new string(_hiName.Where(c => !char.IsWhiteSpace(c) && c != '@').ToArray());
            //Replace "-" with "_" in hearing aid names
            return trimHiName.Replace('-', '_');
        }

        private void RegisterEventsToView()
        {
            // The file name is computed on each click from the current `_hiName`.
            _txtDataSheet.Click += (sender, e) =>
           {
               OpenPdfInExternalApplication(GetTrimmedHiName(_hiName));
           };
        }

        private void GetHiInfo()
        {
            _hiProductGroupInfo.Add("BriefDescription");
            _hiProductGroupInfo.Add("KeyFeature_Heading");
            _hiProductGroupInfo.Add("FittingRange_Heading");
            _hiProductGroupInfo.Add("Datasheet");
        }

        private void GetKeyFeatures()
        {
            _hiKeyFeatureList.Add("KeyFeature1");
            _hiKeyFeatureList.Add("KeyFeature2");
            _hiKeyFeatureList.Add("KeyFeature3");
            _hiKeyFeatureList.Add("KeyFeature4");
            _hiKeyFeatureList.Add("KeyFeature5");
            _hiKeyFeatureList.Add("KeyFeature6");
            _hiKeyFeatureList.Add("KeyFeature7");
            _hiKeyFeatureList.Add("KeyFeature8");
        }

        /// <summary>
        /// Each suffix is replaced in place by the string resource named
        /// "&lt;prefix&gt;_&lt;suffix&gt;", looked up by name in the app package through
        /// GetIdentifier.
        /// </summary>
        private void GetHiProductGroupInfo()
        {
            var resourceName = _productGroup + "_";
            for (int position = 0; position < _hiProductGroupInfo.Count; position++)
            {
                var resourceId = (resourceName + _hiProductGroupInfo[position]);
                _hiProductGroupInfo[position] = Resources.GetString(Resources.GetIdentifier(resourceId, "string",
                    Activity.PackageName));
            }
        }

        /// <summary>
        /// Resolves up to eight feature strings. Keys with no resource (identifier 0) or with empty
        /// text are blanked and then removed, and found ones get a "• " prefix. For example, if
        /// only KeyFeature1 and KeyFeature3 exist, two bulleted lines remain.
        /// </summary>
        private void GetHiFeatureKeyInfo()
        {
            GetKeyFeatures();
            var resourceName = _productGroup + "_";
            for (int position = 0; position < _hiKeyFeatureList.Count; position++)
            {
                var resourceId = (resourceName + _hiKeyFeatureList[position]);
                var keyfeatureId = Resources.GetIdentifier(resourceId, "string", Activity.PackageName);
                var keyfeatureStr = keyfeatureId != 0 ? Resources.GetString(keyfeatureId) : string.Empty;
                if (!string.IsNullOrEmpty(keyfeatureStr))
                {
                    string str = "• " + keyfeatureStr;
                    _hiKeyFeatureList[position] = str;
                }
                else
                {
                    _hiKeyFeatureList[position] = "";
                }
            }
            _hiKeyFeatureList.RemoveAll(item => string.IsNullOrEmpty(item));
        }

        private TextView GetTextView(string content)
        {
            // Each feature line is a full-width, wrap-height view. The dimension is read in pixels
            // and converted to sp because the TextSize setter takes scaled pixels.
            var textView = new TextView(Activity) { LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) };
            textView.Typeface = FontManager.Instance.Body;
            textView.TextSize = _applicationUtils.PixelsToSp(Activity, Resources.GetDimension(Resource.Dimension.txt_sizeXS));
            textView.SetText(content, TextView.BufferType.Normal);
            return textView;
        }

        private void PopulateHiProductGroupInfo()
        {
            // The feature list is resolved here rather than in Initialize, so it is ready before
            // the loop below adds one view per line.
            GetHiFeatureKeyInfo();

            _txtHeading1.Text = _hiProductGroupInfo[0];

            // Removes spaces and '@' and turns '-' into '_', giving a name such as "Ab_1C" that is
            // looked up as a static field of `Resource.Drawable`. If no field matches, the
            // layout's own images are left unchanged.
            string hiName = _hiName.Replace(" ", "").Replace("@", "");
            hiName = hiName.Replace("-", "_");
            FieldInfo field = typeof(Resource.Drawable).GetField(hiName);
            if (field != null)
            {
                // Resource ids are static fields, so GetValue takes a null instance.
                int resourceId = (int)field.GetValue(null);
                _imgDesc.SetImageResource(resourceId);
                _imgTouchControl.SetImageResource(Resource.Drawable.img_hi_touch_control);
            }

            _txtHeading2.Text = _hiProductGroupInfo[1];

            var hiData = _hiDataManager.GetHiDataByName(_hiName);
            // The touch-control image is hidden by default and shown only for the Other category,
            // whatever image was set above.
            _imgTouchControl.Visibility = ViewStates.Invisible;
            if (hiData.Category == (int)MobileFitting.Core.BusinessLayer.DataStructures.HiData.
                HiCategory.Other)
            {
                _imgTouchControl.Visibility = ViewStates.Visible;
            }

            // For this brand, the last remaining feature line is dropped and the touch-control
            // image is hidden whatever the category.
            if (_configurationManager.GetHiBrand() == EnumHiBrand.Dorvenia)
            {
                _hiKeyFeatureList.Remove(_hiKeyFeatureList[_hiKeyFeatureList.Count - 1]);
                _imgTouchControl.Visibility = ViewStates.Invisible;
            }

            foreach (var item in _hiKeyFeatureList)
            {
                _layoutHeading2Content.AddView(GetTextView(item));
            }

            // The fitting graph drawable uses the same cleaned name; for example "Ab_1C" looks for
            // "Graph_Ab_1C".
            var graphResourceName = "Graph_" + hiName;
            field = typeof(Resource.Drawable).GetField(graphResourceName);
            if (field != null)
            {
                int resourceId = (int)field.GetValue(null);
                _imgFitting.SetImageResource(resourceId);
            }

            _txtHeading4.Text = _hiProductGroupInfo[2];
            _txtDataSheet.Text = _hiProductGroupInfo[3];
        }

        private void OpenPdfInExternalApplication(string hiName)
        {
            AssetManager assetManager = Activity.Assets;
            var pdfFileName = hiName + ".pdf";
            //Get files/internal directory
            Java.IO.File file = new Java.IO.File(Activity.FilesDir, pdfFileName);
            Android.Net.Uri pdfPath = null;
            var pdfIntent = new Intent(Intent.ActionView);
            try
            {
                Stream inputStream = assetManager.Open("HiDataSheet/" + pdfFileName);
                Stream outputStream;

                // Write PDF files to internal directory 
                if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                {
                    outputStream = Activity.OpenFileOutput(file.Name, FileCreationMode.Private);
                    pdfPath = FileProvider.GetUriForFile(Activity, Activity.PackageName + ".provider", file);
                    pdfIntent.SetDataAndType(pdfPath, "application/pdf");
                }
                else
                {
                    outputStream = Activity.OpenFileOutput(file.Name, FileCreationMode.WorldReadable);
                    pdfIntent.SetDataAndType(Android.Net.Uri.Parse("file://" + Activity.FilesDir + "/" + pdfFileName), "application/pdf");
                }
                // Copy content of one file/stream into another file/stream
                inputStream.CopyTo(outputStream);

                // These flags let the receiving app read the content URI granted by the provider.
                pdfIntent.AddFlags(ActivityFlags.GrantPrefixUriPermission);
                pdfIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
            }
            catch (System.Exception exception)
            {
                System.Console.WriteLine(exception);
                throw;
            }

            try
            {
                // The viewer is started only after the copy has finished without an exception.
                StartActivity(pdfIntent);
            }
            catch (ActivityNotFoundException e)
            {
                Toast.MakeText(Activity, e.Message, ToastLength.Long).Show();
            }
        }
    }
}
