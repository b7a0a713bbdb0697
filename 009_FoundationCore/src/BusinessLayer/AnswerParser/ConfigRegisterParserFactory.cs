namespace Foundation.Core.BusinessLayer.AnswerParser
{
    /// <summary>
    /// Gives the configuration-file parser and processor for a firmware version. Firmware 5, 6 and 7 share one
    /// configuration register layout.
    /// </summary>
    public class ConfigRegisterParserFactory
    {
        private readonly ConfigRegistersParser _configRegistersParser = new ConfigRegistersParser();
        private readonly ConfigFileProcessor _configFileProcessor = new ConfigFileProcessor();

        public ConfigRegistersParser GetConfigRegistersParser(string firmwareVersion)
        {
            return _configRegistersParser;
        }

        public ConfigFileProcessor GetConfigFileProcessor(string firmwareVersion)
        {
            return _configFileProcessor;
        }
    }
}
