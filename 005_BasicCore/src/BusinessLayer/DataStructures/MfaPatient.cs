/*
 * Holds the app's per-customer state that is carried in the cloud's MFAPatient document: the
 * recommendation status, the audiogram flag, the per-ear fitting and pairing flags, the ear sides
 * and the pairing addresses.
 */
using MobileFitting.Core.BusinessLayer.RecommendationEngine;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The payload of a patient's "MFAPatient" document: the app's state of the customer.
    /// </summary>
    public class MfaPatient
    {
        /// <summary>
        /// Customer's ear-side defaults are not set here, so a new object starts every enum at its
        /// zero value.
        /// </summary>
        public EnumRecommendation recommendationStatus { get; set; }

        public bool isAudiogramExists { get; set; }

        public bool isLeftEarFittingDone { get; set; }

        public bool isRightEarFittingDone { get; set; }

        public bool isLeftEarPairingDone { get; set; }

        public bool isRightEarPairingDone { get; set; }

        public EnumEarSide CurrentEarSide { get; set; }

        public EnumEarSide lastPairedEarSide { get; set; }

        public EnumEarSide lastSwitchedOffEarSide { get; set; }

        public byte leftPairingAddress { get; set; }

        public byte rightPairingAddress { get; set; }

        public string lastPairingTimeStamp { get; set; }
    }
}
