/*
 * Holds one piece of a chat line, either an emoticon or a run of text. Kind records which of the
 * two public constructors built it, so readers know whether Emoticon or Text is filled.
 */
using System;
using SipPhone.LanmeniaII.Chat.Helpers;
using SipPhone.LanmeniaII.Chat.Emoticons;

namespace ChatElements
{
    class ChatElement
    {
        public EnumChatElem Kind;
        public float Position;
        public float Extent;
        public EmotObject Emoticon;
        public String Text;

        protected ChatElement() { }
        /// <summary>
        /// Neither public constructor sets Extent, so it starts at zero until a caller assigns it.
        /// </summary>
        public ChatElement(float position, EmotObject emoticon)
        {
            Kind = EnumChatElem.eclEmot;
            Emoticon = emoticon;
            Position = position;
        }

        public ChatElement(float position, String text)
        {
            Kind = EnumChatElem.eclText;
            Text = text;
            Position = position;
        }
    }
}
