namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A document of a patient in the company cloud (JSON): its payload per ear or for both ears.
    /// </summary>
    public class Document
    {
        public string documentId { get; set; }

        public string patientId { get; set; }

        public string documentType { get; set; }

        public string documentTypeVersion { get; set; }

        public object payloadLeft { get; set; }

        public object payloadRight { get; set; }

        public object payloadBoth { get; set; }
    }
}
