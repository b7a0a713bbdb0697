/*
 * Shows one page of a step-by-step fitting guide. It takes a step index, an ear side, an
 * instruction kind, a fitting kind and a mold kind from the fragment arguments, then fills a
 * container with instruction text rows and an illustration. OnCreateView resolves helpers from the
 * Autofac container, inflates the layout, finds the views and reduces the ear side to "L" or "R".
 * OnActivityCreated then reads the step index and posts the build to the UI queue, where one of
 * two builders chooses texts and images. Most image ids come from composing a drawable name out of
 * a prefix, a step word and a mold/side suffix, then reading the matching Resource.Drawable field
 * by reflection. When the view is destroyed, bitmaps under the image layout are recycled and its
 * child views removed.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Screens.Fitting.Instructions;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using MobileFitting.Core.BusinessLayer.Configuration;
using EarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;

namespace Basic.Droid.UILayer
{
    [Activity(Label = "FittingInformationFragment")]
    public class FittingInformationFragment : BaseFragment
    {

        /// <summary>
        /// Supplies PixelsToSp, which every instruction TextView uses for its text size; it is
        /// assigned in ResolveContainerObjects, so it is null until OnCreateView has run.
        /// </summary>
        private ApplicationUtils _applicationUtils;
        /// <summary>
        /// Ear suffix for drawable names, "R" or "L"; it is set in Initialize and must be set
        /// before the posted instruction build runs, because every composed image name ends with
        /// it.
        /// </summary>
        private string _earSide;
        private ImageView _imgIllustration;
        /// <summary>
        /// _layoutInstruction receives every text row and paired row built here, while _layoutImage
        /// serves only as the root that UnbindDrawables walks on teardown.
        /// </summary>
        private LinearLayout _layoutImage, _layoutInstruction;
        private ILogger _logger;


        #region Public methods
               
        /// <summary>
        /// Kept parameterless because Android recreates fragments through a public no-argument
        /// constructor, which is why every input arrives through Arguments.
        /// </summary>
        public FittingInformationFragment()
        {
           
        }

        //Resolve IoC Container objects
        private void ResolveContainerObjects()
        {
            // The lifetime scope is disposed right after both resolutions; the resolved references
            // are kept in fields and used later by the builders.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _logger = scope.Resolve<ILogger>();
            }
        }

        #endregion
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Must run before Initialize and before any row is built, since GetInstructionTextView
            // reads _applicationUtils.
            ResolveContainerObjects();
            // Use this to return your custom view for this Fragment
            View view = inflater.Inflate(Resource.Layout.FittingInformationFragment, container, false);
            // Initialize needs the inflated tree to find its child views; attachToRoot is false
            // because the fragment manager attaches the returned view itself.
            Initialize(view);

            return view;
        }

        /// <summary>
        /// Prepares view references and the ear suffix only; instruction content is added later
        /// from OnActivityCreated.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            // A missing EarSide argument defaults to Left, and any value other than Right yields
            // "L"; for example Right becomes "R", giving the earmold suffix "_Mold_R".
            var earSide = Arguments.GetInt("EarSide", (int)EarSide.Left);
            _earSide = earSide == (int)EarSide.Right ? "R" : "L";
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Position is the zero-based step index and defaults to 0, the first step, when the
            // argument is absent.
            var position = Arguments.GetInt("position", 0);
            AddInstructions(position);
        }

        private void FindViewReferences(View view)
        {
            _layoutImage = view.FindViewById<LinearLayout>(Resource.Id.layoutImage);
            _layoutInstruction = view.FindViewById<LinearLayout>(Resource.Id.layoutInstruction);
            _imgIllustration = view.FindViewById<ImageView>(Resource.Id.imgIllustration);
        }

        /// <summary>
        /// Left empty; Initialize still calls it between finding views and reading the ear side.
        /// </summary>
        private void StyleViews()
        { }

        /// <summary>
        /// Reads the instruction and fitting kinds, with FitCoupling and Connect as defaults, then
        /// defers the build by posting it to _imgIllustration, so it runs on the UI thread after
        /// the current lifecycle callback returns.
        /// </summary>
        private void AddInstructions(int position)
        {
            var instructionType = Arguments.GetInt("InstructionType", (int) InstructionType.FitCoupling);
            var fittingType = (FittingType) Arguments.GetInt("FittingType", (int)FittingType.Connect);

            _imgIllustration.Post(() =>
            {
                // AssembleHI returns right after its builder, and any instruction type other than
                // AssembleHI or FitCoupling adds no rows and no image.
                if (instructionType == (int)InstructionType.AssembleHI)
                {
                   AddInstructionsForAssembleHI(position, fittingType);
                    return;
                }
                if (instructionType == (int)InstructionType.FitCoupling)
                {
                    AddInstructionsForFitCoupling(position, fittingType);
                }
            });

        }

        /// <summary>
        /// Builds one FitCoupling step. Connect fittings branch on mold type; other fitting types
        /// show a tip step and an in-ear step. Every branch may add text rows to _layoutInstruction
        /// and set resImgInt, and the illustration is decoded only when resImgInt has been changed
        /// from -1.
        /// </summary>
        private void AddInstructionsForFitCoupling(int position, FittingType fittingType)
        {
            var imgPointerPrex = "Icon_FitCoupling_Instruction_";
            try
            {
                string earSideStringKey;
                string resImgName;
                // The value -1 means no image was chosen; a position with no matching case leaves
                // it unchanged, so the illustration keeps whatever it showed before.
                int resImgInt = -1;
                if (fittingType == FittingType.Connect)
                {
                    // MoldType is read only for Connect fittings; a missing argument casts 0 to
                    // EnumMold.
                    var moldType = (EnumMold)Arguments.GetInt("MoldType", 0);
                    if (moldType == EnumMold.Earmold)
                    {
                        earSideStringKey = "_Mold_" + _earSide;
                    }
                    else if (moldType == EnumMold.OpenTip)
                    {
                        earSideStringKey = "_OpenTip_" + _earSide;
                    }
                    else
                    {
                        // Other mold types use the enum member name, so Twincore on the left ear
                        // gives "_Twincore_L".
                        earSideStringKey = $"_{moldType}_{_earSide}";
                    }

                    // An earmold skips the first two steps by jumping two cases ahead: position 0
                    // runs case 2, 1 runs case 3, 2 runs case 4 and 3 runs case 5. For example,
                    // position 0 on the left ear ends in case 2's thin tube branch with the image
                    // Icon_FitCoupling_Instruction_Insert_Mold_L.
                    switch (position)
                    {
                        case 0:
                            if (moldType == EnumMold.Earmold)
                            {
                                goto case 2;
                            }
                            else if (moldType == EnumMold.OpenTip)
                            {
                                 // The second argument is the highlight length. The first two rows
                                 // colour their first two characters with the primary text colour;
                                 // the last row passes 0, so all of its text uses the secondary
                                 // colour.
                                 _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_install_connector_instruction_step_0_open_tip_part1),2));
                                 _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_install_connector_instruction_step_0_open_tip_part2), 2));
                                 _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_install_connector_instruction_step_0_open_tip_part3), 0));

                                resImgName = imgPointerPrex + "TubeSizingTool_" + _earSide;
                                // GetField returns null when no drawable has this name, and
                                // GetValue then throws a NullReferenceException that the catch at
                                // the end absorbs; text rows already added stay, and no image is
                                // set.
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            else
                            {
                                 _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_install_connector_step_0_thin_tube),2));

                                // A fixed drawable, chosen regardless of ear side.
                                resImgInt = Resource.Drawable.Icon_FitCoupling_Instruction_TubeCutting;
                            }
                            break;
                        case 1:
                            if (moldType == EnumMold.Earmold)
                            {
                                goto case 3;
                            }
                            else if (moldType == EnumMold.OpenTip)
                            {
                                 _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_install_connector_instruction_step_2_open_tip), 2));
                                resImgName = imgPointerPrex + "ConnectorOpenTip";
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            else
                            {
                                 _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_install_connector_step_1_thin_tube), 2));

                                resImgInt = Resource.Drawable.Icon_FitCoupling_Instruction_ConnectorIDThinTube;
                            }
                            break;
                        case 2:
                            // Only an earmold at position 2 jumps on to case 4; an earmold
                            // arriving from case 0 still has position 0, so it falls through to
                            // the else branch instead of jumping again.
                            if (moldType == EnumMold.Earmold && position == 2)
                            {
                                goto case 4;
                            }
                            else if (moldType == EnumMold.OpenTip)
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_install_connector_instruction_step_3_open_tip), 2));
                                resImgName = imgPointerPrex + "Insert" + earSideStringKey;
                                resImgInt = (int) typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            else
                            {
                                // Twincore joins its two strings with a space into a single row;
                                // every other non-OpenTip mold gets the thin tube text.
                                var instructionText = moldType == EnumMold.Twincore 
                                    ? $"{Resources.GetString(Resource.String.text_install_connector_instruction_step_2_twincore_part1)} {Resources.GetString(Resource.String.text_install_connector_instruction_step_2_twincore_part2)}" 
                                    : Resources.GetString(Resource.String.text_install_connector_instruction_step_2_thin_tube);
                                

                                _layoutInstruction.AddView(GetInstructionTextView(instructionText, 2));

                                // Uses the mold/side suffix, so a Twincore right ear looks up
                                // Icon_FitCoupling_Instruction_Insert_Twincore_R.
                                resImgName = imgPointerPrex + "Insert" + earSideStringKey;
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                          
                            break;
                        case 3:
                            // An earmold jumps only when the original position is 3; one coming
                            // from case 1 continues below.
                            if (moldType == EnumMold.Earmold && position == 3)
                            {
                                goto case 5;
                            }
                            // Reached by any mold at position 3, including OpenTip, and by an
                            // earmold at position 1; only Twincore gets its own text, and all
                            // others get the thin tube text.
                            _layoutInstruction.AddView(GetInstructionTextView(moldType == EnumMold.Twincore ? Resources.GetString(Resource.String.text_install_connector_instruction_step_4_twincore) : Resources.GetString(Resource.String.text_install_connector_instruction_step_4_thin_tube),2));
                                                        resImgName = imgPointerPrex + "HIBehindEar_" + _earSide;
                            resImgInt = (int) typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            break;
                        case 4:
                             _layoutInstruction.AddView(GetInstructionTextView(moldType == EnumMold.Twincore ? Resources.GetString(Resource.String.text_install_connector_instruction_step_5_twincore) : Resources.GetString(Resource.String.text_install_connector_instruction_step_5_thin_tube),2));

                            // Reached at position 4 or by an earmold at position 2; for example an
                            // earmold on the right ear gives
                            // Icon_FitCoupling_Instruction_CutoffLength_Mold_R.
                            resImgName = imgPointerPrex + "CutoffLength" + earSideStringKey;
                            resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            break;
                        case 5:
                            // Final Connect step, reached at position 5 or by an earmold at
                            // position 3; it adds two rows and a fixed image that is independent
                            // of side and mold.
                            _layoutInstruction.AddView(GetInstructionTextView(moldType == EnumMold.Twincore ? Resources.GetString(Resource.String.text_install_connector_instruction_step_6_twincore) : Resources.GetString(Resource.String.text_install_connector_instruction_step_6_thin_tube), 2));
                            _layoutInstruction.AddView(GetInstructionTextView(moldType == EnumMold.Twincore ? Resources.GetString(Resource.String.text_install_connector_instruction_step_7_twincore) : Resources.GetString(Resource.String.text_install_connector_instruction_step_7_thin_tube), 2));
                            resImgInt = Resource.Drawable.Icon_FitCoupling_Instruction_PlaceHI;

                            break;

                    }
                }
                else
                {
                    // Any non-Connect fitting that is not CIC is named with the ITC prefix; in
                    // this branch only positions 0 and 1 produce content.
                    earSideStringKey = fittingType == FittingType.CIC ? "_CIC_" : "_ITC_";
                    earSideStringKey = earSideStringKey + _earSide;
                    switch (position)
                    {
                        case 0:
                            _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.put_on_tip_instruction),2));

                            // For example, CIC on the right ear looks up
                            // Icon_FitCoupling_Instruction_PutOnTip_CIC_R.
                            resImgName = imgPointerPrex + "PutOnTip" + earSideStringKey;
                            resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            break;
                        case 1:
                            _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.put_in_ear_instruction),2));

                            resImgName = imgPointerPrex + "PutOnInEar" + earSideStringKey;
                            resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            break;
                    }
                }

                if (resImgInt != -1)
                {
                    // Decodes a new full bitmap from the resource on the UI thread each time a
                    // step is shown.
                    _imgIllustration.SetImageBitmap(BitmapFactory.DecodeResource(Resources, resImgInt));
                }
            }
            catch (NullReferenceException)
            {
                // Pass this exception as it should not happen but trigger app to crash during automated testing. This experimental walkarounce is not approved yet.
            }
        }

        /// <summary>
        /// Builds one AssembleHI step, following the same pattern as the FitCoupling builder but
        /// with its own drawable prefix. Non-OpenTip Connect molds fill positions 0 to 3, OpenTip
        /// fills 0 to 6 and non-Connect fittings fill 0 to 2; higher positions add nothing.
        /// </summary>
        private void AddInstructionsForAssembleHI(int position, FittingType fittingType)
        {
            var imgPointerPrex = "Icon_AssembleHi_Instruction_";
            try
            {
                string earSideStringKey;
                string resImgName;
                int resImgInt = -1;
                if (fittingType == FittingType.Connect)
                {
                    var moldType = (EnumMold)Arguments.GetInt("MoldType", 0);
                    if (moldType == EnumMold.Earmold)
                    {
                        earSideStringKey = "_Mold_" + _earSide;
                    }
                    else if (moldType == EnumMold.OpenTip)
                    {
                        earSideStringKey = "_OpenTip_" + _earSide;
                    }
                    else
                    {
                        // Same suffix rule as the FitCoupling builder, so the composed names
                        // differ only in prefix and step word.
                        earSideStringKey = $"_{moldType}_{_earSide}";
                    }

                    switch (position)
                    {
                        case 0:
                            if (moldType == EnumMold.OpenTip)
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_0),2));
                                // For example, OpenTip on the left ear looks up
                                // Icon_AssembleHi_Instruction_TubeHI_OpenTip_L.
                                resImgName = imgPointerPrex + "TubeHI" + earSideStringKey;
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            else
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_connect_hi_instruction_step_0), 2));
                                resImgName = imgPointerPrex + "Tube" + earSideStringKey;
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            break;
                        case 1:
                            if (moldType == EnumMold.OpenTip)
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_1), 2));
                                resImgName = imgPointerPrex + "Rotate_ThinTube" + earSideStringKey;
                                resImgInt = (int) typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            else
                            {
                                // Paired rows carry their own images, so the single illustration
                                // is hidden; resImgInt stays -1, so nothing is decoded into it.
                                _imgIllustration.Visibility = ViewStates.Gone;
                                // Both paired images are fixed ids rather than names built from
                                // _earSide, so the same two rows appear for either ear.
                                _layoutInstruction.AddView(GetRelativeLayout(Resources.GetString(Resource.String.text_connect_hi_instruction_part_1_step_1), Resource.Drawable.Battery_PlaceHI_L));
                                _layoutInstruction.AddView(GetRelativeLayout(Resources.GetString(Resource.String.text_connect_hi_instruction_part_2_step_1), Resource.Drawable.Battery_PlaceHI_R));
                            }
                          
                            break;
                        case 2:
                            if (moldType == EnumMold.OpenTip)
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_2), 2));
                                resImgName = imgPointerPrex + "StopRotate_ThinTube" + earSideStringKey;
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            else
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_connect_hi_instruction_step_2_part_1), 2));
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_connect_hi_instruction_step_2_part_2), 2));
                                // A fixed drawable; OpenTip reuses it at step 5.
                                resImgInt = Resource.Drawable.Icon_AssembleHi_Instruction_AssembleHi_StopPullingRight;
                            }
                          
                            break;
                        case 3:
                            if (moldType == EnumMold.OpenTip)
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_3), 2));
                                resImgName = imgPointerPrex + "PerfectFit_ThinTube" + earSideStringKey;
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            else
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_connect_hi_instruction_step_3_part_1), 2));
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_connect_hi_instruction_step_3_part_2), 2));
                                // For example, an earmold on the right ear looks up
                                // Icon_AssembleHi_Instruction_PutOn_Mold_R.
                                resImgName = imgPointerPrex + "PutOn" + earSideStringKey;
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                            
                            break;
                        case 4:
                            if (moldType == EnumMold.OpenTip)
                            {
                                // Same layout switch as non-OpenTip step 1: the illustration is
                                // hidden and two weighted text-and-image rows are shown instead.
                                _imgIllustration.Visibility = ViewStates.Gone;
                                _layoutInstruction.AddView(GetRelativeLayout(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_4_part_1), Resource.Drawable.Battery_PlaceHI_L));
                                _layoutInstruction.AddView(GetRelativeLayout(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_4_part_2), Resource.Drawable.Battery_PlaceHI_R));
                            }
                            break;
                        case 5:
                            if (moldType == EnumMold.OpenTip)
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_5_part_1), 2));
                                 _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_5_part_2), 2));

                                resImgInt = Resource.Drawable.Icon_AssembleHi_Instruction_AssembleHi_StopPullingRight;
                            }
                          
                            break;
                        case 6:
                            if (moldType == EnumMold.OpenTip)
                            {
                                _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_6_part_1), 2));
                                 _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.text_open_tip_connect_hi_instruction_step_6_part_2), 2));
                                // Last OpenTip step; for example the left ear gives
                                // Icon_AssembleHi_Instruction_PutOnHI_OpenTip_L.
                                resImgName = imgPointerPrex + "PutOnHI" + earSideStringKey;
                                resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            }
                           
                            break;
                       
                    }
                }
                else
                {
                    // Non-CIC fittings again use the ITC prefix; only positions 0 to 2 produce
                    // content here.
                    earSideStringKey = fittingType == FittingType.CIC ? "_CIC_" : "_ITC_";
                    earSideStringKey = earSideStringKey + _earSide;
                    switch (position)
                    {
                        case 0:
                            // Hidden before the lookup below, so if that lookup throws, the
                            // illustration stays hidden and this step adds no rows.
                            _imgIllustration.Visibility = ViewStates.Gone;
                            resImgName = imgPointerPrex + "BatteryOpen" + earSideStringKey;
                            // Only the first row's image is looked up by name; the second row uses
                            // a fixed drawable.
                            _layoutInstruction.AddView(GetRelativeLayout(Resources.GetString(Resource.String.battery_open_instruction_part_1), (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null)));
                            _layoutInstruction.AddView(GetRelativeLayout(Resources.GetString(Resource.String.battery_open_instruction_part_2), Resource.Drawable.Battery_PlaceHI_R));
                            break;
                        case 1:
                            _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.battery_insert_instruction_part_1),2));
                            _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.battery_insert_instruction_part_2), 2));
                            resImgName = imgPointerPrex + "BatteryInsert" + earSideStringKey;
                            resImgInt = (int)typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            break;
                        case 2:
                            _layoutInstruction.AddView(GetInstructionTextView(Resources.GetString(Resource.String.put_on_instruction),2));
                            // For example, ITC on the left ear looks up
                            // Icon_AssembleHi_Instruction_PutOn_ITC_L.
                            resImgName = imgPointerPrex + "PutOn" + earSideStringKey;
                            resImgInt = (int) typeof(Resource.Drawable).GetField(resImgName).GetValue(null);
                            break;
                    }
                }

                if (resImgInt != -1)
                {
                    _imgIllustration.SetImageBitmap(BitmapFactory.DecodeResource(Resources, resImgInt));
                }
            }
            catch (NullReferenceException)
            {
                // Pass this exception as it should not happen but trigger app to crash during automated testing. This experimental walkarounce is not approved yet.
            }
        }

        /// <summary>
        /// Builds one text row in which the first highLightLength characters get the primary text
        /// colour and the rest the secondary colour. The content must be at least highLightLength
        /// characters long, because both span ranges use that value as their boundary; for a
        /// 12-character text with length 2, the spans cover 0–2 and 2–12.
        /// </summary>
        private TextView GetInstructionTextView(string content, int highLightLength)
        {
            var spanStringBuilder = new SpannableStringBuilder(content);
            // Colours are resolved through Activity, so the fragment must be attached when this
            // runs, which holds inside the posted build.
            var highLightTextColurSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(Activity, Resource.Color.primary_text)));
            var normalColurSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(Activity, Resource.Color.secondary_text)));

            var instructionTextView = new TextView(Activity);
            var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.Gravity = GravityFlags.Top;
            instructionTextView.LayoutParameters = layoutParams;
            // The 10 is in raw pixels, not density-independent units, so the gap varies with
            // screen density.
            instructionTextView.SetPadding(0, 10, 0, 0);
            // GetDimension returns pixels while the TextSize setter expects scaled pixels, so the
            // value is converted back to sp to avoid scaling it twice.
            instructionTextView.TextSize = _applicationUtils.PixelsToSp(Activity, Resources.GetDimension(Resource.Dimension.text_body_label_size));
            // All rows share the body typeface held by the FontManager singleton.
            instructionTextView.Typeface = FontManager.Instance.Body;
            instructionTextView.Gravity = GravityFlags.Top;

            // Exclusive-exclusive spans do not grow to cover text inserted at their edges; with
            // length 0 the first span is empty and the whole text is secondary.
            spanStringBuilder.SetSpan(highLightTextColurSpan, 0, highLightLength, SpanTypes.ExclusiveExclusive);
            spanStringBuilder.SetSpan(normalColurSpan, highLightLength, content.Length, SpanTypes.ExclusiveExclusive);

            instructionTextView.SetText(spanStringBuilder, TextView.BufferType.Editable);
            return instructionTextView;
        }

        /// <summary>
        /// Builds a row with an image above a text. Zero size plus weight 1 in LinearLayout
        /// parameters makes two such rows split the container's space equally along its
        /// orientation.
        /// </summary>
        private RelativeLayout GetRelativeLayout(string content, int imgId)
        {
            var layout = new RelativeLayout(Activity);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1);

            // Uses the same two-character highlight as most plain rows.
            var textView = GetInstructionTextView(content, 2);
            // A generated id is needed so the image's Above rule can refer to this text view.
            textView.Id = View.GenerateViewId();
            var textViewLayout = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // The text is pinned to the bottom, and the image fills the space from the top down to
            // the text.
            textViewLayout.AddRule(LayoutRules.AlignParentBottom);
            textView.LayoutParameters = textViewLayout;
            layout.AddView(textView);

            var image = new ImageView(Activity);
            image.SetPadding(0, 10, 0, 0);
            // Adjusting bounds together with FitCenter keeps the bitmap's aspect ratio inside the
            // space left above the text.
            image.SetAdjustViewBounds(true);
            var imageLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            imageLayoutParams.AddRule(LayoutRules.AlignParentTop);
            imageLayoutParams.AddRule(LayoutRules.Above, textView.Id);
            image.LayoutParameters = imageLayoutParams;
            image.SetScaleType(ImageView.ScaleType.FitCenter);
            layout.AddView(image);
          
            // A new full bitmap is decoded for each row.
            image.SetImageBitmap(BitmapFactory.DecodeResource(Resources, imgId));
            return layout;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
             // Only the tree rooted at _layoutImage is walked here; rows in _layoutInstruction are
             // not passed to UnbindDrawables.
             UnbindDrawables(_layoutImage);
        }

        /// <summary>
        /// Walks a view tree depth first. For each view it clears the background callback, and for
        /// each ImageView it recycles and disposes the bitmap drawable. Groups are emptied after
        /// their children are visited. Each ImageView drawable is cast to BitmapDrawable, which
        /// matches images set through SetImageBitmap.
        /// </summary>
        public void UnbindDrawables(View view)
        {
            if (view.Background != null)
            {
                view.Background.SetCallback(null);
            }

            if (view is ImageView)
            {
                ImageView imageView = (ImageView)view;
                if (imageView.Drawable != null)
                {
                    ((BitmapDrawable)imageView.Drawable).Bitmap.Recycle();
                    ((BitmapDrawable)imageView.Drawable).SetCallback(null);
                    ((BitmapDrawable)imageView.Drawable).Dispose();
                }
                // The drawable is detached after recycling, so the view no longer references a
                // recycled bitmap.
                imageView.SetImageDrawable(null);
                imageView.Dispose();
            }

            if (view is ViewGroup)
            {
                // Children are visited before RemoveAllViews below, so the child count stays fixed
                // during the loop.
                for (int i = 0; i < ((ViewGroup)view).ChildCount; i++)
                {
                    UnbindDrawables(((ViewGroup)view).GetChildAt(i));
                }
                ((ViewGroup)view).RemoveAllViews();
            }
        }

    }
}
