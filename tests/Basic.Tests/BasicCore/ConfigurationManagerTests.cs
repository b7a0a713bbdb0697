/*
 * Checks that a fresh database starts at setup state `AppInfo` with device identifier "EMPTY". It
 * then checks that every setting written through `IConfigurationManager` reads back unchanged
 * after the database is stopped and started again.
 */
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;
using Xunit;

namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class ConfigurationManagerTests
    {
        [Fact]
        public void Settings_LastAcrossARestartOfTheApp()
        {
            using (var db = new BasicCoreDb())
            {
                var configuration = db.Resolve<IConfigurationManager>();
                Assert.Equal(EnumSetup.AppInfo, configuration.GetSetupState());
                Assert.Equal("EMPTY", configuration.GetDeviceIdentifier());

                configuration.SetLanguage(EnumLanguage.UKCountryDE);
                configuration.SetSetupState(EnumSetup.SelectHIDone);
                configuration.SetHiBrand(EnumHiBrand.Vibe);
                configuration.SetIsMoldsUsed(true);
                configuration.SetDeviceName("SM-T580");
                configuration.SetActiveCustomerId("Doe10.11.12.000001");
                configuration.SetGoogleDriveAccessTokenLifeSpan(3600000);

                // Stopping and starting stands in for an app restart.
                db.Stop();
                db.Start();
                // Re-resolved after the restart, so the values must come from storage and not from
                // the earlier instance.
                configuration = db.Resolve<IConfigurationManager>();

                Assert.Equal(EnumLanguage.UKCountryDE, configuration.GetLanguage());
                Assert.Equal(EnumSetup.SelectHIDone, configuration.GetSetupState());
                Assert.Equal(EnumHiBrand.Vibe, configuration.GetHiBrand());
                Assert.True(configuration.GetIsMoldsUsed());
                Assert.Equal("SM-T580", configuration.GetDeviceName());
                Assert.Equal("Doe10.11.12.000001", configuration.GetActiveCustomerId());
                Assert.Equal(3600000, configuration.GetGoogleDriveAccessTokenLifeSpan());
            }
        }
    }
}
