/*
 * Walks one customer through `ICustomerDataManager`. It creates the customer and refuses a
 * duplicate, saves an audiogram, recommendation and sound comfort for each ear, updates them, and
 * deletes them in two steps. Finally it checks that `IDeletedDatasetRepository` holds the GUID of
 * every deleted record, so the deletions can be synced.
 */
using System;
using System.Linq;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using Xunit;

namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class CustomerDataTests
    {
        [Fact]
        public void CustomerWithAudiogramsRecommendationAndSoundComfort_IsSavedListedUpdatedAndDeletedForSync()
        {
            using (var db = new BasicCoreDb())
            {
                var customers = db.Resolve<ICustomerDataManager>();
                var customer = new Customer
                {
                    CustomerId = "Doe10.11.12.000001", LastName = "Doe", FirstName = "Jane", Notes = "",
                    DateOfBirth = new DateTime(1950, 1, 2), CreationDate = DateTime.UtcNow, IsAudiogramExists = true
                };
                // Saves return 1 on success.
                Assert.Equal(1, customers.SaveCustomer(customer, true));
                // A second customer with the same last name, first name and date of birth is
                // refused with -2, even though the customer ID differs.
                Assert.Equal(-2, customers.SaveCustomer(new Customer
                {
                    CustomerId = "Doe-other", LastName = "Doe", FirstName = "Jane", Notes = "", DateOfBirth = customer.DateOfBirth
                }, true));

                // Two ears times three records gives the six changed documents counted below.
                foreach (var side in new[] { EnumEarSide.Left, EnumEarSide.Right })
                {
                    Assert.Equal(1, customers.SaveAudiogram(new Audiogram
                    {
                        Id = -1, CustomerId = customer.CustomerId, EarSide = side,
                        Frequency500Hz = 40, Frequency1KHz = 45, Frequency2KHz = 50, Frequency4KHz = 60
                    }));
                    Assert.Equal(1, customers.SaveRecommendation(new Recommendation
                    {
                        CustomerId = customer.CustomerId, EarSide = side, HiName = "Pure 312", Cluster = EnumCluster.P3,
                        Mold = EnumMold.Closed, BestVc = 2
                    }));
                    Assert.Equal(1, customers.SaveSoundComfort(new SoundComfort
                    {
                        CustomerId = customer.CustomerId, EarSide = side, Volume = 4, Sound = 8,
                        EqualizerSupportStatus = EnumEqualizerState.UserNotActive
                    }));
                }

                var listed = customers.GetCustomers().Single();
                Assert.Equal("Jane", listed.FirstName);
                // A new customer is `Added`; after the save below it is `Modified`.
                Assert.Equal(EnumStatus.Added, listed.Status);
                Assert.Equal(customer.CustomerId, customers.GetCustomerByGuid(listed.Guid).CustomerId);

                listed.FirstName = "Janet";
                // Set here so the left audiogram's deletion can be seen clearing it.
                listed.IsLeftEarPairingDone = true;
                Assert.Equal(1, customers.SaveCustomer(listed));
                var audiogram = customers.GetAudiogram(customer.CustomerId, EnumEarSide.Right);
                audiogram.Frequency4KHz = 70;
                Assert.Equal(1, customers.SaveAudiogram(audiogram));
                Assert.Equal("Janet", customers.GetCustomer(customer.CustomerId).FirstName);
                Assert.Equal(EnumStatus.Modified, customers.GetCustomer(customer.CustomerId).Status);
                Assert.Equal(70, customers.GetAudiogram(customer.CustomerId, EnumEarSide.Right).Frequency4KHz);
                Assert.Equal(EnumCluster.P3, customers.GetRecommendation(customer.CustomerId, EnumEarSide.Right).Cluster);
                Assert.Equal(8, customers.GetSoundComfort(customer.CustomerId, EnumEarSide.Right).Sound);

                // Deleting one ear's audiogram takes its recommendation and sound comfort and undoes the ear's pairing.
                var documents = customers.GetChangedAudiograms().Select(x => x.Guid)
                    .Concat(customers.GetChangedRecommendations().Select(x => x.Guid))
                    .Concat(customers.GetChangedSoundComforts().Select(x => x.Guid)).ToList();
                // Taken before any delete, so these GUIDs can later be matched against the deleted
                // documents. The left ear's three records are among them.
                Assert.Equal(6, documents.Count);
                // Returns 1 for the one audiogram removed.
                Assert.Equal(1, customers.DeleteAudiogram(customer.CustomerId, EnumEarSide.Left));
                Assert.Null(customers.GetRecommendation(customer.CustomerId, EnumEarSide.Left));
                Assert.Null(customers.GetSoundComfort(customer.CustomerId, EnumEarSide.Left));
                Assert.False(customers.GetCustomer(customer.CustomerId).IsLeftEarPairingDone);

                // Deleting the customer also removes the right ear's remaining records.
                Assert.Equal(1, customers.DeleteCustomer(customer.CustomerId));
                Assert.Empty(customers.GetCustomers());
                Assert.Null(customers.GetAudiogram(customer.CustomerId, EnumEarSide.Right));
                Assert.Null(customers.GetRecommendation(customer.CustomerId, EnumEarSide.Right));
                Assert.Null(customers.GetSoundComfort(customer.CustomerId, EnumEarSide.Right));

                var deleted = db.Resolve<IDeletedDatasetRepository>();
                Assert.Equal(new[] { listed.Guid }, deleted.GetDeletedCustomers());
                // Expected: the six ear records plus the customer itself. Both sides are sorted
                // because the repository's order is not fixed.
                Assert.Equal(documents.Append(listed.Guid).OrderBy(x => x), deleted.GetDeletedDocuments().OrderBy(x => x));
            }
        }
    }
}
