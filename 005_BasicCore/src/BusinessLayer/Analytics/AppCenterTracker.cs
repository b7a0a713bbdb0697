/*
 * Builds analytics events as string-keyed parameter dictionaries and passes each to an
 * IAppCenterTracker, through TrackEvents for events and TrackCrashLogs for handled exceptions. The
 * static constructor first resolves every collaborator from the Autofac container into static
 * fields and then caches the configured tracking state in TrackState, so every public method
 * depends on that having run. Most methods return without sending when TrackState is false; Track
 * and TrackHandledException do not check it, and TrackSettingsChange is the only place that
 * changes it. Customer, audiogram, recommendation and sound comfort data are read through the
 * customer data manager and flattened into pipe-separated strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using MobileFitting.Core.BusinessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.BusinessLayer.Utilities;


namespace Basic.Core.BusinessLayer.Analytics
{
    public static class AppCenterTracker
    {
        /// <summary>
        /// Collaborators filled once by ResolveContainerObjects from the static constructor, before
        /// any tracking method can run.
        /// </summary>
        static IConfigurationManager _configurationManager;
        static IHiBrandNameConverter _hiBrandNameConverter;
        static ICustomerDataManager _customerDataManager;
        static IRecommendationEngine _recommendationEngine;
		static IFoundationConfigurationManager _foundationConfigurationManager;
        static ILocalizationManager _localizationManager;
		
        /// <summary>
        /// Receiver of every event and crash log built in this class.
        /// </summary>
        private static IAppCenterTracker _appCenterTracker;
        static void ResolveContainerObjects()
        {
            // The scope is disposed when the using block ends, but the resolved instances stay in
            // the static fields and are used by every later call.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _recommendationEngine = scope.Resolve <IRecommendationEngine>();
				_foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
                _localizationManager = scope.Resolve<ILocalizationManager>(); 
				_appCenterTracker = scope.Resolve<IAppCenterTracker>();    

            }
        }
        /// <summary>
        /// Sends the lifecycle event with user id, language code, tracking status and brand. It
        /// ignores TrackState and reads the tracking status fresh from configuration rather than
        /// from the cached value.
        /// </summary>
        public static void Track()
        {
            var parameters = new Dictionary<string, string>
           {
               {"ste.app.userid","D=mid"},
               {"ste.app.language", _localizationManager.GetLanguageCode(_foundationConfigurationManager.Language)},
               {"ste.app.trackingstatus", _configurationManager.GetOmnitureState()?"active":"inactive"},
               {"ste.app.brand",_configurationManager.GetHiBrand()== EnumHiBrand.Siemens?"Brivivia":_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand())},
			   
           };
            _appCenterTracker.TrackEvents("LifeCycleData", parameters);
        }

        public static void TrackAccessCode(string accessCode)
        {
            if (TrackState == false)
                return;

			var parameters = new Dictionary<string, string>
           {
				{"ste.app.accesscode",accessCode},
           };
			_appCenterTracker.TrackEvents("accesscode", parameters);
        }
        
		/// <summary>
		/// Encodes the selection as "1" or "0", the same flag encoding the other tracking methods
		/// use.
		/// </summary>
		public static void TrackCustomMolds(bool moldsSelection)
		{
			if (TrackState == false)
				return;

			var parameters = new Dictionary<string, string>
		   {
				{"ste.app.custommolds",moldsSelection?"1":"0"},
		   };
            _appCenterTracker.TrackEvents("custommolds", parameters);
		}
		
        /// <summary>
        /// Compares the cached state with the new one and returns only when tracking was off and
        /// stays off. Switching on, switching off and any change made while tracking is on are all
        /// reported.
        /// </summary>
        public static void TrackSettingsChange(bool isMoldEnabled, bool isTrackingEnabled)
        {
            if (TrackState == isTrackingEnabled && TrackState == false)
                return;

            var parameters = new Dictionary<string, string>
           {
               { "ste.app.trackingstatus",isTrackingEnabled?"active":"inactive"},
               
               { "ste.app.custommolds",isMoldEnabled?"1":"0"},
           };
            _appCenterTracker.TrackEvents("settingschange", parameters);
			// The state is updated after sending, so the event that announces tracking being
			// switched off still goes out. From then on the guarded methods stay silent until this
			// method is called with true.
			TrackState = isTrackingEnabled;
        }
        
		public static void TrackLanguageChange(string oldLanguageIso, string newLanguageIso)
        {
            if (TrackState == false)
                return;
            // Example: "en" and "de" give "en_de"; a null argument concatenates as empty, so null
            // and "de" give "_de".
            var lang = oldLanguageIso + "_" + newLanguageIso;
            var parameters = new Dictionary<string, string>
           {
               { "ste.app.languagechanged",lang}
           };
            _appCenterTracker.TrackEvents("languagechange", parameters);
        }
        
		public static void TrackNewClient(Customer customer, string customerId)
        {
            if (TrackState == false)
                return;

            var parameters = new Dictionary<string, string>
           {
               { "ste.app.audiogramexists",customer.IsAudiogramExists?"1":"0"},
               { "ste.app.clientid",customerId},
               { "ste.app.clientbirthyear",customer.DateOfBirth!=CoreUtils.Jan1st0001?customer.DateOfBirth.Year.ToString(CultureInfo.InvariantCulture):string.Empty},
               { "ste.app.clientstatus","active"}
           };
            _appCenterTracker.TrackEvents("clientadded", parameters);
        }
        
		/// <summary>
		/// Sends the same client fields as TrackNewClient, without the birth year and with the
		/// status fixed to deleted.
		/// </summary>
		public static void TrackClientDeletion(Customer customer, string customerId)
         {
             if (TrackState == false)
                 return;
             var parameters = new Dictionary<string, string>
            {
                { "ste.app.audiogramexists",customer.IsAudiogramExists?"1":"0"},
				{ "ste.app.clientid",customerId},
				{ "ste.app.clientstatus","deleted"}
            };
             _appCenterTracker.TrackEvents("clientdeleted", parameters);
         }

		public static void TrackAudiogram(string customerId, string encryptedCustomerID)
        {
            if (TrackState == false)
                return;

            // Stays null when neither ear has an audiogram, so the method then returns at the null
            // check without sending.
            string strAudiogram = null;
            Audiogram audiogramRight = _customerDataManager.GetAudiogram(customerId, EnumEarSide.Right);
            Audiogram audiogramLeft = _customerDataManager.GetAudiogram(customerId, EnumEarSide.Left);

            // With both ears, the left levels come first as l0 to l5 for 250 Hz to 8 kHz, then
            // "~R:" and the right levels as r0 to r5, e.g.
            // "l0:10|l1:15|l2:20|l3:30|l4:40|l5:50~R:r0:5|...".
            if (audiogramRight != null && audiogramLeft != null)
                strAudiogram = "l0:" + audiogramLeft.Frequency250Hz + "|" + "l1:" + audiogramLeft.Frequency500Hz + "|" +
                               "l2:" + audiogramLeft.Frequency1KHz + "|" + "l3:" + audiogramLeft.Frequency2KHz + "|" +
                               "l4:" + audiogramLeft.Frequency4KHz + "|" + "l5:" + audiogramLeft.Frequency8KHz + "~" +
                               "R:" + "r0:" + audiogramRight.Frequency250Hz + "|" + "r1:" + audiogramRight.Frequency500Hz + "|" +
                               "r2:" + audiogramRight.Frequency1KHz + "|" + "r3:" + audiogramRight.Frequency2KHz + "|" +
                               "r4:" + audiogramRight.Frequency4KHz + "|" + "r5:" + audiogramRight.Frequency8KHz;
            else if (audiogramRight != null)
            {
                // Right ear only: just the r0 to r5 part, with no "~R:" marker.
                strAudiogram = "r0:" + audiogramRight.Frequency250Hz + "|" + "r1:" + audiogramRight.Frequency500Hz + "|" +
                               "r2:" + audiogramRight.Frequency1KHz + "|" + "r3:" + audiogramRight.Frequency2KHz + "|" +
                               "r4:" + audiogramRight.Frequency4KHz + "|" + "r5:" + audiogramRight.Frequency8KHz;
            }
            else if (audiogramLeft != null)
            {
                // Left ear only: the same l0 to l5 layout as the first part of the two-ear string.
                strAudiogram = "l0:" + audiogramLeft.Frequency250Hz + "|" + "l1:" + audiogramLeft.Frequency500Hz +
                               "|" + "l2:" +
                               audiogramLeft.Frequency1KHz + "|" + "l3:" + audiogramLeft.Frequency2KHz + "|" + "l4:" +
                               audiogramLeft.Frequency4KHz + "|" + "l5:" +
                               audiogramLeft.Frequency8KHz;
            }
            if (strAudiogram == null)
                return;

            var parameters = new Dictionary<string, string>
           {
               { "ste.app.clientid",encryptedCustomerID},
               { "ste.app.clientaudiogram",strAudiogram}
           };
            _appCenterTracker.TrackEvents("audiogramadded", parameters);
        }
        
		/// <summary>
		/// Reports the stored right-ear device, profile and coupling, and for the device and
		/// profile whether each matches what the recommendation engine returns now.
		/// </summary>
		public static void RightEarConfigured(string customerId, string encryptedCustomerID)
         {
             if (TrackState == false)
                 return;

             var recommendation = _customerDataManager.GetRecommendation(customerId, EnumEarSide.Right);
             var recommendedProducts = _recommendationEngine.RecommendationHiName(customerId, EnumEarSide.Right);

			 var recommendedHiName = string.Empty;
			 // Only the first engine suggestion counts. With no suggestions the name stays empty,
			 // so the device is flagged as recommended only if the stored name is empty as well.
			 if (recommendedProducts.Count > 0)
				 recommendedHiName = recommendedProducts[0];
			 
             // The expected cluster is computed for the stored device with EnumMold.None, not for
             // the stored coupling.
             EnumCluster recommendedCluster = _recommendationEngine.RecommendationCluster(customerId, EnumEarSide.Right, recommendation.HiName, EnumMold.None);
             string coupling = null;
             // Mold values without a case leave coupling null, which is sent as an empty string.
             switch (recommendation.Mold)
             {
                 case EnumMold.Mold:
                     coupling = "Mold";
                     break;
                 case EnumMold.Tip:
                     coupling = "Tip";
                     break;
                 case EnumMold.ClickSleeve:
                     coupling = "Click Sleeve";
                     break;
                 case EnumMold.ThinTube:
                     coupling = "Thin Tube";
                     break;
             }
             var parameters = new Dictionary<string, string>
            {
               { "ste.app.clientid",encryptedCustomerID},
               { "ste.app.rightdevice",recommendation.HiName},
               { "ste.app.rightdevicerecommended",recommendation.HiName==recommendedHiName?"1":"0"},
               { "ste.app.rightprofile",recommendation.Cluster.ToString()},
               { "ste.app.rightprofilerecommended",recommendation.Cluster==recommendedCluster?"1":"0"},
               { "ste.app.rightcouplingtype",coupling??string.Empty}
            };
             _appCenterTracker.TrackEvents("rightearprofile", parameters);
         }

         /// <summary>
         /// Mirrors RightEarConfigured for the left ear, with left-prefixed parameter keys and the
         /// leftearprofile event.
         /// </summary>
         public static void LeftEarConfigured(string customerId, string encryptedCustomerID)
         {
             if (TrackState == false)
                 return;

             var recommendation = _customerDataManager.GetRecommendation(customerId, EnumEarSide.Left);
             var recommendedProducts = _recommendationEngine.RecommendationHiName(customerId, EnumEarSide.Left);

             var recommendedHiName = string.Empty;
             if (recommendedProducts.Count > 0)
                 recommendedHiName = recommendedProducts[0];
             EnumCluster recommendedCluster = _recommendationEngine.RecommendationCluster(customerId, EnumEarSide.Left, recommendation.HiName, EnumMold.None);
             string coupling = null;
             switch (recommendation.Mold)
             {
                 case EnumMold.Mold:
                     coupling = "Mold";
                     break;
                 case EnumMold.Tip:
                     coupling = "Tip";
                     break;
                 case EnumMold.ClickSleeve:
                     coupling = "Click Sleeve";
                     break;
                 case EnumMold.ThinTube:
                     coupling = "Thin Tube";
                     break;
             }
             var parameters = new Dictionary<string, string>
            {
               { "ste.app.clientid",encryptedCustomerID},
               { "ste.app.leftdevice",recommendation.HiName},
               { "ste.app.leftdevicerecommended",recommendation.HiName==recommendedHiName?"1":"0"},
               { "ste.app.leftprofile",recommendation.Cluster.ToString()},
               { "ste.app.leftprofilerecommended",recommendation.Cluster==recommendedCluster?"1":"0"},
               { "ste.app.leftcouplingtype",coupling??string.Empty}
            };
             _appCenterTracker.TrackEvents("leftearprofile", parameters);
         }
        
		/// <summary>
		/// Builds the session summary in stages and returns without sending at each missing piece:
		/// no customer, an incomplete recommendation status, a None cluster or no sound comfort.
		/// </summary>
		public static void SessionCompleted(string customerId, string encryptedCustomerID)
        {
            if (TrackState == false)
                return;
            var parameters = new Dictionary<string, string>
           { { "ste.app.clientid",encryptedCustomerID}};

            var customerData = _customerDataManager.GetCustomer(customerId);
            if (customerData == null)
                return;
            var fittingType = customerData.RecommendationStatus;
            if (fittingType == EnumRecommendation.NotComplete)
                return;
            parameters.Add("ste.app.fittingtype", fittingType.ToString());

            // Statuses other than Success and Full fall through the switch and are sent with only
            // the client id and fitting type.
            switch (fittingType)
            {
                case EnumRecommendation.Success:
                    // Success uses only the customer's CurrentEarSide and adds a single sound
                    // comfort key for that ear.
                    var recommend = _customerDataManager.GetRecommendation(customerId, customerData.CurrentEarSide);
                    var clust = recommend.Cluster;
                    if (clust == EnumCluster.None)
                        return;
                    var soundComfort = _customerDataManager.GetSoundComfort(customerId, customerData.CurrentEarSide);
                    if (soundComfort == null)
                        return;
                    var sound = soundComfort.Sound.ToString(CultureInfo.InvariantCulture);
                    var volume = soundComfort.Volume.ToString(CultureInfo.InvariantCulture);
                    // Example: sound 3 and volume 5 give "3|5|" followed by the cluster's enum
                    // name.
                    var paramString = sound + "|" + volume + "|" + clust;



                    parameters.Add(customerData.CurrentEarSide == EnumEarSide.Right ? "ste.app.rightsoundcomfort" : "ste.app.leftsoundcomfort", paramString);
                    break;
                // Full needs a cluster and a sound comfort entry on both ears; if either side
                // lacks one, nothing is sent.
                case EnumRecommendation.Full:
                    var recommendRight = _customerDataManager.GetRecommendation(customerId, EnumEarSide.Right);
                    var recommendLeft = _customerDataManager.GetRecommendation(customerId, EnumEarSide.Left);
                    var clustRight = recommendRight.Cluster;
                    if (clustRight == EnumCluster.None)
                        return;
                    var clustLeft = recommendLeft.Cluster;
                    if (clustLeft == EnumCluster.None)
                        return;
                    var soundComfortRight = _customerDataManager.GetSoundComfort(customerId, EnumEarSide.Right);
                    var soundComfortLeft = _customerDataManager.GetSoundComfort(customerId, EnumEarSide.Left);
                    if (soundComfortRight == null || soundComfortLeft == null)
                        return;
                    var right_sound = soundComfortRight.Sound.ToString(CultureInfo.InvariantCulture);
                    var right_volume = soundComfortRight.Volume.ToString(CultureInfo.InvariantCulture);
                    var rightString = right_sound + "|" + right_volume + "|" + clustRight;

                    var left_sound = soundComfortLeft.Sound.ToString(CultureInfo.InvariantCulture);
                    var left_volume = soundComfortLeft.Volume.ToString(CultureInfo.InvariantCulture);
                    var leftString = left_sound + "|" + left_volume + "|" + clustLeft;

                    parameters.Add("ste.app.rightsoundcomfort", rightString);
                    parameters.Add("ste.app.leftsoundcomfort", leftString);
                    break;
            }


            _appCenterTracker.TrackEvents("sessioncompleted", parameters);
        }

        
		public static void TrackHeadphone(string headphoneName)
        {
            if (TrackState == false)
                return;
            
			var parameters = new Dictionary<string, string>
           {
               { "ste.app.headphone",headphoneName},
           };
            _appCenterTracker.TrackEvents("headphoneused", parameters);
        }

        /// <summary>
        /// Caller attributes fill memberName, sourceFilePath and sourceLineNumber at the call site,
        /// so callers pass only the first three arguments. This method does not check TrackState.
        /// </summary>
        public static void TrackHandledException(Exception exception, string trackingModule, string trackingMessage, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            string fileName = string.Empty;
            if (!string.IsNullOrEmpty(sourceFilePath))
                fileName = sourceFilePath.Substring(sourceFilePath.LastIndexOf('\\') + 1);
            // Example: "Page.cs => OnLoad, at 42".
            var systemMessage = string.Format("{0} => {1}, at {2}", fileName, memberName, sourceLineNumber);
            // trackingModule becomes a dictionary key, so it must be non-null and differ from
            // "System Message : ", or the initializer throws.
            var parameters = new Dictionary<string, string>
            {
                {trackingModule,trackingMessage },
				{"System Message : " ,systemMessage }
            };

            _appCenterTracker.TrackCrashLogs(exception, parameters);
        }
        
		/// <summary>
		/// Cached tracking switch, read once from configuration by the static constructor and
		/// changed only by TrackSettingsChange.
		/// </summary>
		private static bool TrackState { get; set; }
        /// <summary>
        /// Initializes static members of the <see cref="AppCenterTracker"/> class.
		/// call resolve container method to initialize the parameters which are having single instance object.
        /// </summary>
        static AppCenterTracker()
        {
            // Must run before TrackState is read, because the configuration manager is available
            // only after resolution.
            ResolveContainerObjects();
            TrackState = _configurationManager.GetOmnitureState();
           
        }

    }
}
