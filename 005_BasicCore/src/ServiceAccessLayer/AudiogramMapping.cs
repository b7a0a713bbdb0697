/*
 * Translates audiograms between the cloud's MFA document form and the app's per-ear Audiogram
 * records, in both directions. CloudToApp finds each document's patient through the customer
 * repository or the batch of changed customers. It then reads the left and right payloads into
 * existing or new per-ear audiograms through GetUpdatedAudiogram. AppToCloud does the reverse:
 * GetAudiogramPoints turns each audiogram into six frequency points, and audiograms of the same
 * customer are merged into one document, one ear per payload. Both helpers share the frequency set
 * 250, 500, 1000, 2000, 4000 and 8000 Hz, so a point outside it is dropped on the way in.
 */
using System;
using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Model;
using Foundation.Core.BusinessLayer.Model.Annotations;
using MobileFitting.Core.BusinessLayer.DBManager;
using Newtonsoft.Json.Linq;
using System.Linq;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Core.ServiceAccessLayer
{



    /// <summary>
    /// Converts MFA audiogram format from cloud to app and vice versa
    /// </summary>
    public class AudiogramMapping
    {

        /// <summary>
        /// Supplies the Guid for an audiogram created in CloudToApp when the repository has none
        /// for that customer and ear.
        /// </summary>
        private readonly GuidCreator _guidCreator;
        private readonly IAudiogramRepository _audiogramRepository;
        private readonly ICustomerRepository _customerRepository;
        /// <summary>
        /// Gives the documentTypeVersion stamped on every document that AppToCloud creates.
        /// </summary>
        private readonly DocumentVersion _documentVersion;
        private EnumerationMapping _enumMapping;

        public AudiogramMapping([NotNull] ICustomerRepository customerRepository, [NotNull] IAudiogramRepository audiogramRepository, [NotNull] EnumerationMapping enumerationMapping, [NotNull] DocumentVersion documentVersion, [NotNull] GuidCreator guidCreator)
        {

            _customerRepository = customerRepository;
            _audiogramRepository = audiogramRepository;
            _enumMapping = enumerationMapping;
           _documentVersion = documentVersion;
           _guidCreator = guidCreator;
        }

        /// <summary>
        ///     Converts MFA audiogram docuemnts to app audiogram
        /// </summary>
        /// <param name="changedDocuments"> MFA audiogram</param>
        /// <param name="changedCustomers"> </param>
        /// <returns></returns>
        public IList<Audiogram> CloudToApp([NotNull] IList<Document> changedDocuments,IList<Customer> changedCustomers)
        {
            // The result is an empty list for null or empty input, and also when any element is
            // null, so one null document rejects the whole batch and not just itself.
            IList<Audiogram> result = new List<Audiogram>();
            if (changedDocuments == null || !changedDocuments.Any() || changedDocuments.Any(audiogram => audiogram == null))
            {
                return result;
            }

            foreach (var changedDocument in changedDocuments)
            {
                // A patient not yet stored locally may arrive in the same sync as
                // changedCustomers. The document is then matched against that list by Guid, and it
                // is skipped when neither source knows the patient.
                var customer = _customerRepository.GetCustomerByGuid(changedDocument.patientId);
                if (customer == null)
                {
                    if (changedCustomers != null)
                    {
                        customer = changedCustomers.FirstOrDefault(x => x.Guid == changedDocument.patientId);
                    }
                    if (customer == null)
                    {
                        continue;
                    }
                }

                if (changedDocument.payloadLeft != null || changedDocument.payloadRight != null)
                {
                    if (changedDocument.payloadLeft != null)
                    {
                        // The untyped payload is converted into an MfaAudiogram by round-tripping
                        // it through a JObject.
                        var jObject = JObject.FromObject(changedDocument.payloadLeft);
                        if (jObject == null)
                        {
                            continue;
                        }
                        var mfaAudiogram = jObject.ToObject<MfaAudiogram>();

                        // An existing audiogram for this customer and ear is updated in place, so
                        // it keeps its Guid. Only when none exists is a new one created with a
                        // fresh Guid, the customer id and the ear side.
                        var audiogram = _audiogramRepository.GetAudiogram(customer.CustomerId, EnumEarSide.Left);
                        if (audiogram == null)
                        {
                            audiogram = new Audiogram();
                            audiogram.CustomerId = customer.CustomerId;
                            audiogram.Guid = _guidCreator.GetGuid();
                            audiogram.EarSide = EnumEarSide.Left;
                        }

                        // curvePTA is used over curveAC when both are present. When neither is
                        // present, nothing is added to the result for this ear and the audiogram
                        // is left unchanged.
                        if (mfaAudiogram.curvePTA != null)
                        {
                            var frequencyList = mfaAudiogram.curvePTA;
                            audiogram = GetUpdatedAudiogram(audiogram, frequencyList);
                            result.Add(audiogram);
                        }
                        else if (mfaAudiogram.curveAC != null)
                        {
                            var frequencyList = mfaAudiogram.curveAC;
                            audiogram = GetUpdatedAudiogram(audiogram, frequencyList);
                            result.Add(audiogram);
                        }
                    }
                    if (changedDocument.payloadRight != null)
                    {
                        // The right payload goes through the same steps as the left one, reading
                        // and updating the customer's right-ear audiogram.
                        var jObject = JObject.FromObject(changedDocument.payloadRight);
                        if (jObject != null)
                        {
                            var mfaAudiogram = jObject.ToObject<MfaAudiogram>();

                            var audiogram = _audiogramRepository.GetAudiogram(customer.CustomerId, EnumEarSide.Right);
                            if (audiogram == null)
                            {
                                audiogram = new Audiogram();
                                audiogram.CustomerId = customer.CustomerId;
                                audiogram.Guid = _guidCreator.GetGuid();
                                audiogram.EarSide = EnumEarSide.Right;
                            }
                            if (mfaAudiogram.curvePTA != null)
                            {
                                var frequencyList = mfaAudiogram.curvePTA;
                                audiogram = GetUpdatedAudiogram(audiogram, frequencyList);
                                result.Add(audiogram);
                            }
                            else if (mfaAudiogram.curveAC != null)
                            {
                                var frequencyList = mfaAudiogram.curveAC;
                                audiogram = GetUpdatedAudiogram(audiogram, frequencyList);
                                result.Add(audiogram);
                            }

                        }
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Converts app audiogram to MFA audiogram docuemnts
        /// </summary>
        /// <param name="changedAudiograms">Changed Audiograms</param>
        /// <returns></returns>
        public IList<Document> AppToCloud([NotNull] IList<Audiogram> changedAudiograms)
        {
            // Follows the same empty-result rule as CloudToApp: a null element anywhere returns an
            // empty list.
            IList<Document> result = new List<Document>();

            if (changedAudiograms == null || !changedAudiograms.Any() || changedAudiograms.Any(audiogram => audiogram == null))
            {
                return result;
            }

            foreach (var audiogram in changedAudiograms)
            {
                var customer = _customerRepository.GetCustomer(audiogram.CustomerId);
              
                MfaAudiogram mfaAudiogram;
               
                // The customer's IsAudiogramExists flag chooses the curve. True puts the points in
                // curveAC and false puts them in curvePTA, and the other curve stays null.
                if (customer.IsAudiogramExists)
                {
                    mfaAudiogram = new MfaAudiogram { curveAC = GetAudiogramPoints(audiogram) };
                }
                else
                {
                    mfaAudiogram = new MfaAudiogram { curvePTA = GetAudiogramPoints(audiogram) };
                }


                // Audiograms are grouped per patient: if a document for this customer's Guid
                // already exists, this ear is written into it instead of adding a second document.
                // For example, a left and then a right audiogram of one customer give one document
                // with both payloads, whose documentId is the left audiogram's Guid. A second left
                // audiogram would replace the first left payload.
                if (result.FirstOrDefault(x => x.patientId == customer.Guid) != null)
                {
                    if (audiogram.EarSide == EnumEarSide.Left)
                    {

                        result.FirstOrDefault(x => x.patientId == customer.Guid).payloadLeft = mfaAudiogram;
                    }
                    else if (audiogram.EarSide==EnumEarSide.Right)
                    {

                        result.FirstOrDefault(x => x.patientId == customer.Guid).payloadRight = mfaAudiogram;
                    }

                }
                else
                {
                    // The first audiogram of a customer creates the document, so its Guid becomes
                    // the documentId for both ears.
                    var document = new Document
                    {
                        patientId = customer.Guid,
                        documentId =  audiogram.Guid,
                        documentType = DocumentTypes.Audiogram.ToString(),
                        documentTypeVersion = _documentVersion.GetVersion(DocumentTypes.Audiogram)
                    };
                    // An EarSide other than Left or Right still adds the document, with both
                    // payloads null.
                    if (audiogram.EarSide == EnumEarSide.Left)
                    {

                        document.payloadLeft = mfaAudiogram;
                    }
                    else if (audiogram.EarSide == EnumEarSide.Right)
                    {
                        document.payloadRight = mfaAudiogram;
                    }
                  
                    result.Add(document);
                }

            }
            return result;
        }


        /// <summary>
        /// Yields six points in ascending frequency order, one for each stored threshold, with
        /// frequencies in Hz.
        /// </summary>
        private AudiogramPoint[] GetAudiogramPoints(Audiogram audiogram)
        {
            return new[]
            {
                new AudiogramPoint {frequency = 250, value = audiogram.Frequency250Hz},
                new AudiogramPoint {frequency = 500, value = audiogram.Frequency500Hz},
                new AudiogramPoint {frequency = 1000, value = audiogram.Frequency1KHz},
                new AudiogramPoint {frequency = 2000, value = audiogram.Frequency2KHz},
                new AudiogramPoint {frequency = 4000, value = audiogram.Frequency4KHz},
                new AudiogramPoint {frequency = 8000, value = audiogram.Frequency8KHz}
            };
        }

        /// <summary>
        /// Changes and returns the same audiogram instance. Each point is matched by exact
        /// frequency, so {frequency = 1000, value = v} sets Frequency1KHz to v. Points at other
        /// frequencies, such as 3000, are ignored, and thresholds without a point keep their
        /// previous values. A null array leaves the audiogram unchanged.
        /// </summary>
        private Audiogram GetUpdatedAudiogram(Audiogram audiogram, AudiogramPoint[] points)
        {
            if (points != null)
            {
                foreach (var point in points)
                {

                    switch (point.frequency)
                    {
                        case 250:
                            audiogram.Frequency250Hz = point.value;
                            break;
                        case 500:
                            audiogram.Frequency500Hz = point.value;
                            break;
                        case 1000:
                            audiogram.Frequency1KHz = point.value;
                            break;
                        case 2000:
                            audiogram.Frequency2KHz = point.value;
                            break;
                        case 4000:
                            audiogram.Frequency4KHz = point.value;
                            break;
                        case 8000:
                            audiogram.Frequency8KHz = point.value;
                            break;
                    }
                }
            }
            return audiogram;
        }

    }
}
