/*
 * Reconciles incoming shoebox data with what the customer data manager already stores for the same
 * shoebox id. GetShoeBoxDataAndMerge stamps a new customer id on a first-seen shoebox. Otherwise
 * it loads the stored customer and the left and right audiograms and passes them to
 * MergeShoeboxDataSet. Both paths modify and return the incoming object, with Audiograms[0]
 * treated as left and Audiograms[1] as right.
 */
using System;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataLayer;
using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;
using System.Runtime.CompilerServices;

namespace Basic.Core.BusinessLayer.ShoeboxIntegration
{
    public class MergeShoeboxData
    {
        private readonly ICustomerDataManager _customerDataManager;
        private readonly GuidCreator _guidCreator;
        public MergeShoeboxData( ICustomerDataManager customerDataManager, GuidCreator guidCreator)
        {
            _customerDataManager = customerDataManager;
            _guidCreator = guidCreator;
        }

        /// <summary>
        /// The three caller-info parameters are filled from the call site and are used only in the
        /// exception report.
        /// </summary>
        public ShoeboxIntegratedData GetShoeBoxDataAndMerge(ShoeboxIntegratedData shoeboxIntegratedData, [CallerMemberName] String memberName = "", [CallerFilePath] String sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            try
            {
                var existingShoeboxData = _customerDataManager.GetShoeboxDataById(shoeboxIntegratedData.Shoebox.ShoeboxId);
                if (existingShoeboxData == null)
                {
                    // A first-seen shoebox gets a fresh customer id, copied to both audiograms and
                    // the shoebox, so Audiograms needs at least two entries.
                    shoeboxIntegratedData.Customer.CustomerId = _guidCreator.GetGuid();
                    shoeboxIntegratedData.Audiograms[0].CustomerId = shoeboxIntegratedData.Customer.CustomerId;
                    shoeboxIntegratedData.Audiograms[1].CustomerId = shoeboxIntegratedData.Customer.CustomerId;
                    shoeboxIntegratedData.Shoebox.CustomerId = shoeboxIntegratedData.Customer.CustomerId;
                    shoeboxIntegratedData.Customer.CreationDate = DateTime.UtcNow;
                    return shoeboxIntegratedData;
                }

                shoeboxIntegratedData.Customer.CustomerId = existingShoeboxData.CustomerId;
                var existingCustomer = _customerDataManager.GetCustomer(shoeboxIntegratedData.Customer.CustomerId);
                var existingAudiogramLeft = _customerDataManager.GetAudiogram(shoeboxIntegratedData.Customer.CustomerId, EnumEarSide.Left);
                var existingAudiogramRight = _customerDataManager.GetAudiogram(shoeboxIntegratedData.Customer.CustomerId, EnumEarSide.Right);

                return MergeShoeboxDataSet(shoeboxIntegratedData, existingCustomer, existingAudiogramLeft, existingAudiogramRight);
            }

            catch (Exception e)
            {
                // Any failure, such as a missing stored customer or too few audiograms, is
                // reported and becomes a null result, so callers must check for null.
                AppCenterTracker.TrackHandledException(e, "ShoeboxIntegration", "Merge Shoebox and Existing data failed.", memberName, sourceFilePath, sourceLineNumber);
                return null;
            }
        }

        /// <summary>
        /// Throws if existingCustomer is null or Audiograms has fewer than two entries. The catch
        /// above covers this only when the method is reached through GetShoeBoxDataAndMerge.
        /// </summary>
        public ShoeboxIntegratedData MergeShoeboxDataSet(ShoeboxIntegratedData shoeboxIntegratedData, Customer existingCustomer, Audiogram audiogramLeft, Audiogram audiogramRight)
        {
            existingCustomer.FirstName = CheckForValidData(shoeboxIntegratedData.Customer.FirstName, existingCustomer.FirstName);
            existingCustomer.LastName = CheckForValidData(shoeboxIntegratedData.Customer.LastName, existingCustomer.LastName);
            existingCustomer.MobileNumber = CheckForValidData(shoeboxIntegratedData.Customer.MobileNumber, existingCustomer.MobileNumber);
            existingCustomer.EmailId = CheckForValidData(shoeboxIntegratedData.Customer.EmailId, existingCustomer.EmailId);

            // The stored customer object replaces the incoming one, so incoming customer fields
            // beyond the four merged above are dropped.
            shoeboxIntegratedData.Customer = existingCustomer;
            if (audiogramLeft != null)
            {
                // Copying the stored CustomerId, Guid and Id gives the incoming audiogram the
                // stored record's identity. Without a stored audiogram, it gets the customer id
                // and a CreatedAt copied from ModifiedAt.
                shoeboxIntegratedData.Audiograms[0].CustomerId = audiogramLeft.CustomerId;
                shoeboxIntegratedData.Audiograms[0].Guid = audiogramLeft.Guid;
                shoeboxIntegratedData.Audiograms[0].Id = audiogramLeft.Id;
            }
            else
            {
                shoeboxIntegratedData.Audiograms[0].CustomerId = shoeboxIntegratedData.Customer.CustomerId;
                shoeboxIntegratedData.Audiograms[0].CreatedAt = shoeboxIntegratedData.Audiograms[0].ModifiedAt;
            }
            if (audiogramRight != null)
            {
                shoeboxIntegratedData.Audiograms[1].CustomerId = audiogramRight.CustomerId;
                shoeboxIntegratedData.Audiograms[1].Guid = audiogramRight.Guid;
                shoeboxIntegratedData.Audiograms[1].Id = audiogramRight.Id;
            }
            else
            {
                shoeboxIntegratedData.Audiograms[1].CustomerId = shoeboxIntegratedData.Customer.CustomerId;
                shoeboxIntegratedData.Audiograms[1].CreatedAt = shoeboxIntegratedData.Audiograms[1].ModifiedAt;
            }
            return shoeboxIntegratedData;
        }

        public string CheckForValidData(String newValue, String existingValue)
        {
            // A null, empty or whitespace-only new value keeps the existing one; for example, "  "
            // keeps it, while any visible character replaces it.
            return !String.IsNullOrWhiteSpace(newValue) ? newValue : existingValue;
        }
    }


}
