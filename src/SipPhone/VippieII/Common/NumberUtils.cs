using NGPOEOIGBBOCEPGCONEFJPFCFPGJEMCPDMCA;

namespace SipPhone.VippieII.Common
{
    internal static class NumberUtils
    {
        /// <summary>The dialpad's number cleaner: digits and * and #, without a leading + or 011.</summary>
        internal static string cleanNumber(string number)
        {
            return ABDPLBKKKAJCPAPBLHNFACGBFLOHEAHNFCEF.OIFGLOPIMFKPLCDLEEGFIIHLINGPIDAFNGAG(number);
        }
    }
}
