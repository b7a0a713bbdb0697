namespace Foundation.Core.BusinessLayer.AnswerParser
{
    /// <summary>
    /// Result of merging the configuration files of the left and the right hearing instrument.
    /// </summary>
    public enum EnumConfigFileMergeStatus
    {
        Success,
        Failed
    }
}
