/*
 * Checks the database updater. Each test marks the database as an older version and stores rows
 * with that version's ear-side meanings. It then runs `DbUpdaterFacade.Update` to a target version
 * and checks the converted customer, audiogram, recommendation and language values.
 */
using System;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DBUpdater;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Shoebox;
using Xunit;


namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class DbUpdaterTests
    {
        /// <summary>
        /// Stores the customer, a 500 Hz audiogram and a recommendation through the repositories.
        /// Both child records go under `audiogramEarSide`, which also becomes the customer's
        /// `LastPairedEarSide`.
        /// </summary>
        private static Customer SaveOldCustomer(BasicCoreDb db, string id, EnumEarSide currentEarSide, EnumEarSide audiogramEarSide)
        {
            var customer = new Customer
            {
                CustomerId = id, LastName = id, FirstName = "A", DateOfBirth = new DateTime(1960, 5, 6), IsAudiogramExists = true,
                CurrentEarSide = currentEarSide, LastPairedEarSide = audiogramEarSide
            };
            db.Resolve<ICustomerRepository>().SaveCustomer(customer, true);
            db.Resolve<IAudiogramRepository>().SaveAudiogram(new Audiogram { CustomerId = id, EarSide = audiogramEarSide, Frequency500Hz = 30 });
            db.Resolve<IRecommendationRepository>().SaveRecommendation(new Recommendation { CustomerId = id, EarSide = audiogramEarSide, HiName = "Targa 5A" });
            return customer;
        }

        [Fact]
        public void DbOfVersion200_IsUpdatedTo320()
        {
            using (var db = new BasicCoreDb())
            {
                // Version 2 stored "no ear" as today's Left and the left ear as today's Both.
                var configuration = db.Resolve<IConfigurationManager>();
                // The stored version tells the updater which steps still have to run.
                configuration.SetDbVersion("2.0.0");
                configuration.SetLanguage(EnumLanguage.UK);
                // In version 2 terms this means the current side is no ear and the last paired ear
                // is the left one.
                SaveOldCustomer(db, "Old1", EnumEarSide.Left, EnumEarSide.Both);

                // `Update` returns true on success.
                Assert.True(db.Resolve<DbUpdaterFacade>().Update("3.2.0"));

                var customer = db.Resolve<ICustomerDataManager>().GetCustomer("Old1");
                // Old `Left` becomes `None`, and old `Both` becomes `Left`. The audiogram is then
                // found under `Left`.
                Assert.Equal(EnumEarSide.None, customer.CurrentEarSide);
                Assert.Equal(EnumEarSide.Left, customer.LastPairedEarSide);
                var audiogram = db.Resolve<IAudiogramRepository>().GetAudiogram("Old1", EnumEarSide.Left);
                Assert.Equal(EnumHearingTestType.Full, audiogram.HearingTestType);
                // The update also renames the stored HI "Targa 5A".
                Assert.Equal("Targa S 5A", db.Resolve<IRecommendationRepository>().GetRecommendation("Old1", EnumEarSide.Left).HiName);
                // UK becomes `UKCountryDE`, and the language is copied into the foundation
                // settings, which are then marked as initialized.
                Assert.Equal(EnumLanguage.UKCountryDE, configuration.GetLanguage());
                Assert.Equal(EnumLanguage.UKCountryDE, db.Resolve<IFoundationConfigurationManager>().Language);
                Assert.True(db.Resolve<IFoundationConfigurationManager>().IsLanguageInitialized);
            }
        }

        /// <summary>
        /// From 3.0.2 the ear-side step runs: `Left` becomes `Right`, the `BothEars` rows move to
        /// the left ear, and Czech becomes `Czech404`. From 3.0.3 the step is skipped: the customer
        /// keeps `Left`, no left audiogram exists because the row stays under `BothEars`, and the
        /// language stays Czech.
        /// </summary>
        [Theory]
        [InlineData("3.0.2", EnumLanguage.Czech404, EnumEarSide.Right, true)]
        [InlineData("3.0.3", EnumLanguage.Czech, EnumEarSide.Left, false)]
        public void DbOfVersion302_HasItsBothEarsRowsMovedToTheLeftEar(string previous, EnumLanguage updatedLanguage, EnumEarSide customerEarSide, bool hasLeftAudiogram)
        {
            using (var db = new BasicCoreDb())
            {
                // Version 3.0.2 stored the left ear as BothEars and the right ear as Left in the customer's ear fields.
                var configuration = db.Resolve<IConfigurationManager>();
                configuration.SetDbVersion(previous);
                configuration.SetLanguage(EnumLanguage.Czech);
                SaveOldCustomer(db, "Old2", EnumEarSide.Left, EnumEarSide.BothEars);

                // The target, 3.0.4, lies past both starting versions.
                Assert.True(db.Resolve<DbUpdaterFacade>().Update("3.0.4"));

                Assert.Equal(updatedLanguage, configuration.GetLanguage());
                Assert.Equal(customerEarSide, db.Resolve<ICustomerDataManager>().GetCustomer("Old2").CurrentEarSide);
                Assert.Equal(hasLeftAudiogram, db.Resolve<IAudiogramRepository>().GetAudiogram("Old2", EnumEarSide.Left) != null);
            }
        }
    }
}
