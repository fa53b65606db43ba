namespace CMS.DataCom.Automation
{
    /// <summary>
    /// Result of <see cref="UpdateContactCommand.Execute" />.
    /// </summary>
    public enum UpdateContactCommandResultEnum
    {
        Success,
        SingleMatchNotFound,
        InsufficientCredit,
        ContactIsGlobal,
        FeatureNotAvailable
    }
}
