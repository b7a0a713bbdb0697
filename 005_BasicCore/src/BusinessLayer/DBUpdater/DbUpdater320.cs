/*
 * Migrates stored audiograms to version 3.2.0 by setting each one's HearingTestType from its
 * customer's IsAudiogramExists flag. Update skips the work when the previous version is already
 * 3.2.0 or later. Otherwise it gathers the audiograms of every customer into one list and writes
 * them with a single UpdateAudiograms call. It returns true when there is nothing to change or the
 * write succeeds.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Shoebox;

#endregion

namespace Basic.Core.BusinessLayer.DBUpdater
{
    public class DbUpdater320 : IDbUpdater
    {
        private readonly IAudiogramRepository _audiogramRepository;
        private readonly ICustomerRepository _customerRepository;

        public DbUpdater320(IAudiogramRepository audiogramRepository, ICustomerRepository customerRepository)
        {
            _audiogramRepository = audiogramRepository;
            _customerRepository = customerRepository;
        }

        public bool Update(string previousDbVersion)
        {
            // Throws for an empty or malformed string. For example, "3.1.5" sorts below "3.2.0",
            // so the migration runs, while "3.10" sorts above it. "3.2" also sorts below "3.2.0"
            // because its missing build part counts as lower.
            var previousVersion = new Version(previousDbVersion);
            var version320 = new Version("3.2.0");

            if (previousVersion.CompareTo(version320) >= 0)
            {
                return true;
            }

            return UpdateHearingTestType();
        }

        private bool UpdateHearingTestType()
        {
            IList<Audiogram> filteredAudiograms = new List<Audiogram>();

            IList<Customer> customers = _customerRepository.GetCustomers();
            // Having no customers leaves nothing to migrate, and this counts as success.
            if (customers == null || !customers.Any())
            {
                return true;
            }

            foreach (var customer in customers)
            {
                var audiograms = _audiogramRepository.GetAudiograms(customer.CustomerId);
                if ((audiograms != null) && (audiograms.Count > 0))
                {
                    foreach (var audiogram in audiograms)
                    {
                        // The flag is read per customer, so all of that customer's audiograms get
                        // the same type: Full when it is true, HearingAward when it is false.
                        if (customer.IsAudiogramExists)
                        {
                            audiogram.HearingTestType = EnumHearingTestType.Full;
                        }
                        else
                        {
                            audiogram.HearingTestType = EnumHearingTestType.HearingAward;
                        }
                        filteredAudiograms.Add(audiogram); // filteredAudiograms is a List so we don't worry about null 
                    }
                }

            }

            // update to database
            if (filteredAudiograms.Count == 0)
            {
                return true;
            }

            try
            {
                // A zero result from the repository counts as failure; an exception is swallowed
                // and is also reported as false.
                if (_audiogramRepository.UpdateAudiograms(filteredAudiograms) == 0)
                {
                    return false;
                }
            }
            catch (Exception )
            {
                return false;
            }

            return true;
        }
    }
}
