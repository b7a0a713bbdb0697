/*
 * Works on a pull answer. GetItems, GetDeletedIds and GetLastModificationDateTime read its fields,
 * and the decode methods filter the documents by type before handing them to the matching mapping.
 * Customers come from patients plus their MFAPatient documents. Audiograms and recommendations
 * also take a customer list, the kind DecodeCustomers returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Newtonsoft.Json.Linq;

namespace Basic.Core.ServiceAccessLayer
{
    /// <summary>
    /// Reads the cloud's answer to a pull ({items, deletedIds, lastModificationDateTime}) and turns the patients and
    /// documents in it into the app's records.
    /// </summary>
    public class CloudDataDecoder
    {
        #region Fields

        private readonly CustomerMapping _customerMapping;
        private readonly AudiogramMapping _audiogramMapping;
        private readonly RecommendationMapping _recommendationMapping;

        #endregion

        #region Constructor

        public CloudDataDecoder(CustomerMapping customerMapping, AudiogramMapping audiogramMapping, RecommendationMapping recommendationMapping)
        {
            _customerMapping = customerMapping;
            _audiogramMapping = audiogramMapping;
            _recommendationMapping = recommendationMapping;
        }

        #endregion

        #region Public Methods

        public IList<T> GetItems<T>(JObject answer)
        {
            // A missing "items" key gives a null token, and calling ToObject on it throws a
            // NullReferenceException.
            return answer["items"].ToObject<List<T>>();
        }

        public IList<string> GetDeletedIds(JObject answer)
        {
            return answer["deletedIds"].ToObject<List<string>>();
        }

        public string GetLastModificationDateTime(JObject answer)
        {
            // The explicit string cast yields null when the key is missing.
            return (string)answer["lastModificationDateTime"];
        }

        public IList<Customer> DecodeCustomers(IList<Patient> patients, IList<Document> documents)
        {
            return _customerMapping.CloudToApp(patients, OfType(documents, DocumentTypes.MFAPatient));
        }

        public IList<Audiogram> DecodeAudiograms(IList<Document> documents, IList<Customer> customers)
        {
            return _audiogramMapping.CloudToApp(OfType(documents, DocumentTypes.Audiogram), customers);
        }

        /// <summary>
        /// Item1 holds the recommendations and Item2 the sound comfort rows, both built from
        /// HiSettings documents.
        /// </summary>
        public Tuple<IList<Recommendation>, IList<SoundComfort>> DecodeRecommendations(IList<Document> documents, IList<Customer> customers)
        {
            return _recommendationMapping.CloudToApp(OfType(documents, DocumentTypes.HiSettings), customers);
        }

        #endregion

        #region Private Methods

        private static IList<Document> OfType(IList<Document> documents, DocumentTypes type)
        {
            // Matching is exact and case-sensitive on the enum name; for example, Audiogram keeps
            // only documents whose documentType is "Audiogram". Null entries are skipped, and a
            // new list is always returned, empty when nothing matches.
            return documents.Where(document => document != null && document.documentType == type.ToString()).ToList();
        }

        #endregion
    }
}
