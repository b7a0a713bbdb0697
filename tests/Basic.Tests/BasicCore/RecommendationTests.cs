/*
 * Checks the recommendation engine against the loaded HI catalogue with the app brand set to
 * Elroto. Each test creates a customer with entered audiograms, runs `Recommend` or
 * `UserSelectionValidator`, and checks the stored recommendation, the status, the customer's ear
 * fields and the alerts. The cases are a binaural customer, a monaural one, a manually chosen HI,
 * thresholds no HI fits, and a user selection that is too strong.
 */
using System;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Xunit;

namespace Basic.Tests.BasicCore
{
    /// <summary>
    /// The HI recommendation over the app's HI catalogue (HiBrand Siemens: the "Elroto" HIs).
    /// </summary>
    [Collection("Global")]
    public class RecommendationTests
    {
        /// <summary>
        /// Each test disposes the returned database through `using`.
        /// </summary>
        private static BasicCoreDb Start()
        {
            var db = new BasicCoreDb();
            db.LoadHiCatalogue();
            db.Resolve<IFoundationConfigurationManager>().AppBrand = EnumBrand.Elroto;
            return db;
        }

        /// <summary>
        /// A customer with an entered audiogram per given ear (500 Hz, 1, 2, 4 kHz).
        /// </summary>
        private static string Customer(BasicCoreDb db, int[] left, int[] right, bool isAudiogramExists = true)
        {
            var customers = db.Resolve<ICustomerDataManager>();
            var customer = new Customer
            {
                CustomerId = "Roe" + Guid.NewGuid().ToString("N"), LastName = "Roe", FirstName = "Ann", Notes = "",
                CreationDate = DateTime.UtcNow, IsAudiogramExists = isAudiogramExists, IsLeftEarFittingDone = true,
                IsRightEarFittingDone = true
            };
            customers.SaveCustomer(customer, true);
            // Each array holds 500 Hz, 1, 2 and 4 kHz values. The 250 Hz value copies the 500 Hz
            // one and the 8 kHz value copies the 4 kHz one. A null array leaves that ear without
            // an audiogram.
            foreach (var (side, values) in new[] { (EnumEarSide.Left, left), (EnumEarSide.Right, right) })
            {
                if (values != null)
                {
                    customers.SaveAudiogram(new Audiogram
                    {
                        Id = -1, CustomerId = customer.CustomerId, EarSide = side, Frequency250Hz = values[0],
                        Frequency500Hz = values[0], Frequency1KHz = values[1], Frequency2KHz = values[2],
                        Frequency4KHz = values[3], Frequency8KHz = values[3]
                    });
                }
            }
            return customer.CustomerId;
        }

        [Fact]
        public void BinauralCustomer_GetsTheBetterEarRecommended()
        {
            using (var db = Start())
            {
                // The right ear's thresholds are 20 dB lower at every frequency, so it is the
                // better ear.
                var customerId = Customer(db, new[] { 60, 65, 70, 75 }, new[] { 40, 45, 50, 55 });

                // No ear is given, so the engine chooses one.
                var status = db.Resolve<IRecommendationEngine>().Recommend(customerId);

                Assert.Equal(EnumAcknowledge.Success, status.Status);
                var customers = db.Resolve<ICustomerDataManager>();
                var recommendation = customers.GetRecommendation(customerId, EnumEarSide.Right);
                Assert.Equal("Pure 312 S", recommendation.HiName);
                Assert.Equal(EnumMold.Tip, recommendation.Mold);
                Assert.Equal(EnumCluster.P3, recommendation.Cluster);
                // Only the chosen ear gets a recommendation.
                Assert.Null(customers.GetRecommendation(customerId, EnumEarSide.Left));
                var customer = customers.GetCustomer(customerId);
                Assert.Equal(EnumEarSide.Right, customer.CurrentEarSide);
                // The fitting-done flag set by the helper is cleared for the recommended ear only.
                Assert.False(customer.IsRightEarFittingDone);
                Assert.True(customer.IsLeftEarFittingDone);
                Assert.Equal(EnumEarSide.Right, db.Resolve<IRecommendationEngine>().RecommendationEarSide(customerId));
            }
        }

        [Fact]
        public void MonauralCustomer_GetsThePowerHiForTheOneEar()
        {
            using (var db = Start())
            {
                var customerId = Customer(db, new[] { 55, 60, 65, 70 }, null);
                var engine = db.Resolve<IRecommendationEngine>();

                var status = engine.Recommend(customerId, EnumEarSide.Left);

                Assert.Equal(EnumAcknowledge.Success, status.Status);
                var customers = db.Resolve<ICustomerDataManager>();
                var recommendation = customers.GetRecommendation(customerId, EnumEarSide.Left);
                Assert.Equal("Motion P", recommendation.HiName);
                Assert.Equal(EnumMold.Tip, recommendation.Mold);
                Assert.Equal(EnumCluster.P3, recommendation.Cluster);
                Assert.Equal(3, recommendation.BestVc);
                Assert.Equal(EnumEarSide.Left, customers.GetCustomer(customerId).CurrentEarSide);
                // Unlike the binaural case, the ear side reported here is `Both`, though only the
                // left ear has an audiogram.
                Assert.Equal(EnumEarSide.Both, engine.RecommendationEarSide(customerId));
                Assert.Equal(EnumCluster.P3, engine.RecommendationCluster(customerId, EnumEarSide.Left, "Motion P"));
            }
        }

        [Fact]
        public void ManuallyChosenFunHi_TakesItsClusterFromTheFunAndFastCells()
        {
            using (var db = Start())
            {
                var customerId = Customer(db, new[] { 55, 60, 65, 70 }, null);

                // With the HI named, the cluster comes from its fun-and-fast cell. The mold comes
                // out as `Tip` even though `None` is passed.
                var status = db.Resolve<IRecommendationEngine>().Recommend(customerId, EnumEarSide.Left, "Fun P", EnumMold.None);

                Assert.Equal(EnumAcknowledge.Success, status.Status);
                var recommendation = db.Resolve<ICustomerDataManager>().GetRecommendation(customerId, EnumEarSide.Left);
                Assert.Equal("Fun P", recommendation.HiName);
                Assert.Equal(EnumCluster.P4, recommendation.Cluster);
                Assert.Equal(EnumMold.Tip, recommendation.Mold);
            }
        }

        [Fact]
        public void NoHiFits_TheRecommendationIsDeletedAndTheUserWarned()
        {
            using (var db = Start())
            {
                // Thresholds of 110–120 are beyond every HI; `isAudiogramExists` is false.
                var customerId = Customer(db, new[] { 110, 110, 115, 120 }, null, isAudiogramExists: false);
                var customers = db.Resolve<ICustomerDataManager>();
                // An earlier recommendation, there so its deletion can be seen.
                customers.SaveRecommendation(new Recommendation { CustomerId = customerId, EarSide = EnumEarSide.Left, HiName = "Motion P" });

                var status = db.Resolve<IRecommendationEngine>().Recommend(customerId, EnumEarSide.Left);

                // No suitable HI is a warning, not a failure.
                Assert.Equal(EnumAcknowledge.Warning, status.Status);
                Assert.Equal(StatusCodeKeys.StatusCodeErrorNoSuitableHi, status.StatusCode);
                Assert.Null(customers.GetRecommendation(customerId, EnumEarSide.Left));
                // The in-app hearing test's audiogram goes with it.
                Assert.Null(customers.GetAudiogram(customerId, EnumEarSide.Left));
                // The current ear side stays `Left`.
                Assert.Equal(EnumEarSide.Left, customers.GetCustomer(customerId).CurrentEarSide);
            }
        }

        [Fact]
        public void UserSelection_StrongerProfileThanRecommendedOnAnOpenTip_IsWarnedAbout()
        {
            using (var db = Start())
            {
                var customerId = Customer(db, new[] { 55, 60, 65, 70 }, null);
                // For the same thresholds the monaural test got `Motion P` at P3 with a Tip mold.
                // Here the user picks P5 and an open tip.
                var recommendation = new Recommendation
                {
                    CustomerId = customerId, EarSide = EnumEarSide.Left, HiName = "Motion P", Cluster = EnumCluster.P5,
                    Mold = EnumMold.OPENTIP
                };

                var alerts = db.Resolve<UserSelectionValidator>().Validate(recommendation);

                // The array is compared in order, starting with a `None` entry.
                Assert.Equal(new[]
                {
                    EnumAlertType.None, EnumAlertType.WarningStrongProfile, EnumAlertType.WarningProfileHigherThanRecomm,
                    EnumAlertType.WarningBetterWithMold
                }, alerts);

                // At P1 the profile-higher-than-recommended warning drops out, and the stronger HI
                // triggers the HI-higher-than-recommended warning instead.
                recommendation.Cluster = EnumCluster.P1;
                recommendation.HiName = "Nitro SP";
                Assert.Equal(new[] { EnumAlertType.None, EnumAlertType.WarningStrongProfile, EnumAlertType.WarningHihigherThanRecomm },
                    db.Resolve<UserSelectionValidator>().Validate(recommendation));
            }
        }
    }
}
