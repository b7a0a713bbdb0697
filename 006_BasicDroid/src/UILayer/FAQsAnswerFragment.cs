/*
 * Shows one FAQ entry, with a back icon in the action bar. The question and answer come from the
 * fragment's Arguments under the keys "FAQquestion" and "FAQanswer". The question is set in the
 * bold body font and the answer in the regular body font.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
    public class FAQsAnswerFragment : BaseFragment
    {
        TextView _questionText;
        TextView _answerText;

        bool _singlePane;

        /// <summary>
        /// The pane mode is read before HandleActionBar, which depends on it. Arguments must be set
        /// before this runs, since SetDataToView reads from it.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle bundle)
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            
            HandleActionBar();

            View view = inflater.Inflate(Resource.Layout.generic_faqs_answers_layout, container, false);
            Initialize(view);
            return view;
        }

        public void HandleActionBar()
        {
            // In single-pane mode the action bar is shown explicitly before being set up; both
            // branches use an empty title and the back icon.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(string.Empty,
                Resource.Drawable.abv_icon_generic_back, -1, false, null);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(string.Empty, Resource.Drawable.abv_icon_generic_back, -1, true, null);
            }
        }

        void Initialize(View view)
        {
            FindViewReferences(view);
            SetDataToView();
            SetStyles();
        }

        void FindViewReferences(View view)
        {
            _questionText = view.FindViewById<TextView>(Resource.Id.faqs_answers_layout_question);
            _answerText = view.FindViewById<TextView>(Resource.Id.faqs_answers_layout_answer);
        }

        void SetDataToView()
        {
            _questionText.Text = Arguments.GetString("FAQquestion");
            _answerText.Text = Arguments.GetString("FAQanswer");
        }

        void SetStyles()
        {
            _questionText.Typeface = FontManager.Instance.BodyBold;
            _answerText.Typeface = FontManager.Instance.Body;
        }
    }
}
