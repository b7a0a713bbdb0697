/*
 * Lists fifteen FAQ entries built from string resources and reports a tapped entry's question and
 * answer to the hosting Activity. That Activity must implement IFaQsCommunication; OnAttach casts
 * it before any click can arrive. OnCreateView resolves SupportedDevices and ApplicationUtils
 * before LoadFaQs, since the fourteenth answer is composed from the supported device and headphone
 * lists. Entries with an empty question are dropped, and the click handler indexes that filtered
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.App;
using Android.Provider;
using Android.Graphics.Drawables;
using Android.Net;
using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using Foundation.Core.BusinessLayer.Configuration;
using Basic.Droid.ApplicationLayer.Utilities;
using Java.IO;
using Android.Media;

namespace Basic.Droid.UILayer
{
	public class FaQsFragment : BaseFragment
	{
		private List<FaQsRowData> _manyFaQs;

		/// <summary>
		/// Hosting Activity, set in OnAttach; it receives each tapped question and answer.
		/// </summary>
		IFaQsCommunication _faqsDataPass;

		SupportedDevices _supportedDevices;
		private ApplicationUtils _applicationUtils;

		private void ResolveContainerObjects()
		{
			//Use the default scope to resolve objects
			using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
			{
				_supportedDevices = scope.Resolve<SupportedDevices>();
				_applicationUtils = scope.Resolve<ApplicationUtils>();
			}
		}

		public void OnFaQsClick(string question, string answer)
		{
			_faqsDataPass.OnFaQsClick(question, answer);
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// The cast throws InvalidCastException if the Activity does not implement
			// IFaQsCommunication.
			_faqsDataPass = (IFaQsCommunication)Activity;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			ResolveContainerObjects();

            HandleActionBar();
			View view = inflater.Inflate(Resource.Layout.generic_faqs_layout, container, false);

			LoadFaQs(view);

			return view;
		}

		public void HandleActionBar()
		{
			// The faqs is also see from the start menu
			// in this case we need a back button
			bool singlePane = MFApplication.AppInstance.SinglePane;
			// Single pane shows the action bar with a back icon; otherwise a different
			// InitializeActionBar overload sets the FAQ title.
			if (singlePane)
			{
				((BaseFragmentActivity)Activity).ShowActionBar();
				((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.mf_IDS_FAQ),
				Resource.Drawable.abv_icon_generic_back, -1, false, null);
			}
			else
			{
				((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.mf_IDS_FAQ), true, false);
			}
		}

		/// <summary>
		/// Each question and answer is fetched from string resources when the list is built; only
		/// the compatibility answer is post-processed.
		/// </summary>
		void LoadFaQs(View view)
		{
			//Added Question and answer texts

			this._manyFaQs = new List<FaQsRowData>
			{
				new FaQsRowData
				{
                    QuestionNumber = 1 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_DEVICE_ASSIGNMENT),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_DEVICE_ASSIGNMENT)
				},
				new FaQsRowData
				{
                    QuestionNumber = 2 ,
                    Question = GetString(Resource.String.mf_IDS_FAQ_DATA_LOSS_COLLECTING),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_DATA_LOSS_COLLECTING)
				},
				new FaQsRowData
				{
                    QuestionNumber = 3 ,
					Question =  GetString(Resource.String.mf_IDS_FAQ_DATA_NOT_SHOW_THE_FULL_25_25_KHZ),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_DATA_NOT_SHOW_THE_FULL_25_25_KHZ)
				},
				new FaQsRowData
				{
                    QuestionNumber = 4 ,
					Question =  GetString(Resource.String.mf_IDS_FAQ_HEADPHONE_NOT_FIND_IN_THE_LIST),
					Answer =  GetString(Resource.String.mf_IDS_FAQ_ANSWER_HEADPHONE_NOT_FIND_IN_THE_LIST)
				},
				new FaQsRowData
				{
                    QuestionNumber = 5 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_CREATE_TABLET_AUDIOMETER),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_CREATE_TABLET_AUDIOMETER)
				},
				new FaQsRowData
				{
                    QuestionNumber = 6 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_MULTIPLE_ACCEPTED_RESPONSE_DEVICES),
					Answer =GetString(Resource.String.mf_IDS_FAQ_ANSWER_MULTIPLE_ACCEPTED_RESPONSE_DEVICES)
				},
				new FaQsRowData
				{
                    QuestionNumber = 7 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_HEADPHONE_NOT_RESPONDING),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_HEADPHONE_NOT_RESPONDING)
				},
				new FaQsRowData
				{
                    QuestionNumber = 8 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_CRACKLING_DEMOS),
					Answer =GetString(Resource.String.mf_IDS_FAQ_ANSWER_CRACKLING_DEMOS)
				},
				new FaQsRowData
				{
                    QuestionNumber = 9 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_CHECK_RESPONSE_WIRE_INTERACTION),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_CHECK_RESPONSE_WIRE_INTERACTION)
				},
				new FaQsRowData
				{
                    QuestionNumber = 10 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_INEXPLICABLE_ATTENUATION_AT_LOW_FREQUENCIES),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_INEXPLICABLE_ATTENUATION_AT_LOW_FREQUENCIES)
				},
				new FaQsRowData
				{
                    QuestionNumber = 11 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_UNSUCCESSFULLY_ESCAPE_THE_DISTIMULATOR),
					Answer =GetString(Resource.String.mf_IDS_FAQ_ANSWER_UNSUCCESSFULLY_ESCAPE_THE_DISTIMULATOR)
				},
				new FaQsRowData
				{
                    QuestionNumber = 12 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_NOT_RECEIVE_ANY_DPOAE_MEASURES),
					Answer =GetString(Resource.String.mf_IDS_FAQ_ANSWER_NOT_RECEIVE_ANY_DPOAE_MEASURES)
				},
				new FaQsRowData
				{
                    QuestionNumber = 13 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_NOT_SHOWN_SOME_FREQUENCIES),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_NOT_SHOWN_SOME_FREQUENCIES)
				},
				new FaQsRowData
				{
                    QuestionNumber = 14 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_WHICH_DEVICES_ARE_COMPATIBLE),
					Answer = SupportedDevicesAnswer( GetString(Resource.String.mf_IDS_FAQ_ANSWER_WHICH_DEVICES_ARE_COMPATIBLE))
				},
				new FaQsRowData
				{
                    QuestionNumber = 15 ,
					Question = GetString(Resource.String.mf_IDS_FAQ_MEASURE_OPTIONS),
					Answer = GetString(Resource.String.mf_IDS_FAQ_ANSWER_MEASURE_OPTIONS)
				}
			};

			// A row is kept only if its Question is neither null nor empty, so a resource that
			// resolves to an empty string hides its entry.
			List<FaQsRowData> validList = new List<FaQsRowData>();

			foreach (FaQsRowData r in this._manyFaQs)
			{
				if (r.Question != null && !string.Empty.Equals(r.Question))
				{
					validList.Add(r);
				}
			}

			ListView lv = view.FindViewById<ListView>(Resource.Id.generic_faqs_layout_listView1);
			lv.Adapter = new FAQsListAdapter(this.Activity, validList);
			// e.Position indexes validList, the same list the adapter was given, so a tap maps to
			// the right entry even after rows were dropped.
			lv.ItemClick += (sender, e) =>
			{
				FaQsRowData a = validList[e.Position];
				OnFaQsClick(a.Question, a.Answer);
			};
		}

		/// <summary>
		/// Builds the compatibility answer from a two-part template. The text before the first
		/// newline comes first, then a bullet list of supported Android devices for this phone or
		/// tablet form. The text after the newline follows, then a bullet list of headphones. Null
		/// or whitespace-only input returns an empty string.
		/// </summary>
		private string SupportedDevicesAnswer(string answer)
		{
			if (string.IsNullOrEmpty(answer?.Trim()))
				return string.Empty;

			// The template must contain at least one Environment.NewLine, since str[1] is read
			// unconditionally; text after a second newline is not used.
			string[] str = answer.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);

			var devices = _supportedDevices.DevicesList(EnumPlatform.Android, _applicationUtils.IsPhone(), EnumBrand.MobileFitting);

			var supportedEarphones = new StringBuilder();

			foreach (var device in devices)
			{
				// Entries equal to SupportedDevices.Other, ignoring case, are left out of the
				// list.
				if (!device.Equals(SupportedDevices.Other, StringComparison.CurrentCultureIgnoreCase))
				{
					supportedEarphones.Append("\u2022 " + device + System.Environment.NewLine);
				}
			}

			List<string> headphoneList = _supportedDevices.HeadphoneList(string.Empty);
			var headphones = new StringBuilder();
			foreach (var headphone in headphoneList)
			{
				// A headphone's display text comes from a string resource named after it, so
				// "Model X" looks up Headphone_Model_X. GetIdentifier returns 0 when no such
				// resource exists, and then the raw name is shown.
				var matchingTextName = "Headphone_" + headphone.Replace(" ", "_");
				int id = Resources.GetIdentifier(matchingTextName, "string", this.Activity.PackageName);

				string matchingText = id != 0 ? Resources.GetString(id) : headphone;

				if (!matchingText.Equals(SupportedDevices.Other, StringComparison.CurrentCultureIgnoreCase))
				{
					headphones.Append("\u2022 " + matchingText + System.Environment.NewLine);
				}
			}

			// Result layout: first line, newline, device bullets each ending in a newline, a
			// separator newline, second line, newline, then the headphone bullets.
			return str[0] + System.Environment.NewLine + supportedEarphones + System.Environment.NewLine + str[1] + System.Environment.NewLine + headphones;
		}

		/// <summary>
		/// Clears the source rows; the click handler holds validList, a separate list, so it is
		/// unaffected.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			_manyFaQs.Clear();
		}

	}
}
