/*
 * Supplies the busy spinner's frames as bitmaps. Each of the thirty-two methods returns what
 * BlankImage.Create gives for 68 by 68 pixels, so every frame has the same size. The class holds
 * no fields, so callers can use the methods in any order and as often as they like.
 */
using System.Drawing;

namespace SipPhone.VippieII.Properties
{
    /// <summary>Pictures of the busy spinner; their names are hidden, so each is a blank placeholder.</summary>
    internal static class SpinnerImages
    {
        /// <summary>
        /// Each call asks BlankImage.Create again, because nothing here keeps a result between
        /// calls. Because every frame has the same 68 by 68 size, a caller can switch between
        /// frames without resizing the control that shows them.
        /// </summary>
        internal static Bitmap AEEKFEJGJEOFMCLFGCCIEKOCDPIDPPFIGFGH() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap AMDOADAFIBPIEDNCAOEKELDOIFEFDADFOKKJ() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap BBOHAPAFGODFDOBMDNOEMBMNNKOLKJFMJKBD() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap BGDBMDGKDDPEFDBOONHKPNPALCEGNNDABPFG() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap BGLEIKJPGMMMBCDLECEAKJEHJMCGBDDBMMOO() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        /// <summary>
        /// The same size as the others: changing the 68 by 68 here but not elsewhere would give the
        /// spinner frames of mixed sizes.
        /// </summary>
        internal static Bitmap BJODMKHNFDFNJJKJFLBAAKGEDHEJGHOPJFDA() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap BNKBEGONFMGDMCPNMEHJFCOKFCBOGJDPKLCA() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap CFFCGLJCBPEAOBNPLGACPLILJOGHCPEPJAJI() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap COECODOLBGDGCOGJNHLKKGLICJPOFLAMFEFE() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap CPBJIEAJHHCILGCIKIKPGKMBOEKNDHKCAHAB() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        /// <summary>
        /// The method names carry no order of their own, so any sequence of frames comes from the
        /// caller.
        /// </summary>
        internal static Bitmap DOAKHEHEKJELMDBGDFOOILOKDKCIKHHAPCPO() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap EADEMLOOAHEBLKOAGNEBBFBGBNKMOGMNNBBB() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap EDLAEAFBEFNJHABLJHFBNHDHKNIPPDCFEMAD() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap EMJPIONHFDOCEEBFHHPLDFDHEEJMALPICBEG() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap GLMLNMABHJKAOEEFLFOHCIEOBMJJLBPHMDMN() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        /// <summary>
        /// Like every method here, it takes no argument and depends on no state, so the result does
        /// not depend on earlier calls.
        /// </summary>
        internal static Bitmap HEGKNEKGEMBFMGGMJNEBIJEKLNGKPEFIGPOM() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap INPGFJOMGECHEBPFDEEGBPDMJFKONMHFDMLJ() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap JLILHAGBDCCHGJHEGGAODJJBLDOGNBPJDGDC() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap LBOAFJNGJMPFNNJFOCLGMGEMBOMHFHFCMJEG() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap LDMNJBHOAPFHJDBJANICKKLMKPFGKGODHNDA() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        /// <summary>
        /// A new size for the spinner means changing all thirty-two calls together, because each
        /// repeats its own 68 by 68 literal.
        /// </summary>
        internal static Bitmap LIDFAPANJOABJJIOPMKLDDMFAAJMFEDLLJPM() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap LLEDKEJDAGMCDFIHGECEBLBHJGGFNIBCLDHH() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap MCEIHOPKMCFPIEHMNLHIDABOHCOAAPMJKBKL() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap MEBAHKNMAOCNGFBLALCMMHKNPFBODLABCOGF() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap NABJIFFMBHJPMILMCKIFPAMJLLAHPAOKNLJK() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap NJIGIHNFCEFNPIILDCIHAPMAPPBKBAHMKEAD() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        /// <summary>
        /// Returns whatever BlankImage.Create returns, with nothing cached or changed here.
        /// </summary>
        internal static Bitmap NMMLGIBFKLHAOCIEDPKLOCKKBHPCNPBPBAHF() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap OBLDCFCMPMLLNOGDALLELPDADOLCLGDKOACC() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap OLNFFOFOAEJAJNECOMLEDJICNHHADGKCFONP() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap PHLPKPAKBPIAKOBOFOOEICMAHAKLMJICPIHF() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        internal static Bitmap PJEFMIHNLJEKCFMNDIPNIEDLCHKMGKECPNNN() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }

        /// <summary>
        /// The last of the thirty-two frames, with the same size and source as the rest.
        /// </summary>
        internal static Bitmap PMGDLKFPFNIHOKBCDFKONMDLHNPKKKMNIIMP() { return SipPhone.VippieII.Properties.BlankImage.Create(68, 68); }
    }
}
