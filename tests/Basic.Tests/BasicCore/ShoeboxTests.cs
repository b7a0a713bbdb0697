/*
 * Each test turns quick-test JSON into a customer, two audiograms and a shoebox record through the
 * integrator, using a fresh BasicCoreDb per test. The results are then written through the
 * customer data manager. The first test sends two results for the same participant id and checks
 * that the second updates the first customer instead of adding one. The second test checks that an
 * out-of-range tone or a missing participant makes Integrate return null and writes an entry to
 * the log file.
 */
using System.IO;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.ShoeboxIntegration;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Shoebox;
using Xunit;

namespace Basic.Tests.BasicCore
{
    /// <summary>
    /// A remote quick test (decrypted shoebox JSON) made into a customer with audiograms, and merged into them next time.
    /// </summary>
    [Collection("Global")]
    public class ShoeboxTests
    {
        /// <summary>
        /// The quick test JSON; each ear's tones (500 Hz .. 4 kHz) were heard between value - 5 and value + 5 dB.
        /// </summary>
        private static string QuickTest(string participantId, string firstName, int[] left, int[] right)
        {
            // Frequencies are paired with values by index, so each array needs at least four
            // entries; a value of 40 gives best 35 and worst 45. The merge test expects the stored
            // threshold to equal the value passed here, e.g. 60 for best 55 and worst 65.
            string Ear(int[] values) => "[" + string.Join(",", new[] { 500, 1000, 2000, 4000 }.Select((f, i) =>
                $"{{\"frequency\":{f},\"best\":{values[i] - 5},\"worst\":{values[i] + 5}}}")) + "]";
            // firstName is inserted unquoted, so callers pass either a quoted JSON string or the
            // literal null; senderId is the value the merge test reads back.
            return $"{{\"participant\":{{\"id\":\"{participantId}\",\"firstName\":{firstName},\"lastName\":\"Poe\",\"phoneNumber\":\"0123\"}}," +
                   $"\"resultType\":\"quickTestBracketing\",\"result\":{{\"leftEar\":{Ear(left)},\"rightEar\":{Ear(right)}}}," +
                   "\"senderId\":\"shop-7\",\"createdAt\":\"2024-05-06T07:08:09Z\",\"createdBy\":\"kiosk\"}";
        }

        /// <summary>
        /// Writes what Integrate returned: the customer first, inserted or updated per isNew, then
        /// the audiograms at indexes 0 and 1, then the shoebox record.
        /// </summary>
        private static void Save(ICustomerDataManager customers, ShoeboxIntegratedData data, bool isNew)
        {
            customers.SaveCustomer(data.Customer, isNew);
            customers.SaveAudiogram(data.Audiograms[0]);
            customers.SaveAudiogram(data.Audiograms[1]);
            customers.SaveShoeboxData(data.Shoebox);
        }

        [Fact]
        public void SecondQuickTest_IsMergedIntoTheCustomerOfTheFirst()
        {
            using (var db = new BasicCoreDb())
            {
                var customers = db.Resolve<ICustomerDataManager>();
                var integrator = db.Resolve<ShoeboxIntergrator>();

                // The first result creates the customer and is saved as new.
                var first = integrator.Integrate(QuickTest("p-1", "\"Lu\"", new[] { 40, 40, 40, 40 }, new[] { 50, 50, 50, 50 }));
                Save(customers, first, true);
                // Same participant id with a null first name, saved as an update; the name check
                // below shows the null does not overwrite "Lu".
                var second = integrator.Integrate(QuickTest("p-1", "null", new[] { 60, 60, 60, 60 }, new[] { 70, 70, 70, 70 }));
                Save(customers, second, false);

                // Single throws if the second result had produced its own customer.
                var customer = customers.GetCustomers().Single();
                Assert.Equal(first.Customer.CustomerId, customer.CustomerId);
                Assert.Equal("Lu", customer.FirstName);
                Assert.True(customer.IsAudiogramExists);
                var left = customers.GetAudiogram(customer.CustomerId, EnumEarSide.Left);
                // 60 and 70 come from the second result, so its audiograms replaced the first's.
                Assert.Equal(60, left.Frequency2KHz);
                Assert.Equal(EnumHearingTestType.quickTestBracketing, left.HearingTestType);
                Assert.Equal(70, customers.GetAudiogram(customer.CustomerId, EnumEarSide.Right).Frequency500Hz);
                Assert.Equal("shop-7", customers.GetShoeboxDataByCustomerId(customer.CustomerId).SenderId);
            }
        }

        [Fact]
        public void UnreadableOrIncompleteResults_AreRefusedAndTheErrorLogged()
        {
            using (var db = new BasicCoreDb())
            {
                var integrator = db.Resolve<ShoeboxIntergrator>();

                // Reused below as the base for the participant-less JSON.
                var valid = QuickTest("p-2", "\"Al\"", new[] { 40, 40, 40, 40 }, new[] { 130, 130, 130, 130 });
                Assert.NotNull(integrator.Integrate(valid));

                // A tone out of the audiogram's range leaves the ear incomplete.
                Assert.Null(integrator.Integrate(QuickTest("p-2", "\"Al\"", new[] { 40, 40, 130, 40 }, new[] { 50, 50, 50, 50 })));
                // Without a participant: the error goes to App Center, that is the log.
                Assert.Null(integrator.Integrate(valid.Replace("\"participant\"", "\"someone\"")));
                // Both refusals above run before this read, so either may have written the
                // matching log entry.
                Assert.Contains("ShoeboxIntegration", File.ReadAllText(AppData.LogFilePath));
            }
        }
    }
}
