/*
 * Each member builds a new transparent image from BlankImage.Create on every call, so nothing here
 * is shared or cached and each caller owns the object it gets.
 */
using System.Drawing;

namespace SipPhone.VippieII.Properties
{
    /// <summary>Pictures of round backgrounds, social links and the tray; their names are hidden, so each is a blank placeholder.</summary>
    internal static class AppImages
    {
        /// <summary>
        /// The only 50 by 50 entry; the twelve other Bitmap members are all 32 by 32.
        /// </summary>
        internal static Bitmap AIICNGKHKBKHILCODHICCFMKOHHLLGLDGEMB() { return SipPhone.VippieII.Properties.BlankImage.Create(50, 50); }

        /// <summary>
        /// Nine members in a row from here return 32 by 32 bitmaps before the icon breaks the run.
        /// </summary>
        internal static Bitmap AJHKALJEGLABFPJBLJKHFKLMOPJANHBCPHDP() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap BPMLPGKGHKELNNPHIONHDADGOKLFFOKMPBIM() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap CDFGBOEJLPEBKFDCKGACOPOBMEMJCHDHOPAL() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap FAEDKNKFDDJCLFOIGJJHCNOJKCKFDBHCDDDG() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap FCDMPAHEMKHKNBABDEJMPDJBMJFGAGJNHOPJ() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap FLPGDAIAMGNPPKFJKDBJEJFLMFIDGBLILGFK() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap JJOJIJOEIALPLBAPGJGECDHOPMAJCLIDIDKC() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap KMODMMEJJFJCEMKNPDPOJPDILGFGDHIHJLFC() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap LJOFLBBOLMBEDJKBGAPDIBMAEHCCAPJAGJPE() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        /// <summary>
        /// The only Icon: a new 16 by 16 blank bitmap is turned into an icon through its Windows
        /// icon handle.
        /// </summary>
        internal static Icon LLAIONOOBDAGDHGJPABIBHDDPKJEBFNKGEHB() { return Icon.FromHandle(SipPhone.VippieII.Properties.BlankImage.Create(16, 16).GetHicon()); }

        /// <summary>
        /// The last three members go back to 32 by 32 bitmaps.
        /// </summary>
        internal static Bitmap MLGNMJDCNMOLLOKBIKPKCNHKBBBFFICKODME() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap NKJAPNHNAOJALFPPNGDKAALOEBPKHKOGPLPA() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }

        internal static Bitmap PPPEFNCAEKIJMEHGDFNMOCHJFDAOJLANKDAF() { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); }
    }
}
