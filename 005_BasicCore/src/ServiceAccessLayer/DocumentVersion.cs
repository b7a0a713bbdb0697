/*
 * Holds a fixed table of version strings per document type, filled once in the constructor, and
 * returns the version to stamp on outgoing documents.
 */
using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;

namespace Basic.Core.ServiceAccessLayer
{
    public class DocumentVersion
    {
        private readonly IDictionary<DocumentTypes, string> _documentVersion = new Dictionary<DocumentTypes, string>();

        public DocumentVersion()
        {
            PopulateDocumentVersion();
        }

        private void PopulateDocumentVersion()
        {
            _documentVersion.Add(DocumentTypes.MFAPatient, "1.0");
            _documentVersion.Add(DocumentTypes.Audiogram, "1.0");
            _documentVersion.Add(DocumentTypes.HiSettings, "1.0");
        }

        public string GetVersion(DocumentTypes docType)
        {
            string version;
            // TryGetValue leaves version as null for a type not in the table, so callers get null
            // rather than an exception.
            _documentVersion.TryGetValue(docType, out version);
            return version;
        }
    }
}
