namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A patient of the company cloud (JSON, lower-camel names).
    /// </summary>
    public class Patient
    {
        public string patientId { get; set; }

        public string firstName { get; set; }

        public string lastName { get; set; }

        public string phone { get; set; }

        public string email { get; set; }

        public string dateOfBirth { get; set; }

        public string clientInfo { get; set; }

        public int age { get; set; }
    }
}
