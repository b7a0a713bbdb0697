using System.Collections.Generic;
using Foundation.Core.BusinessLayer.DataStructures;

namespace Foundation.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Keeps the hearing programs of the paired hearing instruments.
    /// </summary>
    public interface IProgramManager
    {
        IList<Program> GetPrograms();

        Program GetProgram(int programId);

        void SaveProgram(Program program);

        void SavePrograms(IList<Program> programs);

        void DeleteAllPrograms();
    }
}
