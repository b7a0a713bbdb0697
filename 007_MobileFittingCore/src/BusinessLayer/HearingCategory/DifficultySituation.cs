/*
 * Decides in which everyday listening situations a listener is likely to struggle, based on their
 * audiograms. Each hearing loss type has its own table of minimum thresholds per situation at 500
 * Hz, 1 kHz, 2 kHz and 4 kHz. GetListOfCommonDifficultySituation classifies each ear with
 * HearingLossTypes and picks that type's table through GetThresholdValues. GetDifficultySituation
 * then keeps every situation whose four thresholds the ear meets or exceeds. The findings for the
 * two ears merge into one map from situation to the loss type that produced it, and all shared
 * state is static tables that are only read.
 */
namespace MobileFitting.Core.BusinessLayer.HearingCategory
{
    #region

    using System.Collections.Generic;
    using Configuration;
    using DataStructures.Audiogram;

    #endregion

    /// <summary>
    /// Every member is static, so instances carry no state.
    /// </summary>
    public class DifficultySituation
    {
        #region Class attributes

        /// <summary>
        /// Ski slope table: in each situation the 2 and 4 kHz thresholds sit 20 dB above the 500 Hz
        /// and 1 kHz ones. Tv, Restaurant and Traffic share 20/20/40/40, Music and SpeechMetting
        /// share 25/25/45/45, and Conversation needs the most at 35/35/55/55. Every situation needs
        /// an entry, because the lookup walks the enum values by index.
        /// </summary>
        private static readonly Dictionary<EnumDifficultySituation, Audiogram> SkiSlopeHearingSituationThresoldAudiogram
            = new Dictionary<EnumDifficultySituation, Audiogram>
            {
                {
                    EnumDifficultySituation.Conversation,
                    new Audiogram
                    {
                        Frequency500Hz = 35,
                        Frequency1KHz = 35,
                        Frequency2KHz = 55,
                        Frequency4KHz = 55,
                    }
                },
                {
                    EnumDifficultySituation.Tv,
                    new Audiogram
                    {
                        Frequency500Hz = 20,
                        Frequency1KHz = 20,
                        Frequency2KHz = 40,
                        Frequency4KHz = 40,
                    }
                },
                {
                    EnumDifficultySituation.Music,
                    new Audiogram
                    {
                        Frequency500Hz = 25,
                        Frequency1KHz = 25,
                        Frequency2KHz = 45,
                        Frequency4KHz = 45,
                    }
                },
                {
                    EnumDifficultySituation.SpeechMetting,
                    new Audiogram
                    {
                        Frequency500Hz = 25,
                        Frequency1KHz = 25,
                        Frequency2KHz = 45,
                        Frequency4KHz = 45,
                    }
                },
                {
                    EnumDifficultySituation.Restaurant,
                    new Audiogram
                    {
                        Frequency500Hz = 20,
                        Frequency1KHz = 20,
                        Frequency2KHz = 40,
                        Frequency4KHz = 40
                    }
                },
                {
                    EnumDifficultySituation.Traffic, new Audiogram
                    {
                        Frequency500Hz = 20,
                        Frequency1KHz = 20,
                        Frequency2KHz = 40,
                        Frequency4KHz = 40
                    }
                }
            };

        /// <summary>
        /// High pitch table: thresholds rise toward the high frequencies by 5, 5 and 10 dB. Music
        /// needs the most at 45/50/55/65, Conversation and SpeechMetting share 35/40/45/55, and Tv,
        /// Restaurant and Traffic share 20/25/30/40.
        /// </summary>
        private static readonly Dictionary<EnumDifficultySituation, Audiogram> HighPitchHearingSituationThresoldAudiogram
            = new Dictionary<EnumDifficultySituation, Audiogram>
            {
                {
                    EnumDifficultySituation.Conversation,
                    new Audiogram
                    {
                        Frequency500Hz = 35,
                        Frequency1KHz = 40,
                        Frequency2KHz = 45,
                        Frequency4KHz = 55,
                    }
                },
                {
                    EnumDifficultySituation.Tv,
                    new Audiogram
                    {
                        Frequency500Hz = 20,
                        Frequency1KHz = 25,
                        Frequency2KHz = 30,
                        Frequency4KHz = 40,
                    }
                },
                {
                    EnumDifficultySituation.Music,
                    new Audiogram
                    {
                        Frequency500Hz = 45,
                        Frequency1KHz = 50,
                        Frequency2KHz = 55,
                        Frequency4KHz = 65,
                    }
                },
                {
                    EnumDifficultySituation.SpeechMetting,
                    new Audiogram
                    {
                        Frequency500Hz = 35,
                        Frequency1KHz = 40,
                        Frequency2KHz = 45,
                        Frequency4KHz = 55,
                    }
                },
                {
                    EnumDifficultySituation.Restaurant, new Audiogram
                    {
                        Frequency500Hz = 20,
                        Frequency1KHz = 25,
                        Frequency2KHz = 30,
                        Frequency4KHz = 40
                    }
                },
                {
                    EnumDifficultySituation.Traffic, new Audiogram
                    {
                        Frequency500Hz = 20,
                        Frequency1KHz = 25,
                        Frequency2KHz = 30,
                        Frequency4KHz = 40
                    }
                }
            };

        /// <summary>
        /// Broadband table: one threshold for all four frequencies, 30 dB for Tv, Restaurant and
        /// Traffic, 40 dB for Conversation and SpeechMetting, and 45 dB for Music.
        /// </summary>
        private static readonly Dictionary<EnumDifficultySituation, Audiogram> BroadbandHearingSituationThresoldAudiogram
            = new Dictionary<EnumDifficultySituation, Audiogram>
            {
                {
                    EnumDifficultySituation.Conversation,
                    new Audiogram
                    {
                        Frequency500Hz = 40,
                        Frequency1KHz = 40,
                        Frequency2KHz = 40,
                        Frequency4KHz = 40,
                    }
                },
                {
                    EnumDifficultySituation.Tv,
                    new Audiogram
                    {
                        Frequency500Hz = 30,
                        Frequency1KHz = 30,
                        Frequency2KHz = 30,
                        Frequency4KHz = 30,
                    }
                },
                {
                    EnumDifficultySituation.Music,
                    new Audiogram
                    {
                        Frequency500Hz = 45,
                        Frequency1KHz = 45,
                        Frequency2KHz = 45,
                        Frequency4KHz = 45,
                    }
                },
                {
                    EnumDifficultySituation.SpeechMetting,
                    new Audiogram
                    {
                        Frequency500Hz = 40,
                        Frequency1KHz = 40,
                        Frequency2KHz = 40,
                        Frequency4KHz = 40,
                    }
                },
                {
                    EnumDifficultySituation.Restaurant, new Audiogram
                    {
                        Frequency500Hz = 30,
                        Frequency1KHz = 30,
                        Frequency2KHz = 30,
                        Frequency4KHz = 30
                    }
                },
                {
                    EnumDifficultySituation.Traffic, new Audiogram
                    {
                        Frequency500Hz = 30,
                        Frequency1KHz = 30,
                        Frequency2KHz = 30,
                        Frequency4KHz = 30
                    }
                }
            };

        /// <summary>
        /// Low pitch table: the 2 and 4 kHz thresholds sit 10 dB below the 500 Hz and 1 kHz ones,
        /// with Music highest at 45/45/35/35 and Tv, Restaurant and Traffic lowest at 35/35/25/25.
        /// </summary>
        private static readonly Dictionary<EnumDifficultySituation, Audiogram> LowPitchHearingSituationThresoldAudiogram
            = new Dictionary<EnumDifficultySituation, Audiogram>
            {
                {
                    EnumDifficultySituation.Conversation,
                    new Audiogram
                    {
                        Frequency500Hz = 40,
                        Frequency1KHz = 40,
                        Frequency2KHz = 30,
                        Frequency4KHz = 30,
                    }
                },
                {
                    EnumDifficultySituation.Tv,
                    new Audiogram
                    {
                        Frequency500Hz = 35,
                        Frequency1KHz = 35,
                        Frequency2KHz = 25,
                        Frequency4KHz = 25,
                    }
                },
                {
                    EnumDifficultySituation.Music,
                    new Audiogram
                    {
                        Frequency500Hz = 45,
                        Frequency1KHz = 45,
                        Frequency2KHz = 35,
                        Frequency4KHz = 35,
                    }
                },
                {
                    EnumDifficultySituation.SpeechMetting,
                    new Audiogram
                    {
                        Frequency500Hz = 40,
                        Frequency1KHz = 40,
                        Frequency2KHz = 30,
                        Frequency4KHz = 30,
                    }
                },
                {
                    EnumDifficultySituation.Restaurant, new Audiogram
                    {
                        Frequency500Hz = 35,
                        Frequency1KHz = 35,
                        Frequency2KHz = 25,
                        Frequency4KHz = 25
                    }
                },
                {
                    EnumDifficultySituation.Traffic, new Audiogram
                    {
                        Frequency500Hz = 35,
                        Frequency1KHz = 35,
                        Frequency2KHz = 25,
                        Frequency4KHz = 25
                    }
                }
            };

        #endregion

        #region Private methods

        /// <summary>
        ///     Difficult situation for one impaired ear
        /// </summary>
        /// <param name="hearingLossType"></param>
        /// <param name="audiogram"></param>
        /// <returns></returns>
        private static IList<EnumDifficultySituation> GetDifficultySituation(
            EnumHearingLossType hearingLossType, Audiogram audiogram)
        {
            // Situations come back in enum order, each at most once, because the loop visits each
            // index once.
            IList<EnumDifficultySituation> difficultySituations = new List<EnumDifficultySituation>();
            var dictionary = GetThresholdValues(hearingLossType);
            // Walking 0 to Count-1 and casting to the enum assumes the table's keys are exactly
            // the contiguous values 0 to 5. A missing key would throw KeyNotFoundException, and an
            // appended enum member without a table entry would never be checked.
            for (var i = 0; i < dictionary.Count; i++)
            {
                // Each threshold is an Audiogram whose EarSide, 250 Hz and 8 kHz fields keep their
                // defaults and are never compared.
                var thresholdValue = dictionary[(EnumDifficultySituation) i];
                // All four frequencies must reach the threshold, so one shortfall rules the
                // situation out. An unset -1 value fails every threshold, since all thresholds are
                // at least 20 dB. Example with the ski slope table and 30/30/50/60: Conversation
                // fails at 500 Hz (30 < 35), while Tv, Music, SpeechMetting, Restaurant and
                // Traffic all pass.
                if ((audiogram.Frequency500Hz >= thresholdValue.Frequency500Hz)
                    && (audiogram.Frequency1KHz >= thresholdValue.Frequency1KHz)
                    && (audiogram.Frequency2KHz >= thresholdValue.Frequency2KHz)
                    && (audiogram.Frequency4KHz >= thresholdValue.Frequency4KHz))
                {
                    difficultySituations.Add((EnumDifficultySituation) i);
                }
            }
            // An ear that meets no threshold set yields an empty list, not null.
            return difficultySituations;
        }

        /// <summary>
        ///     get the threshold values wrt hearing loss types
        /// </summary>
        /// <param name="hearingLossType"></param>
        /// <returns></returns>
        private static Dictionary<EnumDifficultySituation, Audiogram> GetThresholdValues(
            EnumHearingLossType hearingLossType)
        {
            // Maps each loss type to its table by reference, so callers read the shared static
            // instances.
            switch (hearingLossType)
            {
                case EnumHearingLossType.SkiSlope:
                    return SkiSlopeHearingSituationThresoldAudiogram;
                case EnumHearingLossType.HighPitch:
                    return HighPitchHearingSituationThresoldAudiogram;
                case EnumHearingLossType.Broadband:
                    return BroadbandHearingSituationThresoldAudiogram;
                case EnumHearingLossType.LowPitch:
                    return LowPitchHearingSituationThresoldAudiogram;
                // Reached only for values outside the four named types, such as an unchecked
                // integer cast; those fall back to the ski slope table.
                default:
                    return SkiSlopeHearingSituationThresoldAudiogram;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     get common difficult situations
        /// </summary>
        /// <returns></returns>
        public static Dictionary<EnumDifficultySituation, EnumHearingLossType> GetListOfCommonDifficultySituation(
            Audiogram leftAudiogram, Audiogram rightAudiogram, bool isRightEarLowerScore = false)
        {
            // Maps each difficult situation to the loss type of the ear that flagged it; when both
            // audiograms are null the map comes back empty.
            var result = new Dictionary<EnumDifficultySituation, EnumHearingLossType>();
            // A null audiogram skips that ear entirely, so input for one ear yields only that
            // ear's situations.
            if (leftAudiogram != null)
            {
                // Get the Filer of the Left Ear
                var hearingLossType = HearingLossTypes.GetHearingLossType(leftAudiogram);
                // The classification from HearingLossTypes alone decides which threshold table
                // this ear is tested against.
                var difficultySitiationsLeft = GetDifficultySituation(hearingLossType, leftAudiogram);
                foreach (var item in difficultySitiationsLeft)
                {
                    // Add cannot collide here, because the map is still empty and
                    // GetDifficultySituation yields each situation only once.
                    result.Add(item, hearingLossType);
                }
            }

            if (rightAudiogram != null)
            {
                // Get the Filer of the Right Ear
                var hearingLossType = HearingLossTypes.GetHearingLossType(rightAudiogram);
                var difficultySitiationsRight = GetDifficultySituation(hearingLossType, rightAudiogram);
                foreach (var item in difficultySitiationsRight)
                {
                    if (result.ContainsKey(item))
                    {
                        // When both ears flag a situation, the left ear's loss type stays unless
                        // isRightEarLowerScore is true. Example: the left ear is ski slope and
                        // flags Tv, and the right ear is broadband and flags Tv and Music. The
                        // result maps Tv to SkiSlope and Music to Broadband, or maps Tv to
                        // Broadband when the flag is set.
                        if (true == isRightEarLowerScore)
                        {
                            result[item] = hearingLossType;
                        }
                    }
                    else
                    {
                        // A situation flagged only by the right ear is added with the right ear's
                        // loss type.
                        result.Add(item, hearingLossType);
                    }
                }
            }
            // The dictionary's enumeration order is not guaranteed to follow the enum order of
            // either ear's list.
            return result;
        }

        #endregion
    }
}
