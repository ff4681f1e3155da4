/*
 * Turns an emoticon enum value into the bitmap that shows it in chat, using one static lookup that
 * keeps no state of its own. GetImage switches on the value and maps each of the 52 named cases,
 * em01 through em52, to the resource accessor with the same number, so em07 yields Emot07(). Any
 * value outside those cases falls through to a blank bitmap the size of the first emoticon.
 * Callers therefore get a bitmap back from this method rather than null.
 */
using System.Windows.Forms;

namespace EmoticonSupport
{
    /// <summary>
    /// Has no access modifier, so it is internal and only code in the same assembly can reach it.
    /// It has no fields, so callers share nothing through it except the resources it returns.
    /// </summary>
    class EmoticonImages
    {
         /// <summary>
         /// Stops the JIT from inlining GetImage into its callers, so it always runs as its own
         /// call and shows up as its own frame in stack traces.
         /// </summary>
         [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         public static System.Drawing.Bitmap GetImage(SipPhone.VippieII.Chat.Helpers.EmotEnum emot) {
            // Every listed case returns at once, so no case falls through into another and the
            // order of the cases does not change the result.
            switch(emot)
            {
               // This first case also sets the size used by the default branch at the end, so
               // changing Emot01's dimensions also changes the size of the placeholder.
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em01:
                  // Whatever Emot01() returns is passed straight back with no copy made here, so
                  // ownership and disposal of the bitmap follow whatever the resource accessor
                  // does.
                  return ChatResources.Emoticons.Emot01();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em02:
                  return ChatResources.Emoticons.Emot02();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em03:
                  return ChatResources.Emoticons.Emot03();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em04:
                  return ChatResources.Emoticons.Emot04();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em05:
                  return ChatResources.Emoticons.Emot05();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em06:
                  return ChatResources.Emoticons.Emot06();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em07:
                  return ChatResources.Emoticons.Emot07();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em08:
                  return ChatResources.Emoticons.Emot08();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em09:
                  return ChatResources.Emoticons.Emot09();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em10:
                  return ChatResources.Emoticons.Emot10();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em11:
                  return ChatResources.Emoticons.Emot11();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em12:
                  return ChatResources.Emoticons.Emot12();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em13:
                  return ChatResources.Emoticons.Emot13();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em14:
                  return ChatResources.Emoticons.Emot14();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em15:
                  return ChatResources.Emoticons.Emot15();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em16:
                  return ChatResources.Emoticons.Emot16();
               
               // To add an emoticon, add an enum member and a matching case here. Without the
               // case, the new value gets the blank placeholder instead of its image.
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em17:
                  return ChatResources.Emoticons.Emot17();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em18:
                  return ChatResources.Emoticons.Emot18();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em19:
                  return ChatResources.Emoticons.Emot19();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em20:
                  return ChatResources.Emoticons.Emot20();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em21:
                  return ChatResources.Emoticons.Emot21();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em22:
                  return ChatResources.Emoticons.Emot22();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em23:
                  return ChatResources.Emoticons.Emot23();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em24:
                  return ChatResources.Emoticons.Emot24();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em25:
                  return ChatResources.Emoticons.Emot25();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em26:
                  return ChatResources.Emoticons.Emot26();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em27:
                  return ChatResources.Emoticons.Emot27();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em28:
                  return ChatResources.Emoticons.Emot28();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em29:
                  return ChatResources.Emoticons.Emot29();
               
               // The enum suffix and the accessor suffix must stay in step, because nothing checks
               // the pairing. A typo such as em30 returning Emot31 would compile and quietly show
               // the wrong image.
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em30:
                  return ChatResources.Emoticons.Emot30();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em31:
                  return ChatResources.Emoticons.Emot31();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em32:
                  return ChatResources.Emoticons.Emot32();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em33:
                  return ChatResources.Emoticons.Emot33();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em34:
                  return ChatResources.Emoticons.Emot34();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em35:
                  return ChatResources.Emoticons.Emot35();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em36:
                  return ChatResources.Emoticons.Emot36();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em37:
                  return ChatResources.Emoticons.Emot37();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em38:
                  return ChatResources.Emoticons.Emot38();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em39:
                  return ChatResources.Emoticons.Emot39();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em40:
                  return ChatResources.Emoticons.Emot40();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em41:
                  return ChatResources.Emoticons.Emot41();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em42:
                  return ChatResources.Emoticons.Emot42();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em43:
                  return ChatResources.Emoticons.Emot43();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em44:
                  return ChatResources.Emoticons.Emot44();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em45:
                  return ChatResources.Emoticons.Emot45();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em46:
                  return ChatResources.Emoticons.Emot46();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em47:
                  return ChatResources.Emoticons.Emot47();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em48:
                  return ChatResources.Emoticons.Emot48();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em49:
                  return ChatResources.Emoticons.Emot49();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em50:
                  return ChatResources.Emoticons.Emot50();
               
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em51:
                  return ChatResources.Emoticons.Emot51();
               
               // This is the highest pair the switch handles, and no case comes after it.
               case SipPhone.VippieII.Chat.Helpers.EmotEnum.em52:
                  return ChatResources.Emoticons.Emot52();
               
               // Reached for any value that has no case above, for example an integer cast to
               // EmotEnum that matches none of em01 to em52.
               default:
                  // Calls Emot01() twice, once for Width and once for Height, then builds a new
                  // bitmap of that size with nothing drawn into it. Each miss creates a fresh
                  // object that only the caller holds, so the caller must dispose it. For example,
                  // if Emot01 is 19 by 19 pixels, an unknown value yields an empty 19 by 19
                  // bitmap, so text layout keeps the same spacing as a real emoticon.
                  return new System.Drawing.Bitmap(ChatResources.Emoticons.Emot01().Width, ChatResources.Emoticons.Emot01().Height);
            }
         }
    }
}
