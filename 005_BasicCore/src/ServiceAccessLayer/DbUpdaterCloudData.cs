/*
 * Writes a sync's results into the database through four repositories: customers, audiograms,
 * recommendations and sound comforts. Pulled records are marked synced and then split by Guid into
 * inserts and updates. Deletions from the cloud are applied by id. Pushed records are marked
 * synced and updated in place. MarkSynced changes the passed objects themselves, so the callers'
 * lists see Status None afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;

namespace Basic.Core.ServiceAccessLayer
{
    /// <summary>
    /// Writes what a sync brings to the database: pulled records are inserted or updated and marked as synced,
    /// deletions made in the cloud are applied, and pushed records are marked as synced.
    /// </summary>
    public class DbUpdaterCloudData
    {
        #region Fields

        private readonly ICustomerRepository _customerRepository;
        private readonly IAudiogramRepository _audiogramRepository;
        private readonly IRecommendationRepository _recommendationRepository;
        private readonly ISoundComfortRepository _soundComfortRepository;

        #endregion

        #region Constructor

        public DbUpdaterCloudData(ICustomerRepository customerRepository, IAudiogramRepository audiogramRepository,
            IRecommendationRepository recommendationRepository, ISoundComfortRepository soundComfortRepository)
        {
            _customerRepository = customerRepository;
            _audiogramRepository = audiogramRepository;
            _recommendationRepository = recommendationRepository;
            _soundComfortRepository = soundComfortRepository;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores pulled records: a record whose Guid is in the database is updated, any other inserted.
        /// </summary>
        public void UpdateDb(IList<Customer> customers, IList<Audiogram> audiograms, IList<Recommendation> recommendations, IList<SoundComfort> soundComforts)
        {
            // Marking comes first so that inserted and updated rows alike are stored with Status
            // None, and the next push does not send pulled data back.
            MarkSynced(customers, audiograms, recommendations, soundComforts);
            // Each record costs one lookup by Guid. Example: of three pulled customers, if one
            // Guid is unknown, that one is inserted and the other two are updated.
            var newCustomers = customers.Where(customer => _customerRepository.GetCustomerByGuid(customer.Guid) == null).ToList();
            var newAudiograms = audiograms.Where(audiogram => _audiogramRepository.GetAudiogramByGuid(audiogram.Guid) == null).ToList();
            var newRecommendations = recommendations.Where(recommendation => _recommendationRepository.GetRecommendationByGuid(recommendation.Guid) == null).ToList();
            var newSoundComforts = soundComforts.Where(soundComfort => _soundComfortRepository.GetSoundComfortByGuid(soundComfort.Guid) == null).ToList();

            // Except compares records through their Equals and returns distinct items, so a record
            // listed twice is updated once.
            _customerRepository.InsertAndUpdateCustomers(newCustomers, customers.Except(newCustomers).ToList());
            _audiogramRepository.InsertAndUpdateAudiograms(newAudiograms, audiograms.Except(newAudiograms).ToList());
            _recommendationRepository.InsertAndUpdateRecommendations(newRecommendations, recommendations.Except(newRecommendations).ToList());
            _soundComfortRepository.InsertAndUpdateSoundComforts(newSoundComforts, soundComforts.Except(newSoundComforts).ToList());
        }

        /// <summary>
        /// Deletes the patients and documents deleted in the cloud (by their Guid).
        /// </summary>
        public void DeleteFromDb(IList<string> patientIds, IList<string> documentIds)
        {
            _customerRepository.DeleteCustomers(patientIds);
            // A document id can belong to either an audiogram or a recommendation, so the same
            // list goes to both repositories.
            _audiogramRepository.DeleteAudiograms(documentIds);
            _recommendationRepository.DeleteRecommendations(documentIds);
        }

        /// <summary>
        /// Marks pushed records as synced, so that the next sync does not send them again.
        /// </summary>
        public void SetSynced(IList<Customer> customers, IList<Audiogram> audiograms, IList<Recommendation> recommendations, IList<SoundComfort> soundComforts)
        {
            // Pushed records already exist locally, so they are only updated and never inserted.
            MarkSynced(customers, audiograms, recommendations, soundComforts);
            _customerRepository.UpdateCustomers(customers);
            _audiogramRepository.UpdateAudiograms(audiograms);
            _recommendationRepository.UpdateRecommendations(recommendations);
            _soundComfortRepository.UpdateSoundComforts(soundComforts);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// EnumStatus.None is the value that both UpdateDb and SetSynced write to every record they
        /// handle.
        /// </summary>
        private static void MarkSynced(IList<Customer> customers, IList<Audiogram> audiograms, IList<Recommendation> recommendations, IList<SoundComfort> soundComforts)
        {
            foreach (var customer in customers)
            {
                customer.Status = EnumStatus.None;
            }
            foreach (var audiogram in audiograms)
            {
                audiogram.Status = EnumStatus.None;
            }
            foreach (var recommendation in recommendations)
            {
                recommendation.Status = EnumStatus.None;
            }
            foreach (var soundComfort in soundComforts)
            {
                soundComfort.Status = EnumStatus.None;
            }
        }

        #endregion
    }
}
