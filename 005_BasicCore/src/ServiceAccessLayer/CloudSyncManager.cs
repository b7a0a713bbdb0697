/*
 * Syncs the customers and their documents with the cloud in two phases: a push, then a pull. Push
 * gathers the changed customers, audiograms, sound comforts and recommendations, encodes them, and
 * posts them along with the recorded deletions. Only after every post succeeds does it mark them
 * synced and clear the deletion lists. Pull downloads patients and documents changed since the
 * stored times, decodes them, writes them through DbUpdaterCloudData, applies the cloud's
 * deletions, and finally stores the new times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Logger;
using Newtonsoft.Json.Linq;

namespace Basic.Core.ServiceAccessLayer
{
    /// <summary>
    /// Syncs the customers and their documents with the company cloud (CloudSyncBaseUri of MFAppConfig.json): first
    /// pushes what changed in the app and what was deleted, then pulls what changed in the cloud since the last sync.
    /// </summary>
    public class CloudSyncManager
    {
        #region Fields

        private const string LogTag = "CloudSyncManager";
        private const string PatientsPath = "patients";
        private const string DocumentsPath = "documents";
        /// <summary>
        /// Appended to a base path, so the deletion posts go to "patients/deleted" and
        /// "documents/deleted".
        /// </summary>
        private const string DeletedPath = "/deleted";

        private readonly IWebClient _webClient;
        private readonly CloudDataEncoder _encoder;
        private readonly CloudDataDecoder _decoder;
        private readonly DbUpdaterCloudData _dbUpdater;
        private readonly ICustomerDataManager _customerDataManager;
        private readonly IDeletedDatasetRepository _deletedDatasetRepository;
        private readonly IConfigurationManager _configurationManager;
        private readonly ILogger _logger;

        #endregion

        #region Constructor

        public CloudSyncManager(IWebClient webClient, CloudDataEncoder encoder, CloudDataDecoder decoder, DbUpdaterCloudData dbUpdater,
            ICustomerDataManager customerDataManager, IDeletedDatasetRepository deletedDatasetRepository,
            IConfigurationManager configurationManager, ILogger logger)
        {
            _webClient = webClient;
            _encoder = encoder;
            _decoder = decoder;
            _dbUpdater = dbUpdater;
            _customerDataManager = customerDataManager;
            _deletedDatasetRepository = deletedDatasetRepository;
            _configurationManager = configurationManager;
            _logger = logger;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pull runs only after a fully successful push. When the push fails, nothing is marked
        /// synced and the stored sync times do not move, so the next Sync tries everything again.
        /// </summary>
        public void Sync()
        {
            if (Push())
            {
                Pull();
            }
        }

        #endregion

        #region Private Methods

        private bool Push()
        {
            var customers = _customerDataManager.GetChangedCustomers();
            var audiograms = _customerDataManager.GetChangedAudiograms();
            var soundComforts = _customerDataManager.GetChangedSoundComforts();
            var recommendations = _customerDataManager.GetChangedRecommendations();
            // A sound comfort travels in its recommendation's HI settings document.
            foreach (var soundComfort in soundComforts)
            {
                // Example: if only a customer's left-ear sound comfort changed, that ear's
                // unchanged recommendation is added here, so its HI settings document is sent
                // again. The Guid check keeps a recommendation that is already in the list from
                // being added twice.
                var recommendation = _customerDataManager.GetRecommendation(soundComfort.CustomerId, soundComfort.EarSide);
                if (recommendation != null && recommendations.All(changed => changed.Guid != recommendation.Guid))
                {
                    recommendations.Add(recommendation);
                }
            }
            var cloudData = _encoder.Encode(customers, audiograms, recommendations);
            var deletedCustomers = _deletedDatasetRepository.GetDeletedCustomers();
            var deletedDocuments = _deletedDatasetRepository.GetDeletedDocuments();

            // The || stops at the first failed post, so the later posts are skipped. Posts that
            // already went through are sent again on the next sync, because nothing is marked
            // synced yet.
            if (!Upload(PatientsPath, cloudData.Item1.Count, cloudData.Item1) || !Upload(DocumentsPath, cloudData.Item2.Count, cloudData.Item2)
                || !Upload(PatientsPath + DeletedPath, deletedCustomers.Count, deletedCustomers)
                || !Upload(DocumentsPath + DeletedPath, deletedDocuments.Count, deletedDocuments))
            {
                return false;
            }
            // The list includes the recommendations added for sound comforts, so those are marked
            // synced too.
            _dbUpdater.SetSynced(customers, audiograms, recommendations, soundComforts);
            _deletedDatasetRepository.ClearDeletedCustomers(deletedCustomers);
            _deletedDatasetRepository.ClearDeletedDocuments(deletedDocuments);
            return true;
        }

        private void Pull()
        {
            // Both downloads must succeed before anything is written, so a half-finished pull
            // never touches the database.
            var patientAnswer = Download(PatientsPath, _configurationManager.GetLastSyncedPatientModificationDateTime());
            var documentAnswer = Download(DocumentsPath, _configurationManager.GetLastSyncedDocumentModificationDateTime());
            if (patientAnswer == null || documentAnswer == null)
            {
                return;
            }

            // Documents are decoded first, because DecodeCustomers, DecodeAudiograms and
            // DecodeRecommendations all need them. Audiograms and recommendations also need the
            // decoded customers.
            var documents = _decoder.GetItems<Document>(documentAnswer);
            var customers = _decoder.DecodeCustomers(_decoder.GetItems<Patient>(patientAnswer), documents);
            var audiograms = _decoder.DecodeAudiograms(documents, customers);
            var recommendations = _decoder.DecodeRecommendations(documents, customers);
            // Item1 holds the recommendations and Item2 the sound comforts decoded from the same
            // documents.
            _dbUpdater.UpdateDb(customers, audiograms, recommendations.Item1, recommendations.Item2);
            _dbUpdater.DeleteFromDb(_decoder.GetDeletedIds(patientAnswer), _decoder.GetDeletedIds(documentAnswer));

            // The times are stored last. If anything above throws, the old times stay, and the
            // next pull fetches the same changes again.
            _configurationManager.SetLastSyncedPatientModificationDateTime(_decoder.GetLastModificationDateTime(patientAnswer));
            _configurationManager.SetLastSyncedDocumentModificationDateTime(_decoder.GetLastModificationDateTime(documentAnswer));
        }

        /// <summary>
        /// Posts the items as JSON; nothing is sent when there are none. False when the cloud refused them.
        /// </summary>
        private bool Upload(string path, int count, object items)
        {
            if (count == 0)
            {
                return true;
            }
            // The path is joined to CloudSyncBaseUri by plain string concatenation, so the base
            // must end with "/" for "patients" to form its own segment.
            var result = _webClient.UploadString(new Uri(MFAppConfiguration.ConfigDictionary["CloudSyncBaseUri"] + path), _encoder.ToJson(items));
            // Item2 carries the error text; null means the post succeeded.
            if (result.Item2 != null)
            {
                _logger.File(LogTag, "Upload to " + path + " failed: " + result.Item2);
            }
            return result.Item2 == null;
        }

        /// <summary>
        /// What changed in the cloud after the given time (everything when there is none); null when that fails.
        /// </summary>
        private JObject Download(string path, string since)
        {
            // The stored time is percent-escaped, so characters such as ":" or "+" reach the
            // server as %3A and %2B instead of breaking the query.
            var query = string.IsNullOrEmpty(since) ? "" : "?since=" + Uri.EscapeDataString(since);
            var result = _webClient.DownloadString(new Uri(MFAppConfiguration.ConfigDictionary["CloudSyncBaseUri"] + path + query));
            if (result.Item2 != null)
            {
                _logger.File(LogTag, "Download from " + path + " failed: " + result.Item2);
                return null;
            }
            // JObject.Parse throws when the answer is not a JSON object, and the caller does not
            // catch that.
            return JObject.Parse(result.Item1);
        }

        #endregion
    }
}
