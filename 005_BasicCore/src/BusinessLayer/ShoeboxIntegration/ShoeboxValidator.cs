/*
 * Decides whether a mapped shoebox data set can be used and patches it in place. A set missing its
 * shoebox, customer, shoebox id or any usable audiogram is rejected with null. Otherwise a missing
 * ear gets an empty audiogram with only its side set, null names become empty strings, and the
 * same object is returned.
 */
#region "Namespaces"

using System;
using System.Runtime.CompilerServices;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.AudiogramValidation;
using MobileFitting.Core.BusinessLayer.Configuration;

#endregion "Namespaces"

namespace Basic.Core.BusinessLayer.ShoeboxIntegration
{
    #region "Public Class : ShoeboxValidator"

    /// <summary>
    /// Class for validating Shoebox data.
    /// </summary>
    public class ShoeboxValidator
    {
        #region "Public Methods"

        /// <summary>
        /// Method to check the completeness of Customer details, to set them to a suitable required structure and return complete data.
        /// </summary>
        /// <param name="shoeboxIntegratedData">input ShoeboxIntegratedData object</param>
        /// <returns>object with suitable Customer Structure</returns>
        public ShoeboxIntegratedData ValidateShoeboxDataSet(ShoeboxIntegratedData shoeboxIntegratedData, [CallerMemberName] string memberName = "",
                                                 [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            try
            {
                // Short-circuiting means IsValidAudiogram only sees an array with at least one
                // non-null ear; an array shorter than two throws and is caught below as null.
                if (shoeboxIntegratedData.Shoebox == null || shoeboxIntegratedData.Customer == null || string.IsNullOrEmpty(shoeboxIntegratedData.Shoebox.ShoeboxId)
                    || shoeboxIntegratedData.Audiograms == null || ((shoeboxIntegratedData.Audiograms[0] == null && shoeboxIntegratedData.Audiograms[1] == null) || !IsValidAudiogram(shoeboxIntegratedData.Audiograms)))
                {
                    return null;
                }
                // Placeholders are added only after validation, so a blank ear is never judged as
                // default or invalid, and later stages always find both slots filled.
                shoeboxIntegratedData.Audiograms[0] = shoeboxIntegratedData.Audiograms[0] ?? new Audiogram() { EarSide = EnumEarSide.Left };
                shoeboxIntegratedData.Audiograms[1] = shoeboxIntegratedData.Audiograms[1] ?? new Audiogram() { EarSide = EnumEarSide.Right };
                shoeboxIntegratedData.Customer = ValidateCustomer(shoeboxIntegratedData.Customer);
                return shoeboxIntegratedData;
            }
            catch (Exception e)
            {
                AppCenterTracker.TrackHandledException(e, "ShoeboxIntegration", "Shoebox data validation failed.", memberName, sourceFilePath, sourceLineNumber);
                return null;
            }
        }

        /// <summary>
        /// Only null names are replaced with empty strings; other fields pass through unchanged on
        /// the same object.
        /// </summary>
        private Customer ValidateCustomer(Customer newCustomer)
        {
            newCustomer.FirstName = newCustomer.FirstName ?? string.Empty;
            newCustomer.LastName = newCustomer.LastName ?? string.Empty;

            return newCustomer;
        }

        /// <summary>
        /// False when both ears count as default, or when an ear that is present and not default
        /// fails the shoebox check; for example a default left with a valid right passes, while a
        /// non-default left that fails the check is rejected whatever the right holds.
        /// </summary>
        private bool IsValidAudiogram(Audiogram[] newAudiograms)
        {
            var isLeftEarAudiogramDefault = AudiogramValidator.IsDefaultAudiogram(newAudiograms[0]);
            var isRightEarAudiogramDefault = AudiogramValidator.IsDefaultAudiogram(newAudiograms[1]);

            if ((isLeftEarAudiogramDefault && isRightEarAudiogramDefault) ||
               (!isLeftEarAudiogramDefault && newAudiograms[0] != null && AudiogramValidator.IsInvalidShoeboxAudiogram(newAudiograms[0])) ||
               (!isRightEarAudiogramDefault && newAudiograms[1] != null && AudiogramValidator.IsInvalidShoeboxAudiogram(newAudiograms[1])))
            {
                return false;
            }

            return true;
        }

        #endregion "Public Methods"
    }

    #endregion "Public Class : ShoeboxValidator"
}
