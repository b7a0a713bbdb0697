/*
 * Migrates a database coming from exactly 3.0.2. The version check is a plain string match, so any
 * other previous version, lower or higher, returns true untouched. The migration first rewrites
 * ear sides: records stored for both ears become left-ear records, or are deleted when the
 * customer already has a left-ear record of that kind, and customers who own relabelled audiograms
 * get their ear-side fields remapped. It then enables every HiData row, remaps the stored language
 * and copies the result into the foundation configuration. The steps run in a fixed && chain, and
 * the first false stops the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Configuration;
using EnumEarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;
using EnumLanguage = Foundation.Core.BusinessLayer.Configuration.EnumLanguage;

namespace Basic.Core.BusinessLayer.DBUpdater
{
    public class DbUpdater303 : IDbUpdater
    {
        private readonly IAudiogramRepository _audiogramRepository;
        private readonly ICustomerRepository _customerRepository;
        private readonly IRecommendationRepository _recommendationRepository;
        private readonly ISoundComfortRepository _soundComfortRepository;
        private readonly IHiDataRepository _hiDataRepository;
        private readonly IConfigurationManager _configurationManager;
        private readonly IFoundationConfigurationManager _foundationConfigurationManager;

        public DbUpdater303(
            ISoundComfortRepository soundComfortRepository, 
            IRecommendationRepository recommendationRepository, 
            IAudiogramRepository audiogramRepository,  
            ICustomerRepository customerRepository,
            IConfigurationManager configurationManager,
            IFoundationConfigurationManager foundationConfigurationManager,
            IHiDataRepository hiDataRepository)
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
            // Exact string match: "3.0.1" and "3.0.3" both return true here without running
            // anything.
            if (previousDbVersion != "3.0.2")
            {
                return true;
            }

            // UpdateFoundationLanguge must come after UpdateConfiguration because it copies
            // whatever GetLanguage returns, so it picks up the remapped value; swapping the two
            // would copy the old language.
            return UpdateEarSide() && UpdateHiData() && UpdateConfiguration() && UpdateFoundationLanguge();
        }

        /// <summary>
        /// Audiograms and their customers go first, then recommendations, then sound comforts. Each
        /// pass handles only its own records, and they share no state.
        /// </summary>
        private bool UpdateEarSide()
        {
            return UpdateCustomersAndAudiograms() && UpdateRecommendations() && UpdateSoundComforts();
        }

        /// <summary>
        /// For each BothEars audiogram, the pass checks whether the customer already has a Left
        /// audiogram. If so, the BothEars one is deleted at once inside the loop, independent of
        /// the later batch write. Otherwise it is relabelled Left and queued. Example: a customer
        /// with both a BothEars and a Left audiogram loses the BothEars one; a customer with only
        /// BothEars ends up with a Left audiogram.
        /// </summary>
        private bool UpdateCustomersAndAudiograms()
        {
            var itemsToUpdate = new List<Audiogram>();
            var audiograms = _audiogramRepository.GetAudiograms();
            if (audiograms == null || !audiograms.Any())
            {
                return true;
            }

            foreach (var audiogram in audiograms)
            {
                if (audiogram.EarSide == EnumEarSide.BothEars)
                {
                    var left = _audiogramRepository.GetAudiogram(audiogram.CustomerId, EnumEarSide.Left);
                    if (left != null)
                    {
                        _audiogramRepository.DeleteAudiogram(audiogram.CustomerId, EnumEarSide.BothEars);
                    }
                    else
                    {
                        audiogram.EarSide = EnumEarSide.Left;
                        itemsToUpdate.Add(audiogram);
                    }
                }
            }

            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            // Customers are remapped before the audiograms are written, and only those whose
            // audiogram was relabelled; a customer whose BothEars audiogram was deleted keeps its
            // ear-side fields. Distinct matters because EarSideMapper is not idempotent: remapping
            // a customer twice would turn BothEars into Left and then into Right.
            if (!UpdateCustomers(itemsToUpdate.Select(x => x.CustomerId).Distinct()))
            {
                return false;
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
        /// Loads each customer by id, passes its three ear-side fields through EarSideMapper and
        /// writes all found customers in one batch. Ids with no customer are skipped, and if none
        /// are found the method returns true without writing.
        /// </summary>
        private bool UpdateCustomers(IEnumerable<string> customerIds)
        {
            var customers = new List<Customer>();
            if (customerIds == null || !customerIds.Any())
            {
                return true;
            }

            foreach (var customerId in customerIds)
            {
                var customer = _customerRepository.GetCustomer(customerId);
                if (customer != null)
                {
                    customer.CurrentEarSide = EarSideMapper(customer.CurrentEarSide);
                    customer.LastPairedEarSide = EarSideMapper(customer.LastPairedEarSide);
                    customer.LastSwitchedOffEarSide = EarSideMapper(customer.LastSwitchedOffEarSide);
                    customers.Add(customer);
                }
            }

            if (customers.Count == 0)
            {
                return true;
            }

            try
            {
                if (_customerRepository.UpdateCustomers(customers) == 0)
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
        /// Same BothEars handling as for audiograms, applied to recommendations, but no customer
        /// fields are touched here. Example: a customer with a BothEars and a Left recommendation
        /// loses the BothEars one.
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
                if (recommendation.EarSide == EnumEarSide.BothEars)
                {
                    var left = _recommendationRepository.GetRecommendation(recommendation.CustomerId, EnumEarSide.Left);
                    if (left != null)
                    {
                        _recommendationRepository.DeleteRecommendation(recommendation.CustomerId, EnumEarSide.BothEars);
                    }
                    else
                    {
                        recommendation.EarSide = EnumEarSide.Left;
                        itemsToUpdate.Add(recommendation);
                    }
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
        /// Same BothEars-to-Left rule for sound comfort records.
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
                if (soundComfort.EarSide == EnumEarSide.BothEars)
                {
                    var left = _soundComfortRepository.GetSoundComfort(soundComfort.CustomerId, EnumEarSide.Left);
                    if (left != null)
                    {
                        _soundComfortRepository.DeleteSoundComfort(soundComfort.CustomerId, EnumEarSide.BothEars);
                    }
                    else
                    {
                        soundComfort.EarSide = EnumEarSide.Left;
                        itemsToUpdate.Add(soundComfort);
                    }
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
        /// Sets HIEnabled to true on every HiData row, whatever its current value, and writes the
        /// whole set. A zero count or an exception counts as failure.
        /// </summary>
        private bool UpdateHiData()
        {
            var hiData = _hiDataRepository.GetHiData();
            if (hiData == null || !hiData.Any())
            {
                return true;
            }

            foreach (var hi in hiData)
            {
                hi.HIEnabled = true;
            }

            try
            {
                if (_hiDataRepository.UpdateHiData(hiData) == 0)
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
        /// Reads the stored language, passes it through LanguageMapper and stores the result.
        /// Returns true whatever SetLanguage does, so this step never stops the chain.
        /// </summary>
        private bool UpdateConfiguration()
        {
            var language = _configurationManager.GetLanguage();
            _configurationManager.SetLanguage(LanguageMapper(language));
            return true;
        }

        /// <summary>
        /// Copies the language as it stands after UpdateConfiguration into the foundation
        /// configuration and marks it initialized. Always returns true.
        /// </summary>
        private bool UpdateFoundationLanguge()
        {
            _foundationConfigurationManager.Language = _configurationManager.GetLanguage();
            _foundationConfigurationManager.IsLanguageInitialized = true;
            return true;
        }

        /// <summary>
        /// Maps seven language members each to a different member and returns every other value
        /// unchanged. The mapping is meant to be applied once: Polish becomes Latvian while Latvian
        /// becomes Latvian404, so a second pass would move a migrated Polish value on again.
        /// </summary>
        private EnumLanguage LanguageMapper(EnumLanguage enumLanguage)
        {
            switch (enumLanguage)
            {
                case EnumLanguage.Czech:
                    return EnumLanguage.Czech404;
                case EnumLanguage.Polish:
                    return EnumLanguage.Latvian;
                case EnumLanguage.Norwegian:
                    return EnumLanguage.Norwegian404;
                case EnumLanguage.Swedish:
                    return EnumLanguage.Polish;
                case EnumLanguage.Finnish:
                    return EnumLanguage.Norwegian;
                case EnumLanguage.Danish:
                    return EnumLanguage.Swedish;
                case EnumLanguage.Latvian:
                    return EnumLanguage.Latvian404;
                default:
                    return enumLanguage;
            }
        }

        /// <summary>
        /// Left maps to Right and BothEars maps to Left; any other value, including Right, is
        /// returned unchanged. Example: a customer with CurrentEarSide Left and LastPairedEarSide
        /// BothEars ends up with Right and Left.
        /// </summary>
        private EnumEarSide EarSideMapper(EnumEarSide earSide)
        {
            switch (earSide)
            {
                case EnumEarSide.Left:
                    return EnumEarSide.Right;
                case EnumEarSide.BothEars:
                    return EnumEarSide.Left;
                default:
                    return earSide;
            }
        }
    }
}
