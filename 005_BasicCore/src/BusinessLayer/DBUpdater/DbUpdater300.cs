/*
 * Migrates stored data to the 3.0.0 layout when the database version passed in is older. It
 * rewrites ear-side values on customers, audiograms, recommendations and sound comforts, enables
 * every HI data record, remaps the stored language and copies that language into the foundation
 * configuration. Update first checks the version and then chains the private steps with
 * short-circuit &&, so the first step that returns false stops all later ones. Each data step
 * reads all rows through its repository, edits them in place and writes them back in one call. A
 * data step reports failure when the write returns zero or throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.DBUpdater
{
    public class DbUpdater300 : IDbUpdater
    {
        private readonly IAudiogramRepository _audiogramRepository;
        private readonly ICustomerRepository _customerRepository;
        private readonly IRecommendationRepository _recommendationRepository;
        private readonly ISoundComfortRepository _soundComfortRepository;
        private readonly IHiDataRepository _hiDataRepository;
        private readonly IConfigurationManager _configurationManager;
        private readonly IFoundationConfigurationManager _foundationConfigurationManager;

        public DbUpdater300(ISoundComfortRepository soundComfortRepository,
            IRecommendationRepository recommendationRepository, IAudiogramRepository audiogramRepository,
            ICustomerRepository customerRepository, IConfigurationManager configurationManager,
            IFoundationConfigurationManager foundationConfigurationManager, IHiDataRepository hiDataRepository)
        {
            _soundComfortRepository = soundComfortRepository;
            _recommendationRepository = recommendationRepository;
            _audiogramRepository = audiogramRepository;
            _customerRepository = customerRepository;
            _configurationManager = configurationManager;
            _foundationConfigurationManager = foundationConfigurationManager;
            _hiDataRepository = hiDataRepository;
        }

        public bool Update(string previousDbVersion)
        {
            // new Version throws on a null or malformed string, so bad input fails before any step
            // runs. For example, "2.5.1" compares below "3.0.0" and the updates run, while "3.0.0"
            // or "3.2" compares equal or higher and success is reported without touching any data.
            var previousVersion = new Version(previousDbVersion);
            var dbCurrentVersion = new Version("3.0.0");

            if (previousVersion.CompareTo(dbCurrentVersion) >= 0)
            {
                // No DB Update available
                return true;
            }

            // Order matters here: UpdateFoundationLanguge reads the language back and relies on
            // UpdateConfiguration having already remapped it. Steps that succeeded before a
            // failing one keep their writes, since nothing in this method undoes them.
            return UpdateCustomers()
                   && UpdateAudiograms()
                   && UpdateHiData()
                   && UpdateRecommendations()
                   && UpdateSoundComforts()
                   && UpdateConfiguration()
                   && UpdateFoundationLanguge();
        }

        /// <summary>
        /// Sets HIEnabled on each stored record and writes the whole list back. A null or empty
        /// list counts as success without any write.
        /// </summary>
        private bool UpdateHiData()
        {
            var hiDatas = _hiDataRepository.GetHiData();

            // Ignore update when no data is present
            if ((hiDatas == null) || !hiDatas.Any())
                return true;

            foreach (var hiData in hiDatas)
            {
                hiData.HIEnabled = true;
            }

            try
            {
                var result = _hiDataRepository.UpdateHiData(hiDatas);

                // A return of 0 is reported as failure, the same as a thrown exception, which the
                // catch below swallows into false.
                if (result == 0)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes each sound comfort's EarSide through EarSideMapper and saves them all together,
        /// with the same success rules as UpdateHiData.
        /// </summary>
        private bool UpdateSoundComforts()
        {
            var soundComforts = _soundComfortRepository.GetSoundComforts();
            var updatedComforts = new List<SoundComfort>();

            // Ignore update when no data is present
            if ((soundComforts == null) || !soundComforts.Any())
                return true;

            foreach (var soundComfort in soundComforts)
            {
                soundComfort.EarSide = EarSideMapper(soundComfort.EarSide);

                updatedComforts.Add(soundComfort);
            }

            // Ignore update when there is no comfort list
            if (updatedComforts.Count == 0)
                return true;

            try
            {
                var result = _soundComfortRepository.UpdateSoundComforts(updatedComforts);

                if (result == 0)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Remaps the EarSide of every recommendation and saves the full list in one repository
        /// call.
        /// </summary>
        private bool UpdateRecommendations()
        {
            var recommendations = _recommendationRepository.GetRecommendations();
            var updatedRecommendations = new List<Recommendation>();

            // Ignore update when no data is present
            if ((recommendations == null) || !recommendations.Any())
                return true;

            foreach (var recommendation in recommendations)
            {
                recommendation.EarSide = EarSideMapper(recommendation.EarSide);

                updatedRecommendations.Add(recommendation);
            }

            // Ignore update when there is no recommendation init
            if (updatedRecommendations.Count == 0)
                return true;

            try
            {
                var result = _recommendationRepository.UpdateRecommendations(updatedRecommendations);

                if (result == 0)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private bool UpdateAudiograms()
        {
            var audiograms = _audiogramRepository.GetAudiograms();
            var updatedAudiograms = new List<Audiogram>();

            // Ignore update when no data is present
            if ((audiograms == null) || !audiograms.Any())
                return true;

            foreach (var audiogram in audiograms)
            {
                audiogram.EarSide = EarSideMapper(audiogram.EarSide);

                updatedAudiograms.Add(audiogram);
            }

            // Ignore update when there is no audiogram init
            if (updatedAudiograms.Count == 0)
                return true;

            try
            {
                var result = _audiogramRepository.UpdateAudiograms(updatedAudiograms);

                if (result == 0)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A customer carries three ear-side fields, and each is remapped on its own. For example,
        /// CurrentEarSide Both becomes Left while LastPairedEarSide Left becomes NONE on the same
        /// record.
        /// </summary>
        private bool UpdateCustomers()
        {
            var customers = _customerRepository.GetCustomers();
            var updatedCustomers = new List<Customer>();

            // Ignore update when no data is present
            if ((customers == null) || !customers.Any())
                return true;

            foreach (var customer in customers)
            {
                customer.CurrentEarSide = EarSideMapper(customer.CurrentEarSide);
                customer.LastPairedEarSide = EarSideMapper(customer.LastPairedEarSide);
                customer.LastSwitchedOffEarSide = EarSideMapper(customer.LastSwitchedOffEarSide);

                updatedCustomers.Add(customer);
            }

            // Ignore update when there is no customer init
            if (updatedCustomers.Count == 0)
                return true;

            try
            {
                var result = _customerRepository.UpdateCustomers(updatedCustomers);

                if (result == 0)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the mapped form of the current language. It returns true in every case, so this
        /// step never stops the chain.
        /// </summary>
        private bool UpdateConfiguration()
        {
            var lanugage = _configurationManager.GetLanguage();
            _configurationManager.SetLanguage(LanguageMapper(lanugage));

            return true;
        }

        private bool UpdateFoundationLanguge()
        {
            // The language is read from the configuration manager after UpdateConfiguration has
            // written it, so the foundation side receives the remapped value. It is then flagged
            // as initialized.
            _foundationConfigurationManager.Language = _configurationManager.GetLanguage();
            _foundationConfigurationManager.IsLanguageInitialized = true;
            return true;
        }

        /// <summary>
        /// Shifts ear-side values by one step: Left becomes NONE, Both becomes Left, and every
        /// other value, including Right and NONE, passes through unchanged. A single call never
        /// chains, so Both ends as Left, not NONE.
        /// </summary>
        private EnumEarSide EarSideMapper(EnumEarSide earSide)
        {
            switch (earSide)
            {
                case EnumEarSide.Left:
                    return EnumEarSide.NONE;

                case EnumEarSide.Both:
                    return EnumEarSide.Left;

                default:
                    return earSide;
            }
        }

        /// <summary>
        /// Performs a one-step lookup from old to new language values. FI becomes NL here and is
        /// not mapped on to DA within the same call. Values not listed, such as the
        /// country-specific values this method produces, pass through unchanged.
        /// </summary>
        private Foundation.Core.BusinessLayer.Configuration.EnumLanguage LanguageMapper(
            Foundation.Core.BusinessLayer.Configuration.EnumLanguage enumLanguage)
        {
            switch (enumLanguage)
            {
                case Foundation.Core.BusinessLayer.Configuration.EnumLanguage.UK:
                    return Foundation.Core.BusinessLayer.Configuration.EnumLanguage.UKCountryDE;

                case Foundation.Core.BusinessLayer.Configuration.EnumLanguage.NL:
                    return Foundation.Core.BusinessLayer.Configuration.EnumLanguage.DA;

                case Foundation.Core.BusinessLayer.Configuration.EnumLanguage.US:
                    return Foundation.Core.BusinessLayer.Configuration.EnumLanguage.USCountryBE;

                case Foundation.Core.BusinessLayer.Configuration.EnumLanguage.FI:
                    return Foundation.Core.BusinessLayer.Configuration.EnumLanguage.NL;

                case Foundation.Core.BusinessLayer.Configuration.EnumLanguage.FR:
                    return Foundation.Core.BusinessLayer.Configuration.EnumLanguage.US;

                case Foundation.Core.BusinessLayer.Configuration.EnumLanguage.SV:
                    return Foundation.Core.BusinessLayer.Configuration.EnumLanguage.FI;

                case Foundation.Core.BusinessLayer.Configuration.EnumLanguage.DA:
                    return Foundation.Core.BusinessLayer.Configuration.EnumLanguage.DACountryDK;

                default:
                    return enumLanguage;
            }
        }
    }
}
