namespace SipPhone.Common.Enumerations
{
    /// <summary>
    /// The transport SIP messages go over.
    /// </summary>
    public enum EnumTransportType
    {
        UDP,
        TLS
    }
}
