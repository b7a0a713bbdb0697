/*
 * Declares recommendation storage keyed by customer id and ear side or by document guid. It also
 * declares batch insert, update and delete, and fitting statistics over a date range.
 */
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.Configuration;
using System;
using System.Collections.Generic;

namespace Basic.Core.DataAccessLayer
{
    public interface IRecommendationRepository
    {
        int SaveRecommendation(Recommendation record);

        Recommendation GetRecommendation(string custId, EnumEarSide side);

        Recommendation GetRecommendationByGuid(string docGuid);

        IList<Recommendation> GetRecommendations(string custId);

        IList<Recommendation> GetRecommendations();

        IList<Recommendation> GetChangedRecommendations();

        int DeleteRecommendation(string custId, EnumEarSide side);

        int UpdateRecommendations(IEnumerable<Recommendation> recommendations);

        int InsertRecommendations(IEnumerable<Recommendation> recommendations);

        /// <summary>
        /// Inserts and updates are passed as two separate collections in one call, and the call
        /// returns nothing.
        /// </summary>
        void InsertAndUpdateRecommendations(IEnumerable<Recommendation> recommendationsToInsert, IEnumerable<Recommendation> recommendationsToUpdate);

        void DeleteRecommendations(IList<string> recommendationGuids);

        /// <summary>
        /// Returns one total for the period, while the method below returns a count per string key.
        /// </summary>
        int NumberOfHIsFittedTotal(DateTime fromDateTime, DateTime toDateTime);
        IDictionary<string, int> NumberOfHIsFittedRespectively(DateTime fromDateTime, DateTime toDateTime);
    }
}
