/*
 * Turns decrypted JSON text into a ShoeboxIntegratedData holding a Customer, a Shoebox record and
 * a left/right pair of audiograms. Integrate runs the stages in a fixed order: deserialize into
 * ShoeboxData, map participant and result fields, let ShoeboxValidator check and patch the set,
 * then hand it to MergeShoeboxData, whose return value is the result. Each method with a try block
 * reports exceptions through AppCenterTracker and returns null, so null is the only failure signal
 * a caller sees. The class keeps no mutable state beyond its four injected collaborators.
 */
#region "Namespaces"

using System;
using System.Runtime.CompilerServices;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Shoebox;
using MobileFitting.Core.BusinessLayer.Shoebox;
using MobileFitting.Core.ServiceAccessLayer.CloudDataExchange;
using Shoebox = Basic.Core.BusinessLayer.DataStructures.Shoebox;

#endregion "Namespaces"

namespace Basic.Core.BusinessLayer.ShoeboxIntegration
{
    #region "Public class : ShoeboxIntergrator"

    /// <summary>
    /// Class for integrating shoebox data to application side data structure.
    /// </summary>
    public class ShoeboxIntergrator
    {
        #region "Members"

        /// <summary>
        /// Parses the decrypted text into ShoeboxData; only Integrate uses it.
        /// </summary>
        private readonly IJsonSerializerDeserializer _jsonSerializerDeserializer;
        /// <summary>
        /// Checks and patches the mapped set; a null from it stops Integrate before merging.
        /// </summary>
        private readonly ShoeboxValidator _shoeboxValidator;
        /// <summary>
        /// Reads the raw result for a hearing test type into per-ear values, which
        /// GetDeserializedAudiogram takes as index 0 for left and index 1 for right.
        /// </summary>
        private readonly AudiogramResultDeserialization _audiogramResultDeserialization;
        /// <summary>
        /// Last stage of Integrate; what it returns is what callers receive.
        /// </summary>
        private readonly MergeShoeboxData _mergeShoeboxData;

        #endregion "Members"

        #region "Constructor"

        /// <summary>
        /// ShoeboxIntegrator Constructor
        /// </summary>
        public ShoeboxIntergrator(IJsonSerializerDeserializer jsonSerializerDeserializer, ShoeboxValidator shoeboxValidator,
                                         AudiogramResultDeserialization audiogramResultDeserialization, MergeShoeboxData mergeShoeboxData)
        {
            // Collaborators are kept as passed and never replaced, so one instance can serve
            // repeated calls.
            _jsonSerializerDeserializer = jsonSerializerDeserializer;
            _shoeboxValidator = shoeboxValidator;
            _audiogramResultDeserialization = audiogramResultDeserialization;
            _mergeShoeboxData = mergeShoeboxData;
        }

        #endregion "Constructor"

        #region "Public methods"

        /// <summary>
        /// Method which will deserialize, map deserialized shoebox data to Application side data structure(Audiogram / Customer) and validate.
        /// </summary>
        /// <param name="decryptedJson">input decrypted json</param>
        /// <returns>ShoeboxIntegratedData Structure object</returns>
        public ShoeboxIntegratedData Integrate(string decryptedJson, [CallerMemberName] string memberName = "",
                                                 [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Any exception from the stages below is reported with the caller-info values and
            // becomes null, so callers need only a null check.
            try
            {
                var deserializedShoeboxJson = _jsonSerializerDeserializer.DeserializeData<ShoeboxData>(decryptedJson);
                // Null from the deserializer means the text did not yield a ShoeboxData, so
                // mapping is skipped.
                if (deserializedShoeboxJson == null)
                {
                    return null;
                }

                // Mapping returns null when participant or result is missing; the validator
                // returns null when its checks fail or throw, so the check below covers both.
                var shoeboxIntegratedData = MapShoeboxDataToAppData(deserializedShoeboxJson);
                shoeboxIntegratedData = _shoeboxValidator.ValidateShoeboxDataSet(shoeboxIntegratedData);
                if (shoeboxIntegratedData == null)
                {
                    return null;
                }

                // Merge runs only on a validated set, so both ear slots are filled and names are
                // not null.
                shoeboxIntegratedData = _mergeShoeboxData.GetShoeBoxDataAndMerge(shoeboxIntegratedData);
                return shoeboxIntegratedData;
            }
            catch (Exception e)
            {
                AppCenterTracker.TrackHandledException(e, "ShoeboxIntegration", "Integrate Method", memberName, sourceFilePath, sourceLineNumber);
                return null;
            }
        }

        /// <summary>
        /// Maps Shoebox Data and returns Shoebox Integrated Data Structures.
        /// </summary>
        /// <param name="shoeboxData">input ShoeboxData object</param>
        /// <returns>ShoeboxIntegratedData object</returns>
        public ShoeboxIntegratedData MapShoeboxDataToAppData(ShoeboxData shoeboxData, [CallerMemberName] string memberName = "",
                                                 [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Exceptions, such as from a null shoeboxData argument, are logged with this method's
            // message and give null.
            try
            {
                // Without participant there is no customer or shoebox id, and without result no
                // audiogram; either gives null rather than a half-filled set.
                if (shoeboxData.participant == null || shoeboxData.result == null)
                {
                    return null;
                }

                var newCustomer = new Customer();
                var newShoeboxData = new Shoebox();
                var audiograms = new Audiogram[2];

                // The participant id becomes the shoebox id, which the validator requires to be
                // non-empty.
                newShoeboxData.ShoeboxId = shoeboxData.participant.id;
                newCustomer.FirstName = shoeboxData.participant.firstName;
                newCustomer.LastName = shoeboxData.participant.lastName;
                newCustomer.MobileNumber = shoeboxData.participant.phoneNumber;
                newCustomer.EmailId = shoeboxData.participant.email;
                // Set unconditionally here; in Integrate a set whose audiograms are missing or
                // unusable is discarded by the validator, so the flag only reaches merging
                // alongside audiogram data.
                newCustomer.IsAudiogramExists = true;
                // If resultType is null or matches no member name or numeric value, TryParse
                // returns false and hearingTestType keeps the enum's default value, which is still
                // passed on.
                Enum.TryParse(shoeboxData.resultType, out EnumHearingTestType hearingTestType);

                newShoeboxData.SenderId = shoeboxData.senderId;
                newShoeboxData.CreatedBy = shoeboxData.createdBy;
                // May be null when the result cannot be read; the set is still returned and the
                // validator rejects it.
                audiograms = GetDeserializedAudiogram(shoeboxData, hearingTestType);

                return new ShoeboxIntegratedData
                {
                    Customer = newCustomer,
                    Audiograms = audiograms,
                    Shoebox = newShoeboxData
                };
            }
            catch (Exception e)
            {
                AppCenterTracker.TrackHandledException(e, "ShoeboxIntegration", "Mapping to App Data Structures failed.", memberName, sourceFilePath, sourceLineNumber);
                return null;
            }
        }

        /// <summary>
        /// Builds a two-slot array, left then right; a slot is null when that ear has no data, and
        /// the whole array is null when deserialization yields nothing or throws.
        /// </summary>
        private Audiogram[] GetDeserializedAudiogram(ShoeboxData shoeboxData, EnumHearingTestType hearingTestType, [CallerMemberName] string memberName = "",
                                                 [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            try
            {
                // The test type decides how the result is read, so a resultType that failed to
                // parse reaches here as the enum default.
                var deserializedAudiogram = _audiogramResultDeserialization.Deserialize(hearingTestType, shoeboxData.result);
                if (deserializedAudiogram == null)
                {
                    return null;
                }

                // Computed once and shared, so both ears carry the same ModifiedAt.
                var modifiedAt = ConvertToDateTimeFormat(shoeboxData.createdAt);
                Audiogram leftAudiogram = null;
                Audiogram rightAudiogram = null;

                if (deserializedAudiogram[0] != null)
                {
                    leftAudiogram = new Audiogram()
                    {
                        EarSide = EnumEarSide.Left,
                        HearingTestType = hearingTestType,
                        ModifiedAt = modifiedAt,
                        Frequency500Hz = deserializedAudiogram[0].Frequency500Hz,
                        Frequency1KHz = deserializedAudiogram[0].Frequency1KHz,
                        Frequency2KHz = deserializedAudiogram[0].Frequency2KHz,
                        Frequency4KHz = deserializedAudiogram[0].Frequency4KHz
                    };
                }

                if (deserializedAudiogram[1] != null)
                {
                    rightAudiogram = new Audiogram()
                    {
                        EarSide = EnumEarSide.Right,
                        HearingTestType = hearingTestType,
                        ModifiedAt = modifiedAt,
                        Frequency500Hz = deserializedAudiogram[1].Frequency500Hz,
                        Frequency1KHz = deserializedAudiogram[1].Frequency1KHz,
                        Frequency2KHz = deserializedAudiogram[1].Frequency2KHz,
                        Frequency4KHz = deserializedAudiogram[1].Frequency4KHz
                    };
                }

                // Slot order matters: the validator reads index 0 as left and index 1 as right.
                return new Audiogram[] { leftAudiogram, rightAudiogram };
            }
            catch (Exception e)
            {
                AppCenterTracker.TrackHandledException(e, "ShoeboxIntegration", "Deserializing Audiogram Result failed.", memberName, sourceFilePath, sourceLineNumber);
                return null;
            }
        }

        /// <summary>
        /// Returns the parsed createdAt, or the current UTC time when the string is null or cannot
        /// be parsed; parsing follows the current culture.
        /// </summary>
        private DateTime ConvertToDateTimeFormat(string dateTime)
        {
            var formattedDateTime = DateTime.UtcNow;
            if (dateTime != null)
            {
                // converting the string to DateTime format.
                if (!DateTime.TryParse(dateTime, out formattedDateTime))
                {
                    // TryParse sets the out value to DateTime.MinValue on failure, so the fallback
                    // must be assigned again; text that is not a date gives the current time, not
                    // year 1.
                    formattedDateTime = DateTime.UtcNow;
                }
            }

            return formattedDateTime;
        }

        #endregion "Public methods"
    }

    #endregion "Public class : ShoeboxIntergrator"
}
