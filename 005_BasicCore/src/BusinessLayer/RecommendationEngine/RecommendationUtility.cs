/*
 * Answers recommendation queries for a customer or a hearing-instrument name by combining the
 * configured HI brand, brand conversions from CoreUtils, the HI data manager and stored customer
 * records. The HI list and single-HI lookups first turn brands into strings and then query the HI
 * data manager. The customer checks each read one field from the stored customer record.
 * IsPairingDone differs from the rest: it resolves its customer manager from the Autofac container
 * at call time instead of receiving it through the constructor.
 */
using System.Collections.Generic;
using Autofac;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.Utilities;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;

namespace Basic.Core.BusinessLayer.RecommendationEngine
{
    public class RecommendationUtility
    {
        private readonly IConfigurationManager _configurationManager;
        private readonly ICustomerRepository _customerRepository;
        private readonly IHiBrandNameConverter _hiBrandNameConverter;
        private readonly IHiDataManager _hiDataManager;
        /// <summary>
        /// This field is neither readonly nor set by the constructor. ResolveContainerObjects fills
        /// it, so that method must run before the field is used.
        /// </summary>
        private ICustomerDataManager _customerDataManager;
        private readonly CoreUtils _coreUtils;

        public RecommendationUtility(ICustomerRepository customerRepository, IConfigurationManager configurationManager,
            IHiDataManager hiDataManager, IHiBrandNameConverter hiBrandNameConverter, CoreUtils coreUtils)
        {
            _customerRepository = customerRepository;
            _configurationManager = configurationManager;
            _hiDataManager = hiDataManager;
            _hiBrandNameConverter = hiBrandNameConverter;
            _coreUtils = coreUtils;
        }

        public IList<HiDataDto> GetHiList()
        {
            // Two brand strings are passed: the recommendation brand derived from the configured
            // brand, and the configured brand's own string form.
            var configBrand = _configurationManager.GetHiBrand();
            var brand = _coreUtils.GetBrandForRecommendation(configBrand);
            return _hiDataManager.GetHiData(brand.ToString(), _hiBrandNameConverter.ConvertEnumToString(configBrand));
        }

        public HiDataDto GetHiData(string hiName)
        {
            var brand = _coreUtils.GetFoundationAppBrand(hiName);
            // the HI list is stored under the brand GetHiList reads it by (the app brand is set at each start)
            return _hiDataManager.GetHiDataForHi(brand.ToString(), hiName)
                ?? _hiDataManager.GetHiDataForHi(_coreUtils.GetBrandForRecommendation(_configurationManager.GetHiBrand()).ToString(), hiName);
        }

        public EnumEarSide GetCurrentEarSide(string customerId)
        {
            // These lookups expect the customer to exist; a null record from GetCustomer would
            // throw on the property access.
            return _customerRepository.GetCustomer(customerId).CurrentEarSide;
        }

        public bool IsMonaural(string customerId)
        {
            return _customerRepository.GetCustomer(customerId).RecommendationStatus ==
                   EnumRecommendation.MonauralRecommendationGenerated;
        }

        public bool GetIsAudiogramExists(string customerId)
        {
            return _customerRepository.GetCustomer(customerId).IsAudiogramExists;
        }

        public bool IsPairingDone(string customerId, EnumEarSide side)
        {
            ResolveContainerObjects();
            var isPairingDone = false;
            // Only Left and Right are checked; any other side, such as Both or NONE, yields false.
            if (side == EnumEarSide.Left)
            {
                if (_customerDataManager.GetCustomer(customerId).IsLeftEarPairingDone)
                    isPairingDone = true;
            }
            else if (side == EnumEarSide.Right)
            {
                if (_customerDataManager.GetCustomer(customerId).IsRightEarPairingDone)
                    isPairingDone = true;
            }
            return isPairingDone;
        }

        private void ResolveContainerObjects()
        {
            // A fresh lifetime scope is opened on every call and disposed right after the resolve.
            using (var loScope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = loScope.Resolve<ICustomerDataManager>();
            }
        }
    }
}
