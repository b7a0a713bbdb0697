/*
 * Converts between local Customer records and the cloud's Patient records with their MFAPatient
 * Documents, in both directions. CloudToApp starts from the stored customer with the same GUID, or
 * a new one, and copies the patient fields onto it. It then copies device-state fields from the
 * matching document's payload. AppToCloud builds one Patient and one MFAPatient Document per
 * customer and returns both lists as a tuple. The repository, the date parser and the version
 * table come from the Autofac container when the object is constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using Newtonsoft.Json.Linq;
using Utility = Basic.Core.ServiceAccessLayer.Utility;

namespace Basic.Core.ServiceAccessLayer
{
    public class CustomerMapping
    {
        #region Private Fields

        private ICustomerRepository _customerRepository;
        private DocumentVersion _documentVersion;
        private DocumentVersion _docVersion;
        private EnumerationMapping _enumMapping;
        private Utility _utils;

        #endregion
        #region Constructor

        public CustomerMapping()
        {
            // Dependencies are resolved in the constructor, so AutofacContainer.IoCContainer must
            // already be built before any CustomerMapping is created.
            ResolveContainerObjects();
        }

        #endregion

        #region Public Methods

        public IList<Customer> CloudToApp(IList<Patient> changedPatients, IList<Document> changedPatientDocuments)
        {
            IList<Customer> cloudDataset = new List<Customer>();

            // A single null element rejects the whole batch, not just that entry, and the result
            // is an empty list.
            if (changedPatients == null || !changedPatients.Any() || changedPatients.Any(patient => patient == null))
            {
                return cloudDataset;
            }
            foreach (var changedPatient in changedPatients)
            {
                // New customers get an id made from the last name and the time of day to the
                // microsecond. For example, "Lee" at 03:04:05.123456 gives "Lee03.04.05.123456".
                // The format uses a 12-hour clock and no date.
                var customer = _customerRepository.GetCustomerByGuid(changedPatient.patientId) ?? new Customer
                {
                    CustomerId = changedPatient.lastName + DateTime.Now.ToString("hh.mm.ss.ffffff"),
                    Guid = changedPatient.patientId
                };

                customer.LastName = changedPatient.lastName;
                customer.FirstName = changedPatient.firstName;
                // An unparseable or null date of birth becomes default(DateTime) instead of
                // throwing, so one bad field does not stop the sync.
                customer.DateOfBirth = _utils.DateTimeParse(changedPatient.dateOfBirth);
                customer.EmailId = changedPatient.email;
                customer.MobileNumber = changedPatient.phone;
                customer.Notes = changedPatient.clientInfo;

                if (changedPatientDocuments != null && changedPatientDocuments.Any())
                {
                    if (changedPatientDocuments.Any(patient => patient != null))
                    {
                        // Only the first document whose patientId matches is used; later matches
                        // for the same patient are ignored.
                        var changedPatientDocument =
                            changedPatientDocuments.FirstOrDefault(
                                p => p != null && p.patientId == changedPatient.patientId);
                        if (changedPatientDocument != null)
                        {
                            // The payload is converted through a JObject so a loosely typed
                            // payload object can be read back as an MfaPatient.
                            var jObject = JObject.FromObject(changedPatientDocument.payloadBoth);
                            // When this condition holds, continue skips the Add below, so the
                            // customer is left out of the result entirely.
                            if(jObject == null) continue;

                            var mfaPatient = jObject.ToObject<MfaPatient>();
                            if (mfaPatient != null)
                            {
                                customer.IsAudiogramExists = mfaPatient.isAudiogramExists;
                                customer.RecommendationStatus = mfaPatient.recommendationStatus;
                                customer.CurrentEarSide = mfaPatient.CurrentEarSide;
                                customer.LeftPairingAddress = mfaPatient.leftPairingAddress;
                                customer.RightPairingAddress = mfaPatient.rightPairingAddress;
                                customer.IsRightEarPairingDone = mfaPatient.isRightEarPairingDone;
                                customer.IsLeftEarPairingDone = mfaPatient.isLeftEarPairingDone;
                                customer.IsRightEarFittingDone = mfaPatient.isRightEarFittingDone;
                                customer.IsLeftEarFittingDone = mfaPatient.isLeftEarFittingDone;
                                customer.LastPairedEarSide = mfaPatient.lastPairedEarSide;
                                customer.LastSwitchedOffEarSide = mfaPatient.lastSwitchedOffEarSide;
                            }
                        }
                    }
                }
                // Customers with no matching document are still added, keeping whatever
                // device-state values they already had.
                cloudDataset.Add(customer);
            }
            return cloudDataset;
        }

        public Tuple<IList<Patient>, IList<Document>> AppToCloud(IList<Customer> changedCustomers)
        {
            IList<Patient> cloudCustomers = new List<Patient>();
            IList<Document> cloudPatientSyncDocuments = new List<Document>();
            // The tuple holds references to the two lists, so the items added in the loop appear
            // in the returned tuple.
            var tuple = new Tuple<IList<Patient>, IList<Document>>(cloudCustomers, cloudPatientSyncDocuments);

            // As in CloudToApp, any null customer makes the method return both lists empty.
            if (changedCustomers == null || !changedCustomers.Any() || changedCustomers.Any(customer => customer == null))
            {
                return tuple;
            }
            foreach (var customer in changedCustomers)
            {
                var cloudCustomer = new Patient
                {
                    patientId = customer.Guid,
                    firstName = customer.FirstName,
                    lastName = customer.LastName,
                    phone = customer.MobileNumber,
                    email = customer.EmailId,
                    dateOfBirth = customer.DateOfBirth.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    clientInfo = customer.Notes,
                    age = customer.Age
                };
                cloudCustomers.Add(cloudCustomer);
                var mfaPatient = new MfaPatient()
                {
                    recommendationStatus = customer.RecommendationStatus,
                    isAudiogramExists = customer.IsAudiogramExists,
                    isLeftEarFittingDone = customer.IsLeftEarFittingDone,
                    isRightEarFittingDone = customer.IsRightEarFittingDone,
                    isLeftEarPairingDone = customer.IsLeftEarPairingDone,
                    isRightEarPairingDone = customer.IsRightEarPairingDone,
                    CurrentEarSide = customer.CurrentEarSide,
                    rightPairingAddress = customer.RightPairingAddress,
                    leftPairingAddress = customer.LeftPairingAddress,
                    lastPairingTimeStamp = customer.LastPairingTimeStamp,
                    lastPairedEarSide = customer.LastPairedEarSide,
                    lastSwitchedOffEarSide = customer.LastSwitchedOffEarSide
                };
                // The customer GUID is both documentId and patientId; CloudToApp pairs a document
                // with a patient by that patientId.
                var cloudPatientSyncDocument = new Document()
                {
                    documentType = DocumentTypes.MFAPatient.ToString(),
                    documentId = customer.Guid,
                    patientId = customer.Guid,
                    documentTypeVersion = _documentVersion.GetVersion(DocumentTypes.MFAPatient),
                    payloadBoth = mfaPatient
                };
                cloudPatientSyncDocuments.Add(cloudPatientSyncDocument);

            }

            return tuple;
        }

        #endregion

        #region Private Methods

        private void ResolveContainerObjects()
        {
            // The lifetime scope is disposed when the using block ends, but the resolved objects
            // stay referenced by the fields.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerRepository = scope.Resolve<ICustomerRepository>();
                _enumMapping = scope.Resolve<EnumerationMapping>();
                _docVersion = scope.Resolve<DocumentVersion>();
                _utils = scope.Resolve<Utility>();
                _documentVersion = scope.Resolve<DocumentVersion>();
            }
        }

        #endregion
    }
}
