/*
 * Saves a customer with a left-ear audiogram in a BasicCoreDb and maps them to cloud patients and
 * documents with CustomerMapping and AudiogramMapping. It then sends the results through JSON,
 * deletes the customer and maps them back. The asserts compare the pulled customer and audiogram
 * with what was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.ServiceAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Newtonsoft.Json;
using Xunit;

namespace Basic.Tests.BasicCore
{
    /// <summary>
    /// The company cloud's patient and documents made from a customer, sent as JSON, and made into a customer again.
    /// </summary>
    [Collection("Global")]
    public class CloudMappingTests
    {
        /// <summary>
        /// A Newtonsoft JSON round trip, so only what survives serialization reaches CloudToApp.
        /// </summary>
        private static T OverTheWire<T>(T value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        [Fact]
        public void CustomerAndAudiogram_GoToTheCloudAndBack()
        {
            using (var db = new BasicCoreDb())
            {
                var customers = db.Resolve<ICustomerDataManager>();
                customers.SaveCustomer(new Customer
                {
                    CustomerId = "Kay1", LastName = "Kay", FirstName = "Mo", Notes = "", MobileNumber = "555",
                    CreationDate = DateTime.UtcNow, IsAudiogramExists = true, RecommendationStatus = EnumRecommendation.Binaural,
                    CurrentEarSide = EnumEarSide.Right, IsRightEarPairingDone = true, RightPairingAddress = 7
                }, true);
                // Saved after the customer; it must then be the single entry that
                // GetChangedAudiograms returns below.
                customers.SaveAudiogram(new Audiogram
                {
                    Id = -1, CustomerId = "Kay1", EarSide = EnumEarSide.Left, Frequency250Hz = 20, Frequency500Hz = 30,
                    Frequency1KHz = 40, Frequency2KHz = 50, Frequency4KHz = 60, Frequency8KHz = 70
                });
                // Read back so the mapping uses the customer as stored, including its Guid.
                var customer = customers.GetCustomer("Kay1");

                var (patients, patientDocuments) = db.Resolve<CustomerMapping>().AppToCloud(new List<Customer> { customer });
                var audiogramDocuments = db.Resolve<AudiogramMapping>().AppToCloud(customers.GetChangedAudiograms());
                // The single patient document has the type "MFAPatient".
                Assert.Equal("MFAPatient", patientDocuments.Single().documentType);
                Assert.Equal(customer.Guid, audiogramDocuments.Single().patientId);
                // Only the left ear was measured, so the right payload is null.
                Assert.Null(audiogramDocuments.Single().payloadRight);

                // The cloud's copy comes back to an app that no longer has the customer.
                customers.DeleteCustomer("Kay1");
                var pulled = db.Resolve<CustomerMapping>().CloudToApp(OverTheWire(patients), OverTheWire(patientDocuments)).Single();
                customers.SaveCustomer(pulled, true);
                var audiogram = db.Resolve<AudiogramMapping>().CloudToApp(OverTheWire(audiogramDocuments), null).Single();

                Assert.Equal(customer.Guid, pulled.Guid);
                // Only the prefix is checked, since the pulled id may differ from "Kay1"; the
                // audiogram check below therefore compares with pulled.CustomerId.
                Assert.StartsWith("Kay", pulled.CustomerId);
                Assert.Equal(("Mo", "555"), (pulled.FirstName, pulled.MobileNumber));
                // Left pairing stays false because only the right pairing was set.
                Assert.True(pulled.IsAudiogramExists && pulled.IsRightEarPairingDone && !pulled.IsLeftEarPairingDone);
                Assert.Equal(EnumRecommendation.Binaural, pulled.RecommendationStatus);
                Assert.Equal(EnumEarSide.Right, pulled.CurrentEarSide);
                Assert.Equal(7, pulled.RightPairingAddress);
                Assert.Equal((pulled.CustomerId, EnumEarSide.Left), (audiogram.CustomerId, audiogram.EarSide));
                Assert.Equal(new[] { 20, 30, 40, 50, 60, 70 }, new[]
                {
                    audiogram.Frequency250Hz, audiogram.Frequency500Hz, audiogram.Frequency1KHz, audiogram.Frequency2KHz,
                    audiogram.Frequency4KHz, audiogram.Frequency8KHz
                });
            }
        }
    }
}
