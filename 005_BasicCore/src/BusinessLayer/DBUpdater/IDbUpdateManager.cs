/*
 * Declares the database update contracts: IDbUpdater runs one update given the previous database
 * version, and IDbUpdateManager reports whether a database or HI update is needed and then
 * performs it.
 */
using MobileFitting.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.DBUpdater
{
    public interface IDbUpdater
    {
        bool Update(string previousDbVersion);
    }
    
    public interface IDbUpdateManager
    {
        bool IsDbUpdateRequired();

        bool IsHiUpdateRequired();
        
        void Update();
    }
}
