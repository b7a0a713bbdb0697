/*
 * Converts per-ear hearing-instrument recommendations and the customer's sound comfort settings to
 * and from cloud HiSettings documents. AppToCloud builds one HiSettings payload per recommendation
 * from the instrument type, acoustical parameters, cluster mapping and any stored sound comfort.
 * It merges both ears of a customer into one document. CloudToApp reads each document's left and
 * right payloads back into existing or new Recommendation and SoundComfort objects and returns
 * them as a pair of lists. The two directions must agree on encodings: the cluster travels as an
 * int and is cast back to CFitCluster, and the earhook travels as the text name of an EnumEarhook
 * value.
 */
using System;
using System.Collections.Generic;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.Coupling;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Model;
using Foundation.Core.BusinessLayer.Model.Annotations;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DBManager;
using Newtonsoft.Json.Linq;
using System.Linq;


namespace Basic.Core.ServiceAccessLayer
{
    /// <summary>
    /// Converts recommendation mfa document to Recommendation model and vice versa.
    /// </summary>
    public  class RecommendationMapping
    {
        /// <summary>
        /// Generates Guids for recommendations and sound comfort entries created in CloudToApp.
        /// </summary>
        private readonly GuidCreator _guidCreator;
        private readonly Basic.Core.BusinessLayer.Coupling.AcousticalParameters _acousticalParameters;
        private readonly IConfigurationManager _configurationManager;
        private readonly ICustomerDataManager _customerDataManager;
        private readonly ICustomerRepository _customerRepository;
        private readonly DocumentVersion _documentVersion;
        private readonly EnumerationMapping _enumerationMapping;
        /// <summary>
        /// Turns the configured brand into the string that GetHiName takes in CloudToApp.
        /// </summary>
        private readonly IHiBrandNameConverter _hiBrandNameConverter;
        private readonly IHiDataManager _hiDataManager;
        private readonly IRecommendationRepository _recommendationRepository;

        public RecommendationMapping([NotNull] DocumentVersion documentVersion, [NotNull] EnumerationMapping enumerationMapping,[NotNull] IHiDataManager hiDataManager, [NotNull] ICustomerDataManager customerDataManager, 
                                  [NotNull] IRecommendationRepository recommendationRepository, [NotNull] Basic.Core.BusinessLayer.Coupling.AcousticalParameters acousticalParameters, [NotNull] GuidCreator guidCreator, [NotNull] ICustomerRepository customerRepository, [NotNull] IConfigurationManager configurationManager, [NotNull] IHiBrandNameConverter hiBrandNameConverter)
        {
            _documentVersion = documentVersion;
            _enumerationMapping = enumerationMapping;
            _hiDataManager = hiDataManager;
            _customerDataManager = customerDataManager;
            _recommendationRepository = recommendationRepository;
            _acousticalParameters = acousticalParameters;
            _customerRepository = customerRepository;
            _guidCreator = guidCreator;
            _configurationManager = configurationManager;
            _hiBrandNameConverter = hiBrandNameConverter;
        }

        public IList<Document> AppToCloud([NotNull] IList<Recommendation> changedRecommendations)
        {
            IList<Document> result = new List<Document>();

            // Null or empty input gives an empty list.
            if (changedRecommendations == null || !changedRecommendations.Any())
            {
                return result;
            }

            HiSettings settingsPayload= new HiSettings();
            Document document=null;
          
            foreach (var recommendation in changedRecommendations)
            {
                // A fresh HiSettings is needed for each recommendation because the object is
                // stored by reference as a document payload. Reusing one would make both ears of a
                // customer share the last settings written.
                settingsPayload = new HiSettings();
                // Sound comfort is optional: without a stored entry for this customer and ear, the
                // payload has no equalizer.
                var soundComfort = _customerDataManager.GetSoundComfort(recommendation.CustomerId, recommendation.EarSide);
                var customer = _customerRepository.GetCustomer(recommendation.CustomerId);

                if (soundComfort != null)
                {
                    // Only volume and sound balance are sent. The equalizer is reported as not
                    // supported by the platform and has no bands.
                    var equalizer = new EqualizerSettings
                    {
                        volume = soundComfort.Volume,
                        soundBalance = soundComfort.Sound,
                        equalizerSupportStatus = EqualizerSupportStatus.NotSupportedByPlatform,
                        equalizerBands = null
                    };
                    settingsPayload.equalizer = equalizer;
                }

                // The hearing instrument is identified to the cloud by its type URI, looked up
                // from the recommendation's HiName.
                var hiSpecification = new HiSpecification
                {
                    hiTypeUri = _hiDataManager.GetHiTypeUri(recommendation.HiName, null)
                };
                settingsPayload.hiSpecification = hiSpecification;

                // The earhook is derived from the instrument and mold and sent as the enum's text.
                // CloudToApp parses that text back with Enum.Parse and maps it to a mold again, so
                // the text must remain an EnumEarhook name.
                var acoPara = new Basic.Core.BusinessLayer.DataStructures.AcousticalParameters
                {
                    earhook  = _acousticalParameters.GetEarhookForHi(recommendation.HiName,recommendation.Mold).ToString()
                };
                settingsPayload.acousticalParameters  = acoPara;

                // The converted cluster is sent as its int value, which CloudToApp casts back to
                // CFitCluster before mapping it to the app's cluster.
                var clusterFit = new ClusterFit
                {
                    cluster = (int)_enumerationMapping.ClusterConverter(recommendation.Cluster),
                    bestVC = recommendation.BestVc
                };
                settingsPayload.clusterFit = clusterFit;

                // Documents are grouped per patient, as in the audiogram mapping. The first
                // recommendation of a customer creates the document and supplies its documentId,
                // and a later one for the other ear fills the remaining payload. For example, a
                // right and then a left recommendation for one customer yield one document whose
                // documentId is the right recommendation's Guid.
                if(result.FirstOrDefault(x=>x.patientId == customer.Guid)!=null)
                {
                    if (recommendation.EarSide == EnumEarSide.Left)
                    {
                        result.FirstOrDefault(x => x.patientId == customer.Guid).payloadLeft = settingsPayload;
                    }
                    else if (recommendation.EarSide == EnumEarSide.Right)
                    {
                        result.FirstOrDefault(x => x.patientId == customer.Guid).payloadRight = settingsPayload;
                    }
                       
                }
                else
                {
                    document = new Document
                    {
                        documentType = DocumentTypes.HiSettings.ToString(),
                        documentId = recommendation.Guid,
                        patientId = customer.Guid,
                        documentTypeVersion = _documentVersion.GetVersion(DocumentTypes.HiSettings)
                        
                    };
                    // A recommendation with neither Left nor Right still adds a document, with
                    // both payloads null.
                    if (recommendation.EarSide == EnumEarSide.Left)
                    {
                        document.payloadLeft = settingsPayload;
                    }
                    if (recommendation.EarSide == EnumEarSide.Right)
                    {
                        document.payloadRight = settingsPayload;
                    }
                    result.Add(document);
                }

            }

            
            return result;
        }






        /// <summary>
        ///     Converts MFA hisettings docuemnts to recommendation
        /// </summary>
        /// <param name="recommendationDocuments">Changed recommendations</param>
        /// <param name="changedCustomers"> </param>
        ///
        /// <returns></returns>
        public Tuple<IList<Recommendation>, IList<SoundComfort>> CloudToApp([NotNull] IList<Document> recommendationDocuments, IList<Customer> changedCustomers)
        {
            // The tuple holds references to these two lists, so items added in the loop appear in
            // the returned result.
            IList<Recommendation> tempRecommendation = new List<Recommendation>();
            IList<SoundComfort> tempSoundComfort = new List<SoundComfort>();
            
             var result = Tuple.Create(tempRecommendation, tempSoundComfort);

            // Any null document makes the whole call return two empty lists.
            if (recommendationDocuments == null || !recommendationDocuments.Any() || recommendationDocuments.Any(p => p == null))
            {
                return result;
            }

            Recommendation recommendation;
            SoundComfort soundComfort;


            // The brand is read once for the whole batch and is passed with each hiTypeUri to
            // resolve the instrument name.
            var hibrand = _hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand());

            foreach (var document in recommendationDocuments)
            {

                // An unknown patient is looked up in changedCustomers by Guid and skipped if still
                // not found, so documents for patients created in the same sync can still be
                // mapped.
                var customer = _customerDataManager.GetCustomerByGuid(document.patientId);
                if (customer == null)
                {
                    if (changedCustomers != null)
                    {
                        customer = changedCustomers.FirstOrDefault(x => x.Guid == document.patientId);
                    }
                    if (customer == null)
                    {
                        continue;
                    }
                }


                if (document.payloadLeft != null || document.payloadRight != null )
                {
                    if (document.payloadLeft != null)
                    {
                        // The untyped payload is converted into a HiSettings by round-tripping it
                        // through a JObject.
                        var jObject = JObject.FromObject(document.payloadLeft);
                        if (jObject == null)
                        {
                            continue;
                        }
                        var settingsPayload = jObject.ToObject<HiSettings>();

                        // A payload is used only when acoustical parameters, cluster fit and
                        // hardware specification are all present, and the equalizer is optional.
                        // Any other payload leaves this ear out of both lists.
                        if (settingsPayload.acousticalParameters != null && settingsPayload.clusterFit != null &&
                            settingsPayload.hiSpecification != null)
                        {
                            // An existing recommendation keeps its Guid and DocumentId. A new one
                            // uses one fresh Guid for both.
                            recommendation = _recommendationRepository.GetRecommendation(customer.CustomerId,
                                EnumEarSide.Left);
                            if (recommendation == null)
                            {
                                recommendation = new Recommendation();
                                recommendation.Guid = _guidCreator.GetGuid();
                                recommendation.EarSide = EnumEarSide.Left;
                                recommendation.DocumentId = recommendation.Guid;
                            }
                            recommendation.CustomerId = customer.CustomerId;

                            // The int cluster is cast to CFitCluster and mapped back to the app's
                            // cluster type, which reverses the conversion in AppToCloud.
                            recommendation.Cluster = _enumerationMapping.ClusterConverter(
                                (CFitCluster) settingsPayload.clusterFit.cluster);
                            recommendation.BestVc = settingsPayload.clusterFit.bestVC;



                            recommendation.HiName = _hiDataManager.GetHiName(hibrand ,
                                settingsPayload.hiSpecification.hiTypeUri);

                            // HiName must be set before this step because the mold is looked up
                            // from it together with the earhook. Enum.Parse throws if earhook is
                            // null or is not an EnumEarhook name, which ends the whole call.
                            recommendation.Mold =
                                _acousticalParameters.GetMoldForHi(recommendation.HiName,
                                    (EnumEarhook)
                                        Enum.Parse(typeof(EnumEarhook), settingsPayload.acousticalParameters.earhook));

                            // Sound comfort is fetched or created for the same customer and ear.
                            // Volume and sound are overwritten only when the payload carries an
                            // equalizer; otherwise the stored values are kept.
                            soundComfort = _customerDataManager.GetSoundComfort(customer.CustomerId, EnumEarSide.Left);
                            if (soundComfort == null)
                            {
                                soundComfort = new SoundComfort();
                                soundComfort.Guid = _guidCreator.GetGuid();
                            }
                            soundComfort.EarSide = recommendation.EarSide;
                            soundComfort.CustomerId = customer.CustomerId;
                            if (settingsPayload.equalizer != null)
                            {
                                soundComfort.Volume = settingsPayload.equalizer.volume;
                                soundComfort.Sound = settingsPayload.equalizer.soundBalance;
                            }
                            // Each accepted payload adds one sound comfort and one recommendation,
                            // so items at the same index in the two lists belong to the same
                            // customer and ear.
                            tempSoundComfort.Add(soundComfort);

                            tempRecommendation.Add(recommendation);
                        }

                    }

                    if (document.payloadRight != null)
                    {
                        // The right payload is converted and checked like the left one, then
                        // mapped onto the customer's right-ear recommendation and sound comfort.
                        var settingsPayload =
                            JObject.FromObject(document.payloadRight)
                                .ToObject
                                <HiSettings>
                                    ();
                        if (settingsPayload.acousticalParameters != null && settingsPayload.clusterFit != null &&
                            settingsPayload.hiSpecification != null)
                        {
                            recommendation = _recommendationRepository.GetRecommendation(customer.CustomerId,
                                EnumEarSide.Right);
                            if (recommendation == null)
                            {
                                recommendation = new Recommendation();
                                recommendation.Guid = _guidCreator.GetGuid();
                                recommendation.EarSide = EnumEarSide.Right;
                                recommendation.DocumentId = recommendation.Guid;
                            }
                            recommendation.CustomerId = customer.CustomerId;

                            recommendation.Cluster = _enumerationMapping.ClusterConverter(
                                (CFitCluster) settingsPayload.clusterFit.cluster);
                            recommendation.BestVc = settingsPayload.clusterFit.bestVC;
                            recommendation.HiName = _hiDataManager.GetHiName(hibrand,
                                settingsPayload.hiSpecification.hiTypeUri);

                            recommendation.Mold =
                                _acousticalParameters.GetMoldForHi(recommendation.HiName,
                                    (EnumEarhook)
                                        Enum.Parse(typeof(EnumEarhook), settingsPayload.acousticalParameters.earhook));

                            soundComfort = _customerDataManager.GetSoundComfort(customer.CustomerId, EnumEarSide.Right);
                            if (soundComfort == null)
                            {
                                soundComfort = new SoundComfort();
                                soundComfort.Guid = _guidCreator.GetGuid();
                            }
                            soundComfort.EarSide = recommendation.EarSide;
                            soundComfort.CustomerId = customer.CustomerId;
                            if (settingsPayload.equalizer != null)
                            {
                                soundComfort.Volume = settingsPayload.equalizer.volume;
                                soundComfort.Sound = settingsPayload.equalizer.soundBalance;
                            }
                            tempSoundComfort.Add(soundComfort);

                            tempRecommendation.Add(recommendation);
                        }
                    }
                }
            }
            return result;

        }

    }
}
