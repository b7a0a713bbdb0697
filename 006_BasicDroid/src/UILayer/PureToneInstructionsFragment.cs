/*
 * Builds one page of the pure tone test instructions, chosen by the "position" argument, and picks
 * the ear-specific illustration from the "EarSide" argument. Page 0 shows a highlighted heading
 * over a two-row list of the configured device and headphone. Tapping a row opens the supported
 * devices screen, and the host can rebuild the list through RefreshSupportedList. Other pages
 * stack instruction text views above an illustration bitmap decoded from resources. The skip
 * button goes straight to the test through the host activity, and on view destruction the view
 * tree is walked to release drawables and the decoded bitmap.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Basic.Droid.UILayer
{
    public class PureToneInstructionsFragment : BaseFragment
    {
        private PureToneInstructionsListAdapter _adapter;
        private ApplicationUtils _applicationUtils;
        private IConfigurationManager _configurationManager;
        private IFittingCommunication _dataPass;
        private Foundation.Core.BusinessLayer.Configuration.EnumEarSide _earSide;
        private ImageView _imgIllustration;
        private ImageView _imgPureToneInstSkip;
        private LinearLayout _layoutInstruction;
        private LinearLayout _layoutPureToneInst;
        private bool _singlePane;
        private ListView _supportedList;

        private void ResolveContainerObjects()
        {
            using (var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer
                .BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_pure_tone_inst, container, false);
            // Read before Initialize because GetRelativeLayout styles the list differently in
            // two-pane mode.
            _singlePane = MFApplication.AppInstance.SinglePane;
            // Must come before Initialize, since StyleViews and the text builders use the
            // application utilities.
            ResolveContainerObjects();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // The host activity must implement IFittingCommunication, or this cast throws when the
            // fragment attaches.
            _dataPass = (IFittingCommunication)Activity;


        }

        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            
            var position = Arguments.GetInt("position", 0);
            var intEarSide = Arguments.GetInt("EarSide", (int)Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Left);
            // Any stored value other than Right, including a missing one, is treated as the left
            // ear.
            _earSide = intEarSide == (int)Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Right ? Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Right : Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Left;
            AddInstructions(position);
            RegisterEventsToView();
        }

        private void RegisterEventsToView()
        {
            _imgPureToneInstSkip.Click += (sender, e) =>
            {
                NavigateToPureToneTest();
            };
        }

        private void NavigateToPureToneTest()
        {
            Bundle pureToneTestBundle = new Bundle();
            // Keys and defaults here match the bundle the pager fragment sends from its last page.
            pureToneTestBundle.PutInt("EarSide", (int)_earSide); // 0-- Left, 1-- Right
            pureToneTestBundle.PutString("HiName", Arguments.GetString("HiName") ?? "");
            pureToneTestBundle.PutInt("MoldType", Arguments.GetInt("MoldType", (int)MoldType.Acuzon));
            pureToneTestBundle.PutBoolean("ShowInst", Arguments.GetBoolean("ShowInst", false));
            _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, true, pureToneTestBundle);
        }

        private void FindViewReferences(View view)
        {
            _layoutPureToneInst = view.FindViewById<LinearLayout>(Resource.Id.layoutPureToneInst);
            _layoutInstruction = view.FindViewById<LinearLayout>(Resource.Id.layoutInstruction);
            _imgIllustration = view.FindViewById<ImageView>(Resource.Id.imgIllustration);
            _imgPureToneInstSkip = view.FindViewById<ImageView>(Resource.Id.imgPureToneInstSkip);
        }

        private void StyleViews()
        {
            _imgPureToneInstSkip.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_page_skip_button_enabled_normal, Resource.Drawable.ic_page_skip_button_enabled_pressed));
        }

        private void AddInstructions(int position)
        {
            // -1 means no illustration; page 0 keeps it and hides the image view.
            int resource = -1;
            // Skip starts hidden on every page; only page 0 may show it, through
            // HideUndideSkipInst.
            _imgPureToneInstSkip.Visibility = ViewStates.Gone;
            switch (position)
            {
                case 0:
                    _imgIllustration.Visibility = ViewStates.Gone;
                    var content = Resources.GetString(Resource.String.Text_PureToneTest_Instruction_Set);
                    // The heading comes first in the text, so highlighting content.Length
                    // characters colours exactly the heading.
                    var instruction = $"{content}\n\n{Resources.GetString(Resource.String.Text_PureToneTest_Instruction1)}\n\n{Resources.GetString(Resource.String.Text_PureToneTest_Instruction0)}\n";
                    _layoutInstruction.AddView(GetRelativeLayout(instruction, content.Length, true));
                    HideUndideSkipInst();
                    break;

                case 1:
                    // A highlight length of 2 colours the first two characters of each
                    // instruction.
                    _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.Text_PureToneTest_Instruction2), 2));
                    _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.Text_PureToneTest_Instruction3), 2));
                    resource = Resource.Drawable.ptt_instr_01;
                    break;

                case 2:
                    _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.Text_PureToneTest_Instruction4), 2));
                    resource = Resource.Drawable.ptt_instr_02;
                    break;

                case 3:
                    _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.Text_PureToneTest_Instruction5), 2));
                    // Highlight length 0 gives the whole text the secondary colour.
                    _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.Text_PureToneTest_Instruction6), 0));
                    // Pages 3 and 4 choose a left or right ear illustration; any other ear value
                    // uses the left one.
                    resource = _earSide == Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Right ?
                        Resource.Drawable.ptt_instr_04_right : Resource.Drawable.ptt_instr_04_left;
                    break;

                case 4:
                    _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.Text_PureToneTest_Instruction7), 2));
                    resource = _earSide == Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Right ? Resource.Drawable.ptt_instr_05_right
                               : Resource.Drawable.ptt_instr_05_left;
                    break;

                case 5:
                    _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.Text_PureToneTest_Instruction8), 2));
                    _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.Text_PureToneTest_Instruction9), 2));
                    resource = Resource.Drawable.ptt_instr_07;
                    break;
            }
            if (resource != -1)
            {
                // Decodes a new bitmap that this fragment owns and recycles in UnbindDrawables.
                _imgIllustration.SetImageBitmap(BitmapFactory.DecodeResource(Resources, resource));
            }
        }

        public void HideUndideSkipInst()
        { 
            var headphoneName = _configurationManager.GetHeadphoneName();
            if (!string.IsNullOrEmpty(headphoneName))
                _imgPureToneInstSkip.Visibility = ViewStates.Visible;
            else
                _imgPureToneInstSkip.Visibility = ViewStates.Invisible;
        }

        public void SetImgPureToneInstSkip(bool enable)
        {
            if (enable)
            {
                _imgPureToneInstSkip.Clickable = true;
                _imgPureToneInstSkip.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_page_skip_button_enabled_normal, Resource.Drawable.ic_page_skip_button_enabled_pressed));
            }
            else
            {
                // Disabled state keeps the button visible with the pressed image but ignores taps.
                _imgPureToneInstSkip.Clickable = false;
                _imgPureToneInstSkip.SetImageResource(Resource.Drawable.ic_page_skip_button_enabled_pressed);
            }
        }

        private TextView GetInstructionTextView(string content, int highLightLength, bool isFirstInstruction = false)
        {
            var spannableString = new SpannableStringBuilder(content);
            // highLightLength must not exceed content.Length, or SetSpan throws; with content of
            // length 40 and highlight 2, spans cover [0,2) and [2,40).
            var highlightSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(Activity, Resource.Color.clr_000000)));
            var textSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(Activity, Resource.Color.aboutSubText)));
            var textView = new TextView(Activity);
            var normalPadding = (int)Resources.GetDimension(Resource.Dimension.normalPaddingStandard);
            var mParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            mParams.SetMargins(normalPadding, 0, normalPadding, 0);
            textView.LayoutParameters = mParams;
            textView.SetPadding(0, 10, 0, 0); //here it is used only top padding to make uniform spacing between text view and list
            textView.TextSize = _applicationUtils.PixelsToSp(Activity, (int)Resources.GetDimension(Resource.Dimension.microText));
            textView.Typeface = FontManager.Instance.Body;
            spannableString.SetSpan(highlightSpan, 0, highLightLength, SpanTypes.ExclusiveExclusive);
            spannableString.SetSpan(textSpan, highLightLength, content.Length, SpanTypes.ExclusiveExclusive);
            textView.SetText(spannableString, TextView.BufferType.Editable);
            return textView;
        }

        private RelativeLayout GetRelativeLayout(string content, int highLightLength, bool isFirstInstruction = false)
        {
            var relativeLayout = new RelativeLayout(Activity);
            // Height 0 with weight 1 lets this block fill the space left in the parent
            // LinearLayout.
            relativeLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 1f);
            var textView = GetInstructionTextView(content, highLightLength, isFirstInstruction);
            var relativeParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
            var normalPadding = (int)Resources.GetDimension(Resource.Dimension.normalPaddingStandard);
            relativeParams.SetMargins(normalPadding, 0, normalPadding, 0);
            textView.LayoutParameters = relativeParams;
            // A fixed id is needed so the list can be placed Below the text view.
            textView.Id = 1;
            relativeLayout.AddView(textView);

            var listView = new ListView(Activity);
            var SupportedDevicesParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
            SupportedDevicesParams.SetMargins(0, 10, 0, 0);
            SupportedDevicesParams.AddRule(LayoutRules.Below, textView.Id);
            if (!_singlePane)
            {
                listView.SetBackgroundResource(Resource.Drawable.frame_spinner_bottom_holo_light);
                // In two-pane mode this replaces the 10 px top margin with side margins, alongside
                // the framed background.
                SupportedDevicesParams.SetMargins(normalPadding, 0, normalPadding, 0);
            }
            listView.LayoutParameters = SupportedDevicesParams;
            _adapter = new PureToneInstructionsListAdapter(Activity, PrepareData());
            listView.Adapter = _adapter;
            listView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
            {
                // Row positions follow PrepareData: 0 is the device, 1 is the headphones.
                NavigateToSupportedDevicesScreen(e.Position);
            };
            // Kept so RefreshSupportedList can swap in a new adapter later.
            _supportedList = listView;
            relativeLayout.AddView(listView);
            return relativeLayout;
        }

        private List<string[]> PrepareData()
        {

            var deviceName =_configurationManager.GetDeviceName();
            if(deviceName != string.Empty)
            {
                // Underscores in the stored device name are shown as spaces.
                deviceName = deviceName.Replace("_", " ");
            }
            var headphoneName = _configurationManager.GetHeadphoneName();
            // An empty or missing headphone name shows the localized no-headphone text.
            if (string.IsNullOrEmpty(headphoneName))
                headphoneName = Activity.Resources.GetString(Resource.String.Text_PureToneTest_Instruction_NoHeadphone);
            // The literal "Other" is replaced by its localized form for both rows.
            if (deviceName == "Other")
                deviceName = Activity.Resources.GetString(Resource.String.Other);
            if (headphoneName == "Other")
                headphoneName = Activity.Resources.GetString(Resource.String.Other);
            string[] Device = { Activity.Resources.GetString(Resource.String.Label_Device), deviceName };
            string[] Headphone = { Activity.Resources.GetString(Resource.String.Label_Headphones), headphoneName };
            // Rows are [label, value] pairs; their order must match the positions
            // NavigateToSupportedDevicesScreen expects.
            var list = new List<string[]>();
            list.Add(Device);
            list.Add(Headphone);
            return list;
        }

        public void RefreshSupportedList()
        {
             // Rebuilds from the current configuration; only valid on page 0, where _supportedList
             // was created.
             _adapter = new PureToneInstructionsListAdapter(Activity, PrepareData());
             _supportedList.Adapter = _adapter;
        }

        private void NavigateToSupportedDevicesScreen(int position)
        {
            var bundle = new Bundle();
            // Defaults to the device list; only row 1 switches to headphones.
            bundle.PutString("ShowList", "Devices");
            if (position == 1)
            {
                bundle.PutString("ShowList", "Headphones");
            }
            _dataPass.OnFittingClick(EnumFittingOverviewClick.SupportedDevices, true, bundle);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Starts from the root layout so every child is visited.
            UnbindDrawables(_layoutPureToneInst);
        }

        public void UnbindDrawables(View view)
        {
            if (view.Background != null)
            {
                view.Background.SetCallback(null);
            }
            // ImageButtons keep their drawables; other image views are cleared and disposed.
            if (view is ImageView && !(view is ImageButton))
            {
                ImageView imageView = (ImageView)view;
                if (imageView.Drawable is BitmapDrawable)
                {
                    // Only the illustration's bitmap was decoded by this fragment, so only it is
                    // recycled.
                    if (imageView.Equals(_imgIllustration))
                        ((BitmapDrawable)imageView.Drawable).Bitmap.Recycle();
                    ((BitmapDrawable)imageView.Drawable).SetCallback(null);
                    ((BitmapDrawable)imageView.Drawable).Dispose();
                }
                imageView.SetImageDrawable(null);
                imageView.Dispose();
            }
            if (view is ViewGroup)
            {
                for (int i = 0; i < ((ViewGroup)view).ChildCount; i++)
                    UnbindDrawables(((ViewGroup)view).GetChildAt(i));
                // AdapterView does not support RemoveAllViews, so its children are visited but not
                // removed.
                if (!(view is AdapterView))
                    ((ViewGroup)view).RemoveAllViews();
            }
        }
    }
}
