#region "Namespaces"

using System;
using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataLayer;
using MobileFitting.Core.BusinessLayer.Configuration;

#endregion "Namespaces"

namespace Basic.Core.DataAccessLayer
{
    #region "Public Class : RecommendationRepository"

    /// <summary>
    /// Recommendation repository class
    /// </summary>
    public class RecommendationRepository : IRecommendationRepository
    {
        #region "Constructors"

        /// <summary>
        /// Constructor of RecommendationRepository class
        /// </summary>
        public RecommendationRepository()
        {
        }

        #endregion "Constructors"

        #region "Public methods"

        /// <summary>
        /// Method to save recommendation record
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public int SaveRecommendation(Recommendation record)
        {
            // Pass-through to the shared BasicDatabase.Instance; the int result is returned as the
            // database gives it.
            return BasicDatabase.Instance.SaveRecommendation(record);
        }

        /// <summary>
        /// Method to get recommendation record for given customer and side
        /// </summary>
        /// <param name="custId"></param>
        /// <param name="side"></param>
        /// <returns></returns>
        public Recommendation GetRecommendation(string custId, EnumEarSide side)
        {
            // Looks up one record by customer and ear side, while GetRecommendationByGuid uses the
            // record's own id.
            return BasicDatabase.Instance.GetRecommendation(custId, side);
        }

        /// <summary>
        /// Method to get recommendation by given recommendation id
        /// </summary>
        /// <param name="docGuid"></param>
        /// <returns></returns>
        public Recommendation GetRecommendationByGuid(string docGuid)
        {
            return BasicDatabase.Instance.GetRecommendationByGuid(docGuid);
        }

        /// <summary>
        /// Method to get recommendations with given custId
        /// </summary>
        /// <param name="custId"></param>
        /// <returns></returns>
        public IList<Recommendation> GetRecommendations(string custId)
        {
            // Copied into a new list, so the caller owns the returned collection.
            return new List<Recommendation>(BasicDatabase.Instance.GetRecommendations(custId));
        }

        /// <summary>
        /// Method to get all recommendation records
        /// </summary>
        /// <returns></returns>
        public IList<Recommendation> GetRecommendations()
        {
            return new List<Recommendation>(BasicDatabase.Instance.GetRecommendations());
        }

        /// <summary>
        /// Method to get changed recommendation records
        /// </summary>
        /// <returns></returns>
        public IList<Recommendation> GetChangedRecommendations()
        {
            // Not copied, unlike GetRecommendations; the caller gets the very list object the
            // database returned.
            return BasicDatabase.Instance.GetChangedRecommendations();
        }

        /// <summary>
        /// Method to delete given recommendation
        /// </summary>
        /// <param name="custId"></param>
        /// <param name="side"></param>
        /// <returns></returns>
        public int DeleteRecommendation(string custId, EnumEarSide side)
        {
            // Deletes by customer and side; DeleteRecommendations removes by record ids instead.
            return BasicDatabase.Instance.DeleteRecommendation(custId, side);
        }

        /// <summary>
        /// Method to update list of recommendation records
        /// </summary>
        /// <param name="recommendations"></param>
        /// <returns></returns>
        public int UpdateRecommendations(IEnumerable<Recommendation> recommendations)
        {
            return BasicDatabase.Instance.UpdateRecommendations(recommendations);
        }

        /// <summary>
        /// Method to insert list of recommendation records
        /// </summary>
        /// <param name="recommendations"></param>
        /// <returns></returns>
        public int InsertRecommendations(IEnumerable<Recommendation> recommendations)
        {
            return BasicDatabase.Instance.InsertRecommendations(recommendations);
        }

        /// <summary>
        /// Method to insert and update list of recommendation records
        /// </summary>
        /// <param name="recommendationsToInsert"></param>
        /// <param name="recommendationsToUpdate"></param>
        public void InsertAndUpdateRecommendations(IEnumerable<Recommendation> recommendationsToInsert, IEnumerable<Recommendation> recommendationsToUpdate)
        {
            // Both lists are passed in one call instead of through InsertRecommendations and
            // UpdateRecommendations; nothing is counted or returned.
            BasicDatabase.Instance.InsertAndUpdateRecommendations(recommendationsToInsert, recommendationsToUpdate);
        }

        /// <summary>
        /// Method to delete given list of recommendations
        /// </summary>
        /// <param name="recommendationGuids"></param>
        public void DeleteRecommendations(IList<string> recommendationGuids)
        {
            // Entries are record ids, the same kind of key GetRecommendationByGuid takes.
            BasicDatabase.Instance.DeleteRecommendations(recommendationGuids);
        }

        /// <summary>
        /// Method to get the total number of HI fitted;exists in the database within a date range uses ModifiedAt column
        /// </summary>
        /// <param name="fromDateTime"></param>
        /// <param name="toDateTime"></param>
        /// <returns></returns>
        public int NumberOfHIsFittedTotal(DateTime fromDateTime, DateTime toDateTime)
        {
            // The range is forwarded unchanged; there is no check here that fromDateTime precedes
            // toDateTime, and whether the bounds are inclusive is up to the database.
            return BasicDatabase.Instance.NumberOfHIsFittedTotal(fromDateTime, toDateTime);
        }

        /// <summary>
        /// Method to get dictionary with the number of HI fitted;exists in the database within a date range uses ModifiedAt column
        /// </summary>
        /// <param name="fromDateTime"></param>
        /// <param name="toDateTime"></param>
        /// <returns></returns>
        public IDictionary<string, int> NumberOfHIsFittedRespectively(DateTime fromDateTime, DateTime toDateTime)
        {
            // Same range as NumberOfHIsFittedTotal, but the counts are split by string key into a
            // dictionary.
            return BasicDatabase.Instance.NumberOfHIsFittedRespectively(fromDateTime, toDateTime);
        }

        #endregion "Public methods"
    }

    #endregion "Public Class : RecommendationRepository"
}
