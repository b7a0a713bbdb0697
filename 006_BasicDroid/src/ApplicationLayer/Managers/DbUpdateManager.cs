/*
 * Brings the local database and the bundled Hi data up to date after an app version change. Update
 * first compares the stored database version with the app version and runs the updater facade when
 * they differ. It then reloads every Hi data asset when the stored app version differs or the last
 * load never finished.
 */
using System;
using System.IO;
using System.Text;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DBUpdater;
using Basic.Droid.ApplicationLayer.Utilities;

namespace Basic.Droid.ApplicationLayer.Managers
{
    public class DbUpdateManager : IDbUpdateManager
    {
        readonly ApplicationUtils _applicationUtils;
        readonly HiDataDeserializer _hiDataDeserializer;
        readonly IConfigurationManager _configurationManager;
        readonly DbUpdaterFacade _updaterFacade;
        readonly IHiDataManager _hiDataManager;
        public readonly IClusterFactory _clusterfactory;

        public DbUpdateManager(HiDataDeserializer hiDataDeserializer, ApplicationUtils applicationUtils,
            IConfigurationManager configurationManager, DbUpdaterFacade updaterFacade, IHiDataManager hiDataManager, IClusterFactory clusterfactory)
        {
            _hiDataDeserializer = hiDataDeserializer;
            _applicationUtils = applicationUtils;
            _configurationManager = configurationManager;
            _updaterFacade = updaterFacade;
            _hiDataManager = hiDataManager;
            _clusterfactory = clusterfactory;
        }

        public bool IsDbUpdateRequired()
        {
            // Any difference triggers an update, including a lower version.
            return !_applicationUtils.GetAppVersion().Equals(_configurationManager.GetDbVersion());
        }

        public bool IsHiUpdateRequired()
        {
            // A false status means a previous load stopped before finishing, so the data is
            // reloaded even when the version matches.
            return !MFApplication.AppInstance.AppVersion.Equals(_configurationManager.GetAppVersion()) || !_configurationManager.GetHiDataStatus();
        }

        public void Update()
        {
            if (IsDbUpdateRequired())
            {
                UpdateDb();
            }

            if (IsHiUpdateRequired())
            {
                UpdateHiData();
            }
        }

        void UpdateDb()
        {
            // Only a successful update stores the new version, so a failed one is retried on the
            // next Update. SetDbVersion comes after Reset so the version is written once the reset
            // is done.
            if (_updaterFacade.Update(_applicationUtils.GetAppVersion()))
            {
                _configurationManager.Reset();
                _configurationManager.SetDbVersion(_applicationUtils.GetAppVersion());
            }
        }

        void UpdateHiData()
        {
            // The status is set to false before the delete, so an interruption anywhere below
            // leaves it false and the next launch reloads.
            _configurationManager.SetAppVersion(MFApplication.AppInstance.AppVersion);
            _configurationManager.SetHiDataStatus(false);
            _hiDataManager.DeleteAllHiData();

            // Each file in the "HiData" asset folder holds the JSON for one table.
            var tableList = MFApplication.ActivityContext.Assets.List("HiData");
            foreach (var tableName in tableList)
            {
                var inputStream = MFApplication.ActivityContext.Assets.Open("HiData/" + tableName);
                using (var streamReader = new StreamReader(inputStream, Encoding.UTF8))
                {
                    var json = streamReader.ReadToEnd();
                    var hidata = _hiDataDeserializer.Deserialize(ref json);
                    _hiDataManager.SaveHiData(hidata);
                    // The deserialized category picks a cluster factory, which also saves cluster
                    // data for the same record.
                    _clusterfactory.GetClusterFactoryInstance((MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory)hidata.Category).SaveClusterData(hidata);
                }
            }

            // Marked complete only after every asset file has been saved.
            _configurationManager.SetHiDataStatus(true);
        }
    }
}
