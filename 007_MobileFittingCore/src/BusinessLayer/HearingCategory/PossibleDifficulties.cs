/*
 * Works out which numbered hearing situations are Ok for both ears. Each ear's audiogram is
 * categorized through HearingType, and its situation map is held in a per-ear field.
 * GetCombinedDifficultSituation resets both fields and fills them. When an audiogram is absent it
 * copies one ear's map to the other, then keeps only situations rated Ok on both sides. Because
 * results pass through instance fields, overlapping calls on one instance would overwrite each
 * other's maps.
 */
namespace MobileFitting.Core.BusinessLayer.HearingCategory
{
    #region

    using System.Collections.Generic;
    using Configuration;
    using DataStructures.Audiogram;
    using Utilities;

    #endregion

    public class DifficultSituations
    {
        #region Class attributes

        private Dictionary<int, HearingSituationCondition> _leftHearingSituationResult;
        private Dictionary<int, HearingSituationCondition> _rightHearingSituationResult;

        #endregion

        #region Public methods

        /// <summary>
        ///     Get the filter for this Audiogram
        /// </summary>
        /// <param name="audiogram"></param>
        /// <param name="earSide"></param>
        public void GetDifficultSituation(Audiogram audiogram, EnumEarSide earSide)
        {
            // A null audiogram leaves that ear's field as it was, which the combined method relies
            // on to detect a missing ear.
            if (audiogram != null)
            {
                var hearingType = new HearingType();
                var resultHearingType = hearingType.GetCategory(audiogram);
                // Any side other than Left, including None, is stored as the right ear.
                if (earSide == EnumEarSide.Left)
                {
                    _leftHearingSituationResult = resultHearingType.Item2;
                }
                else
                {
                    _rightHearingSituationResult = resultHearingType.Item2;
                }
            }
        }

        /// <summary>
        ///     Get the combined filter for both Ears
        /// </summary>
        /// <param name="audiogramLeft"></param>
        /// <param name="audiogramRight"></param>
        /// <returns></returns>
        public List<EnumHearingSituations.EnumHearingSituation> GetCombinedDifficultSituation(Audiogram audiogramLeft,
            Audiogram audiogramRight)
        {
            // Clearing first stops results from an earlier call from standing in for a missing
            // audiogram.
            _leftHearingSituationResult = null;
            _rightHearingSituationResult = null;

            //Get the Filer of the Left Ear
            GetDifficultSituation(audiogramLeft, EnumEarSide.Left);

            //Get the Filer of the Right Ear
            GetDifficultSituation(audiogramRight, EnumEarSide.Right);

            // At least one audiogram must be non-null; if both are null, both fields stay null and
            // reading Count below throws NullReferenceException.
            if (_leftHearingSituationResult == null)
            {
                _leftHearingSituationResult = _rightHearingSituationResult;
            }
            if (_rightHearingSituationResult == null)
            {
                _rightHearingSituationResult = _leftHearingSituationResult;
            }

            //Get the Combined Filer
            var hearingSituations = new List<EnumHearingSituations.EnumHearingSituation>();
            // Keys run from 1 to Count, as HearingType builds them. Example: left B (Ok for 1 to
            // 3) and right C (Ok for 1) leave only situation 1.
            for (var i = 1; i <= _leftHearingSituationResult.Count; i++)
            {
                if ((_leftHearingSituationResult[i] == HearingSituationCondition.Ok)
                    && (_rightHearingSituationResult[i] == HearingSituationCondition.Ok))
                {
                    hearingSituations.Add((EnumHearingSituations.EnumHearingSituation) i);
                }
            }

            // If both case we get type D, we step back to the type B (Least difficult situations)
            if (hearingSituations.Count == 0)
            {
                // Falls back to the Ok situations of category B, which are 1, 2 and 3, so the
                // returned list is never empty.
                var ht = new HearingType();
                var dict = ht.GetHearingSituationCondition(HlCategories.B);
                foreach (var item in dict)
                {
                    if (item.Value == HearingSituationCondition.Ok)
                    {
                        hearingSituations.Add((EnumHearingSituations.EnumHearingSituation) item.Key);
                    }
                }
            }
            return hearingSituations;
        }

        /// <summary>
        ///     Test for one "Ok" situation
        /// </summary>
        /// <returns></returns>
        private bool HasDifficulty()
        {
            foreach (var item in _leftHearingSituationResult)
            {
                if (item.Value == HearingSituationCondition.Ok)
                {
                    return true;
                }
            }

            foreach (var item in _rightHearingSituationResult)
            {
                if (item.Value == HearingSituationCondition.Ok)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
