/*
 * Stores each hearing program as its own SQLite row and creates the table in the constructor.
 * Reads return all programs sorted by ProgramID. Lookups go by primary key. Saves insert or
 * replace one row at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Foundation.Core.BusinessLayer.DataStructures;
using Foundation.Core.DataAccessLayer;

namespace Foundation.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Keeps the hearing programs in the Program table of the app database, ordered by their id.
    /// </summary>
    public class ProgramManager : IProgramManager
    {
        private readonly FoundationDatabase _database;

        public ProgramManager(FoundationDatabase database)
        {
            _database = database;
            _database.Connection.CreateTable<Program>();
        }

        public IList<Program> GetPrograms()
        {
            // On an empty table this gives an empty list, not null, sorted by ascending ProgramID.
            return _database.Connection.Table<Program>().OrderBy(program => program.ProgramID).ToList();
        }

        public Program GetProgram(int programId)
        {
            // Returns null when no row has that key.
            return _database.Connection.Find<Program>(programId);
        }

        public void SaveProgram(Program program)
        {
            _database.Connection.InsertOrReplace(program);
        }

        public void SavePrograms(IList<Program> programs)
        {
            // There is no transaction: each program is written on its own, so a failure part way
            // leaves the earlier ones saved.
            foreach (Program program in programs)
            {
                SaveProgram(program);
            }
        }

        public void DeleteAllPrograms()
        {
            _database.Connection.DeleteAll<Program>();
        }
    }
}
