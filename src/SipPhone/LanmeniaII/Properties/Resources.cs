/*
 * A static class whose fourteen internal methods take no argument and each return the empty-string
 * literal, the same instance as string.Empty, so any text read from one of them is blank. A caller
 * that shows one of these results shows nothing, and one that checks for an empty string finds it
 * empty. No method keeps state, so each may be called any number of times in any order.
 */
namespace SipPhone.LanmeniaII.Properties
{
    /// <summary>Texts of the settings and about panel; their names are hidden, so they stay empty.</summary>
    internal static class Resources
    {
        internal static string BAPLBKPPOFCHFGACJKDBAEAKNIKCMIDJMNBI() { return ""; }

        internal static string BOEHDOPMOCMBPLFPGPKFNLJEKHHCDNMAMKMI() { return ""; }

        internal static string GIHAJAPDDHPMAJGDKJBEHNHHKMKGINIJEGCK() { return ""; }

        internal static string JFHNGEOEEMPDFCCAALOKPLIDHCBDCPFMCMDE() { return ""; }

        internal static string JNMBOBLNKCJHMEJMGEFLOGCMHAJGNAKNLMKF() { return ""; }

        internal static string LCINOAOKLMGODBOGEEFEFFIGHPHJBBLHKLMO() { return ""; }

        internal static string LDEAOIBICPHBPJINMGHMNEMBJMBHOEAFNBNG() { return ""; }

        internal static string LFAFGJOJHHAPEOEKOCAHHDDPIDJLOOHELFPD() { return ""; }

        internal static string MJPIKGIKPOEOBHKBHHFGPMOLGKNKIEFKPNGB() { return ""; }

        internal static string NCDDHFIFIKPODHJPBHEJMHJHDBKJLMNJKNAD() { return ""; }

        internal static string NHLHMNKKAMKMPFPAEEBGDJDMEILDKDNEMOKN() { return ""; }

        internal static string ODCNDAEOBJJPJCIHDBACCPOCLGDAKOIDCELJ() { return ""; }

        internal static string OJAHLOHHJJKDMJIIEKPNFONCFGKLLEKFLMAG() { return ""; }

        internal static string PPLOIMCKFFCFHCKGKONOIOLKLPEPKONEOHPA() { return ""; }
    }
}
