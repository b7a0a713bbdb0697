/*
 * Exposes the fixed set of project kinds as their enum names, for display or selection.
 */
using System.Collections.Generic;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.OpticUser;

namespace MobileFitting.Core.BusinessLayer.Utilities
{
    public class OpticsProjects
    {
        #region PrivateMembers

        private readonly EnumProject[] _listOfProject = { EnumProject.None, EnumProject.Optic, EnumProject.Mall, EnumProject.DrugStore, EnumProject.Convention, EnumProject.Street, EnumProject.Other };

        #endregion

        #region PublicMethods

        /// <summary>
        /// Builds a new list on each call, in array order with None first, so callers may change it
        /// without affecting later calls.
        /// </summary>
        public IList<string> ProjectList()
        {
            var projects = new List<string>();
            foreach (var project in _listOfProject)
            {
                projects.Add(project.ToString());
            }

            return projects;
        }

        #endregion
    }
}
