/*
 * Holds one customer as an SQLite row keyed by a string id. It carries personal data, whether an
 * audiogram exists, the recommendation status, and the pairing and fitting progress of each ear.
 * Status is set to EnumStatus.None by the cloud sync once the record has been pushed or pulled.
 */
using System;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A customer of the hearing-care shop (table Customer).
    /// </summary>
    public class Customer : CommonBase
    {
        /// <summary>
        /// Without AutoIncrement, the writing code must fill in the id, and saving a second object
        /// with the same id targets the same row.
        /// </summary>
        [PrimaryKey]
        public string CustomerId { get; set; }

        public EnumStatus Status { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public DateTime DateOfBirth { get; set; }

        public DateTime CreationDate { get; set; }

        public string Notes { get; set; }

        public string EmailId { get; set; }

        public string MobileNumber { get; set; }

        public int Age { get; set; }

        /// <summary>
        /// True when a clinical audiogram was entered, false when the in-app hearing test made it.
        /// </summary>
        public bool IsAudiogramExists { get; set; }

        public EnumRecommendation RecommendationStatus { get; set; }

        public EnumEarSide CurrentEarSide { get; set; }

        /// <summary>
        /// Starts as EnumEarSide.None only for objects built in code; a row read back gets its
        /// stored value.
        /// </summary>
        public EnumEarSide LastPairedEarSide { get; set; } = EnumEarSide.None;

        public EnumEarSide LastSwitchedOffEarSide { get; set; } = EnumEarSide.None;

        public bool IsLeftEarPairingDone { get; set; }

        public bool IsRightEarPairingDone { get; set; }

        public bool IsLeftEarFittingDone { get; set; }

        public bool IsRightEarFittingDone { get; set; }

        /// <summary>
        /// A single byte per ear, so each pairing address lies in the range 0 to 255.
        /// </summary>
        public byte LeftPairingAddress { get; set; }

        public byte RightPairingAddress { get; set; }

        public string LastPairingTimeStamp { get; set; }
    }
}
