using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Newtonsoft.Json;

namespace Basic.Core.ServiceAccessLayer
{
    /// <summary>
    /// Turns the app's changed records into the cloud's patients and documents, and those into the JSON sent.
    /// </summary>
    public class CloudDataEncoder
    {
        #region Fields

        private readonly CustomerMapping _customerMapping;
        private readonly AudiogramMapping _audiogramMapping;
        private readonly RecommendationMapping _recommendationMapping;

        #endregion

        #region Constructor

        public CloudDataEncoder(CustomerMapping customerMapping, AudiogramMapping audiogramMapping, RecommendationMapping recommendationMapping)
        {
            _customerMapping = customerMapping;
            _audiogramMapping = audiogramMapping;
            _recommendationMapping = recommendationMapping;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The patients of the customers, and the documents: each customer's MFAPatient document, the audiograms and
        /// the HI settings of the recommendations.
        /// </summary>
        public Tuple<IList<Patient>, IList<Document>> Encode(IList<Customer> customers, IList<Audiogram> audiograms, IList<Recommendation> recommendations)
        {
            var patients = _customerMapping.AppToCloud(customers);
            IList<Document> documents = patients.Item2
                .Concat(_audiogramMapping.AppToCloud(audiograms))
                .Concat(_recommendationMapping.AppToCloud(recommendations))
                .ToList();
            return Tuple.Create(patients.Item1, documents);
        }

        public string ToJson(object data)
        {
            return JsonConvert.SerializeObject(data);
        }

        #endregion
    }
}
