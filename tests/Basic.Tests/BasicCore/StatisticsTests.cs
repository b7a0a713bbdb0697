/*
 * Creates customers with per-ear recommendations and pairing flags, then checks Statistics' per-HI
 * fitted counts, their total and the new-customer counts over a week and a year.
 */
using System;
using System.Collections.Generic;
using Basic.Core.BusinessLayer;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;
using Xunit;

namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class StatisticsTests
    {
        /// <summary>
        /// A customer with the given HI recommended per ear; an ear counts as fitted once its HI is paired.
        /// </summary>
        private static void Customer(ICustomerDataManager customers, string id, DateTime created, string left, bool leftPaired,
            string right, bool rightPaired)
        {
            // CreationDate decides which duration window the customer falls in.
            var customer = new Customer { CustomerId = id, LastName = id, FirstName = "", Notes = "", CreationDate = created };
            customers.SaveCustomer(customer, true);
            foreach (var (side, hiName) in new[] { (EnumEarSide.Left, left), (EnumEarSide.Right, right) })
            {
                if (hiName != null)
                {
                    // Only sides with an HI name get a recommendation.
                    customers.SaveRecommendation(new Recommendation { CustomerId = id, EarSide = side, HiName = hiName });
                }
            }
            customer.IsLeftEarPairingDone = leftPaired;
            customer.IsRightEarPairingDone = rightPaired;
            // The pairing flags are set after the first save and stored by a second SaveCustomer
            // call without the new flag.
            customers.SaveCustomer(customer);
        }

        [Fact]
        public void HisFittedThisWeek_AreCountedPerHiMostUsedFirst()
        {
            using (var db = new BasicCoreDb())
            {
                var customers = db.Resolve<ICustomerDataManager>();
                Customer(customers, "A", DateTime.Now.AddDays(-1), "Pure 312 S", true, null, false);
                Customer(customers, "B", DateTime.Now.AddDays(-2), "Motion P", true, "Motion P", true);
                Customer(customers, "C", DateTime.Now.AddDays(-3), null, false, "Motion P", false);
                Customer(customers, "D", DateTime.Now.AddDays(-40), "Motion P", false, null, false);
                var statistics = db.Resolve<Statistics>();

                // Trace: only paired ears of customers from this week count, so A's left gives
                // Pure 312 S 1 and B's two ears give Motion P 2. C's unpaired right is not
                // counted, and D is 40 days old and unpaired. That makes a total of 3. New
                // customers are A, B and C for the week and all four for the year.
                Assert.Equal(new[] { new KeyValuePair<string, int>("Motion P", 2), new KeyValuePair<string, int>("Pure 312 S", 1) },
                    statistics.NumberOfHIsFittedRespectively(EnumDuration.Week));
                Assert.Equal(3, statistics.NumberOfHIsFittedTotal(EnumDuration.Week));
                Assert.Equal(3, statistics.NewCustomers(EnumDuration.Week));
                Assert.Equal(4, statistics.NewCustomers(EnumDuration.Year));
            }
        }
    }
}
