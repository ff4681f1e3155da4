/*
 * Hands out the chat emoticon pictures through 52 static methods, Emot01 to Emot52, one per
 * emoticon number. Every method makes the same BlankImage.Create call with a width and height of
 * 20, so all 52 results have one 20 by 20 size, and nothing in this class tells one number's
 * picture from another. The class holds no state and caches nothing, so each call goes to Create
 * again, and calls can come in any order and from any number of callers.
 */
using System.Drawing;

namespace ChatResources
{
    /// <summary>Chat emoticon pictures; blank placeholders of one emoticon's size.</summary>
    internal static class Emoticons
    {
        /// <summary>
        /// Width and height are both 20 here, and the other 51 methods pass the same two numbers,
        /// so changing the emoticon size means changing every one of them alike.
        /// </summary>
        internal static Bitmap Emot01() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        /// <summary>
        /// Identical to Emot01. The number in the name is the only thing that tells these methods
        /// apart.
        /// </summary>
        internal static Bitmap Emot02() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot03() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot04() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot05() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot06() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot07() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot08() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot09() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot10() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot11() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot12() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot13() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot14() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot15() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot16() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot17() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot18() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot19() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        /// <summary>
        /// Emot20 follows the same pattern as the rest. The 20 in its name is its number, not its
        /// size.
        /// </summary>
        internal static Bitmap Emot20() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot21() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot22() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot23() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot24() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot25() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot26() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot27() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot28() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot29() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot30() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot31() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot32() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot33() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot34() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot35() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot36() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot37() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot38() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot39() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot40() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot41() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot42() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot43() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot44() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot45() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot46() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot47() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot48() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot49() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot50() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        internal static Bitmap Emot51() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }

        /// <summary>
        /// Emot52 is the highest number and the last method. No method here turns a number into one
        /// of these calls, so a caller names the method it wants.
        /// </summary>
        internal static Bitmap Emot52() { return SipPhone.VippieII.Properties.BlankImage.Create(20, 20); }
    }
}
