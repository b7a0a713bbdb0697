using Foundation.Core.BusinessLayer.Configuration;

namespace Foundation.Core.BusinessLayer.Bootstrapper
{
    /// <summary>
    /// What the application hands the Foundation layer at start; copied into AppData.
    /// </summary>
    public class FoundationBootstrapperConfiguration
    {
        public EnumBrand ApplicationBrand { get; set; }

        public bool IsAlphaBuild { get; set; }

        public EnumPlatform ApplicationPlatform { get; set; }

        public EnumApplication ApplicationName { get; set; }

        public string LogFilePath { get; set; }

        public string DbPath { get; set; }

        public string DbPassword { get; set; }

        public object ApplicationContext { get; set; }

        public object ActivityContext { get; set; }
    }
}
