/*
 * Renames one HiName value in recommendation rows for databases older than 3.1.0. Rows whose
 * HiName equals the old literal exactly get the new literal and are written in one batch. A zero
 * write count or an exception yields false.
 */
using System;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using System.Linq;
using System.Collections.Generic;

namespace Basic.Core.BusinessLayer.DBUpdater
{
    public class DbUpdater310 : IDbUpdater
    {
        private readonly IRecommendationRepository _recommendationRepository;

        public DbUpdater310(IRecommendationRepository recommendationRepository)
        {            
            _recommendationRepository = recommendationRepository;
        }

        public bool Update(string previousDbVersion)
        {
            var previousVersion = new Version(previousDbVersion);
            var version310 = new Version("3.1.0");

            // Example: "3.0.4" compares below "3.1.0" and runs the rename; "3.1.0" or "3.2.0"
            // return true at once.
            if (previousVersion.CompareTo(version310) >= 0)
            {
                return true;
            }

            return UpdateRecommendations();
           }
        
        private bool UpdateRecommendations()
        {
            var itemsToUpdate = new List<Recommendation>();
            var recommendations = _recommendationRepository.GetRecommendations();
            if (recommendations == null || !recommendations.Any())
            {
                return true;
            }
   
            // Equals is an exact, case-sensitive match, so only that literal is renamed. Renamed
            // rows no longer match, so a second run finds nothing to write.
            foreach (var recommendation in recommendations.Where(recommendation => recommendation.HiName.Equals("Targa 5A")))
                {
                    recommendation.HiName = "Targa S 5A";
                    itemsToUpdate.Add(recommendation);
                }
            
            if (itemsToUpdate.Count == 0)
            {
                return true;
            }

            try
            {
                if (_recommendationRepository.UpdateRecommendations(itemsToUpdate) == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
