/*
 * Backfills identity and audit fields for databases older than 1.1.0. Update parses the stored
 * version and returns true at once when it is 1.1.0 or newer. Otherwise it runs eight table passes
 * in a fixed chain. Each pass reads all rows through its repository and fills an empty Guid from
 * the shared GuidCreator; the five tables with audit fields also get a missing CreatedAt or
 * ModifiedAt set to the current UTC time. Only changed rows are written back, a pass reports
 * failure when the write returns zero or throws, and the first failure stops the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using Basic.Core.DataLayer;

namespace Basic.Core.BusinessLayer.DBUpdater
{
    /// <summary>
    /// Implements IDbUpdater: Update receives the version the database had before the upgrade and
    /// returns false only when a step of this migration failed. True also covers the case where
    /// nothing needed doing.
    /// </summary>
    public class DbUpdater110 : IDbUpdater
    {
        private readonly IAudiogramRepository _audiogramRepository;
        private readonly IConfigurationRepository _configurationRepository;
        private readonly ICustomerRepository _customerRepository;
        /// <summary>
        /// Supplies every new Guid string assigned in the passes below, with one call per row that
        /// lacks a Guid.
        /// </summary>
        private readonly GuidCreator _guidCreator;
        private readonly IHiDataRepository _hiDataRepository;
        private readonly IRecommendationRepository _recommendationRepository;
        private readonly ISoundComfortRepository _soundComfortRepository;

        public DbUpdater110(IHiDataRepository hiDataRepository, GuidCreator guidCreator,
            ISoundComfortRepository soundComfortRepository, IRecommendationRepository recommendationRepository,
            IAudiogramRepository audiogramRepository, ICustomerRepository customerRepository,
            IConfigurationRepository configurationRepository)
        {
            _guidCreator = guidCreator;
            _hiDataRepository = hiDataRepository;
            _soundComfortRepository = soundComfortRepository;
            _recommendationRepository = recommendationRepository;
            _audiogramRepository = audiogramRepository;
            _customerRepository = customerRepository;
            _configurationRepository = configurationRepository;
        }

        /// <summary>
        /// previousDbVersion must be a string System.Version can parse, otherwise the Version
        /// constructor throws and the exception leaves this method. Example: "1.0.5" compares below
        /// "1.1.0", so all passes run; "1.1.0" or "2.0.0" compare equal or higher, and the method
        /// returns true without touching any table.
        /// </summary>
        public bool Update(string previousDbVersion)
        {
            var previousVersion = new Version(previousDbVersion);
            var version110 = new Version("1.1.0");

            if (previousVersion.CompareTo(version110) >= 0)
            {
                return true;
            }

            // The && chain runs the passes in this order and stops at the first one that returns
            // false, so the passes after it do not run in that call.
            return UpdateConfigurationTable()
                   && UpdateCustomers()
                   && UpdateAudiograms()
                   && UpdateRecommendations()
                   && UpdateSoundComforts()
                   && UpdateHiData()
                   && UpdateFrequencyData()
                   && UpdateClusterData();
        }

        /// <summary>
        /// Gives every cluster row without a Guid a new one. Rows that already have a Guid are
        /// neither changed nor written, so running the pass again on an updated table writes
        /// nothing and returns true.
        /// </summary>
        private bool UpdateClusterData()
        {
            var itemsToUpdate = new List<Cluster>();
            var items = _hiDataRepository.GetClusterData();
            // A null or empty result counts as success, since there is nothing to migrate.
            if (items == null || !items.Any())
            {
                return true;
            }

            // The filter tests Guid before the body assigns it, so each row is picked at most
            // once. The objects returned by the repository are changed in place and then handed
            // back for the write.
            foreach (
                var cluster in
                    items.Where(
                        cluster => string.IsNullOrEmpty(cluster.Guid)))
            {
                cluster.Guid = _guidCreator.GetGuid();
                itemsToUpdate.Add(cluster);
            }

            // When every row already has a Guid no write is issued, so a zero row count from an
            // empty update cannot be read as failure.
            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                // The repository's return value is read as the number of rows written; zero is
                // reported as failure, as is any exception caught below.
                if (_hiDataRepository.UpdateClusterData(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Exceptions become a false result, so the caller's && chain stops instead of the
                // exception propagating.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same Guid-only pass as UpdateClusterData, applied to frequency rows read and written
        /// through _hiDataRepository.
        /// </summary>
        private bool UpdateFrequencyData()
        {
            var itemsToUpdate = new List<Frequency>();
            var items = _hiDataRepository.GetFrequencyData();
            if (items == null || !items.Any())
            {
                return true;
            }

            foreach (
                var frequency in
                    items.Where(
                        frequency => string.IsNullOrEmpty(frequency.Guid)))
            {
                frequency.Guid = _guidCreator.GetGuid();
                itemsToUpdate.Add(frequency);
            }

            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                if (_hiDataRepository.UpdateFreqData(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same Guid-only pass for HiData rows; timestamps are not touched here.
        /// </summary>
        private bool UpdateHiData()
        {
            var itemsToUpdate = new List<HiData>();
            var items = _hiDataRepository.GetHiData();
            if (items == null || !items.Any())
            {
                return true;
            }

            foreach (
                var hiData in
                    items.Where(
                        hiData => string.IsNullOrEmpty(hiData.Guid)))
            {
                hiData.Guid = _guidCreator.GetGuid();
                itemsToUpdate.Add(hiData);
            }

            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                if (_hiDataRepository.UpdateHiData(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the Guid-only passes, each row is checked for three gaps: empty Guid, missing
        /// CreatedAt and missing ModifiedAt. A row is queued once even if it lacked all three, and
        /// rows with nothing missing are skipped. Example: a row with a Guid and a CreatedAt but a
        /// null ModifiedAt gets only ModifiedAt set, and is then written.
        /// </summary>
        private bool UpdateSoundComforts()
        {
            var itemsToUpdate = new List<SoundComfort>();
            var soundComforts = _soundComfortRepository.GetSoundComforts();
            if (soundComforts == null || !soundComforts.Any())
            {
                return true;
            }

            foreach (var soundComfort in soundComforts)
            {
                var hasChanged = false;
                if (string.IsNullOrEmpty(soundComfort.Guid))
                {
                    soundComfort.Guid = _guidCreator.GetGuid();
                    hasChanged = true;
                }

                // CreatedAt and ModifiedAt each read DateTime.UtcNow separately, so a row that
                // lacked both can end up with two slightly different timestamps.
                if (!soundComfort.CreatedAt.HasValue)
                {
                    soundComfort.CreatedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (!soundComfort.ModifiedAt.HasValue)
                {
                    soundComfort.ModifiedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                // hasChanged keeps untouched rows out of the write, so the returned count covers
                // only backfilled rows.
                if (hasChanged)
                {
                    itemsToUpdate.Add(soundComfort);
                }
            }

            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                if (_soundComfortRepository.UpdateSoundComforts(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recommendation rows get the same Guid, CreatedAt and ModifiedAt backfill as
        /// UpdateSoundComforts.
        /// </summary>
        private bool UpdateRecommendations()
        {
            var itemsToUpdate = new List<Recommendation>();
            var recommendations = _recommendationRepository.GetRecommendations();
            if (recommendations == null || !recommendations.Any())
            {
                return true;
            }

            foreach (var recommendation in recommendations)
            {
                var hasChanged = false;
                if (string.IsNullOrEmpty(recommendation.Guid))
                {
                    recommendation.Guid = _guidCreator.GetGuid();
                    hasChanged = true;
                }

                if (!recommendation.CreatedAt.HasValue)
                {
                    recommendation.CreatedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (!recommendation.ModifiedAt.HasValue)
                {
                    recommendation.ModifiedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (hasChanged)
                {
                    itemsToUpdate.Add(recommendation);
                }
            }

            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                if (_recommendationRepository.UpdateRecommendations(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same three-field backfill for audiogram rows.
        /// </summary>
        private bool UpdateAudiograms()
        {
            var itemsToUpdate = new List<Audiogram>();
            var audiograms = _audiogramRepository.GetAudiograms();
            if (audiograms == null || !audiograms.Any())
            {
                return true;
            }

            foreach (var audiogram in audiograms)
            {
                var hasChanged = false;
                if (string.IsNullOrEmpty(audiogram.Guid))
                {
                    audiogram.Guid = _guidCreator.GetGuid();
                    hasChanged = true;
                }

                if (!audiogram.CreatedAt.HasValue)
                {
                    audiogram.CreatedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (!audiogram.ModifiedAt.HasValue)
                {
                    audiogram.ModifiedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (hasChanged)
                {
                    itemsToUpdate.Add(audiogram);
                }
            }

            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                if (_audiogramRepository.UpdateAudiograms(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same three-field backfill for customer rows. This pass runs second, right after the
        /// configuration pass.
        /// </summary>
        private bool UpdateCustomers()
        {
            var itemsToUpdate = new List<Customer>();
            var customers = _customerRepository.GetCustomers();
            if (customers == null || !customers.Any())
            {
                return true;
            }

            foreach (var customer in customers)
            {
                var hasChanged = false;
                if (string.IsNullOrEmpty(customer.Guid))
                {
                    customer.Guid = _guidCreator.GetGuid();
                    hasChanged = true;
                }

                if (!customer.CreatedAt.HasValue)
                {
                    customer.CreatedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (!customer.ModifiedAt.HasValue)
                {
                    customer.ModifiedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (hasChanged)
                {
                    itemsToUpdate.Add(customer);
                }
            }

            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                if (_customerRepository.UpdateCustomers(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Configuration rows get the same three-field backfill. This is the first pass Update
        /// runs, so a failure here leaves every other table untouched by this updater.
        /// </summary>
        private bool UpdateConfigurationTable()
        {
            var itemsToUpdate = new List<DataStructures.Configuration>();
            var configurations = _configurationRepository.GetConfigurations();
            if (configurations == null || !configurations.Any())
            {
                return true;
            }

            foreach (var configuration in configurations)
            {
                var hasChanged = false;
                if (string.IsNullOrEmpty(configuration.Guid))
                {
                    configuration.Guid = _guidCreator.GetGuid();
                    hasChanged = true;
                }

                if (!configuration.CreatedAt.HasValue)
                {
                    configuration.CreatedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (!configuration.ModifiedAt.HasValue)
                {
                    configuration.ModifiedAt = DateTime.UtcNow;
                    hasChanged = true;
                }

                if (hasChanged)
                {
                    itemsToUpdate.Add(configuration);
                }
            }

            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                // UpdateConfiguration is the repository's batch write for configuration rows; zero
                // rows written counts as failure.
                if (_configurationRepository.UpdateConfiguration(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
