/*
 * Shows a fixed medical-information screen. OnCreateView first configures the action bar for the
 * current pane mode and then inflates the layout. It then looks up a heading and nine message
 * views, gives them fonts, and prefixes messages 2 through 9 with a bullet. The screen has no
 * input or events, so all the text comes from the layout apart from the bullet prefixes.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Droid;
using System;

namespace Basic.Droid.UILayer
{
  /// <summary>
  ///   Medical Info Fragment
  /// </summary>
  public class MedicalInfoFragment : BaseFragment
  {
    #region Member Variable(s)

    /// <summary>
    /// Prepended together with a space to messages 2 to 9, so a text "A" becomes "• A".
    /// </summary>
    const string Bullet = "•";
    TextView _txtMedicalInfoHeading;
    TextView _txtMedicalInfoMsg1;
    TextView _txtMedicalInfoMsg2;
    TextView _txtMedicalInfoMsg3;
    TextView _txtMedicalInfoMsg4;
    TextView _txtMedicalInfoMsg5;
    TextView _txtMedicalInfoMsg6;
    TextView _txtMedicalInfoMsg7;
    TextView _txtMedicalInfoMsg8;
    TextView _txtMedicalInfoMsg9;

    /// <summary>
    /// Pane mode as read in HandleActionBar. It is cached here but not read again within this
    /// class.
    /// </summary>
    private bool _singlePane;
    #endregion
    
    #region LifeCycle

    /// <summary>
    ///   To create fragment and map UI
    /// </summary>
    /// <param name="inflater">LayoutInflator</param>
    /// <param name="container">ViewGroup</param>
    /// <param name="savedInstanceState">Bundle</param>
    /// <returns>Fragment UI</returns>
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // The action bar is set up before the view is inflated, and it depends only on the host
      // activity.
      HandleActionBar();
      var view = inflater.Inflate(Resource.Layout.MedicalInfoLayout, container, false);
      Initialize(view);
      return view;
    }

    #endregion

    #region Other Method(s)

    /// <summary>
    /// To manage UI of menu item (Action Bar)
    /// </summary>
    public void HandleActionBar()

    {
      _singlePane = MFApplication.AppInstance.SinglePane;
      // In single-pane mode the action bar is shown with a back icon. The -1 argument is passed in
      // the right-button position. Otherwise the shorter overload is used with true as its second
      // argument.
      if (_singlePane)
      {
        ((BaseFragmentActivity)Activity).ShowActionBar();
        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.MedicalInfoHeadline), Resource.Drawable.back_action, -1, false, null, false);
      }
      else
      {
        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.MedicalInfoHeadline), true, false);
      }
    }

    /// <summary>
    ///   To initiate Medical Info class members
    /// </summary>
    /// <param name="view">Fragment UI</param>
    private void Initialize(View view)
    {

      // The lookups must run first, because styling and bullet insertion both read the fields that
      // the lookups fill.
      FindViewReferences((view));
      SetStyles();
      ApplyBulletPoints();
    }

    /// <summary>
    ///   Finds the referece of controls with the object
    /// </summary>

    /// <param name="view">Fragment UI</param>
    private void FindViewReferences(View view)
    {
      // Each cast assumes the id exists in MedicalInfoLayout as a TextView. A missing id leaves
      // the field null, and the later steps would then fail on it.
      _txtMedicalInfoHeading = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoHeading);
      _txtMedicalInfoMsg1 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg1);
      _txtMedicalInfoMsg2 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg2);
      _txtMedicalInfoMsg3 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg3);
      _txtMedicalInfoMsg4 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg4);
      _txtMedicalInfoMsg5 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg5);
      _txtMedicalInfoMsg6 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg6);
      _txtMedicalInfoMsg7 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg7);
      _txtMedicalInfoMsg8 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg8);
      _txtMedicalInfoMsg9 = (TextView)view.FindViewById(Resource.Id.txtMedicalInfoMsg9);
    }

    /// <summary>
    ///   To manage the bullet points
    /// </summary>

    private void ApplyBulletPoints()
    {
      // Message 1 gets no bullet. Each line prepends to the current text, so this relies on
      // running once per freshly inflated view.
      _txtMedicalInfoMsg2.Text = Bullet + " " + _txtMedicalInfoMsg2.Text;
      _txtMedicalInfoMsg3.Text = Bullet + " " + _txtMedicalInfoMsg3.Text;
      _txtMedicalInfoMsg4.Text = Bullet + " " + _txtMedicalInfoMsg4.Text;
      _txtMedicalInfoMsg5.Text = Bullet + " " + _txtMedicalInfoMsg5.Text;
      _txtMedicalInfoMsg6.Text = Bullet + " " + _txtMedicalInfoMsg6.Text;
      _txtMedicalInfoMsg7.Text = Bullet + " " + _txtMedicalInfoMsg7.Text;
      _txtMedicalInfoMsg8.Text = Bullet + " " + _txtMedicalInfoMsg8.Text;
      _txtMedicalInfoMsg9.Text = Bullet + " " + _txtMedicalInfoMsg9.Text;
    }

    /// <summary>
    ///   Method to set the Font Styles
    /// </summary>
    private void SetStyles()
    {
      // The heading uses the bold body font, and all nine messages use the regular body font.
      _txtMedicalInfoHeading.Typeface = FontManager.Instance.BodyBold;
      _txtMedicalInfoMsg1.Typeface = FontManager.Instance.Body;
      _txtMedicalInfoMsg2.Typeface = FontManager.Instance.Body;
      _txtMedicalInfoMsg3.Typeface = FontManager.Instance.Body;
      _txtMedicalInfoMsg4.Typeface = FontManager.Instance.Body;
      _txtMedicalInfoMsg5.Typeface = FontManager.Instance.Body;
      _txtMedicalInfoMsg6.Typeface = FontManager.Instance.Body;
      _txtMedicalInfoMsg7.Typeface = FontManager.Instance.Body;
      _txtMedicalInfoMsg8.Typeface = FontManager.Instance.Body;
      _txtMedicalInfoMsg9.Typeface = FontManager.Instance.Body;
    }

    #endregion
  }
}
