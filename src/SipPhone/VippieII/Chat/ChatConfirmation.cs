using System.Text.RegularExpressions;

namespace SipPhone.VippieII.Chat
{
    /// <summary>
    /// The marker at the start of a chat message: none, a message id ("~[ID:id]"), an attachment
    /// ("~[ATT RID:'id' type:'t' ext:'e']"), a delivery receipt ("~[CONF:id]") or an unsupported
    /// marker.
    /// </summary>
    public enum EChatFunction
    {
        ecfNONE,
        ecfID,
        ecfATT,
        ecfCONF,
        ecfUNS
    }

    /// <summary>One marker read from the start of a message text, and the text after it.</summary>
    public class ChatConfirmation
    {
        private static readonly Regex Marker = new Regex(@"^~\[(?<name>[A-Z]+)(?<body>[^\]]*)\]", RegexOptions.Compiled);
        private static readonly Regex IdBody = new Regex(@"^:(?<id>.*)$", RegexOptions.Compiled);
        private static readonly Regex AttachmentBody = new Regex(@"^ RID:'(?<id>[^']*)' type:'(?<type>[^']*)' ext:'(?<ext>[^']*)'$", RegexOptions.Compiled);

        public EChatFunction Function = EChatFunction.ecfNONE;
        public string Text = "";
        public string MessageId = "";
        public string AttachmentId = "";
        public string AttachmentType = "";
        public string AttachmentExtension = "";

        /// <summary>
        /// Reads the marker at the start of the text; Text keeps what follows it. Text without a
        /// marker gives ecfNONE with the whole text, a marker of another kind or form gives ecfUNS.
        /// </summary>
        public static ChatConfirmation Parse(string text)
        {
            ChatConfirmation result = new ChatConfirmation();
            result.Text = text ?? "";
            Match marker = Marker.Match(result.Text);
            if (!marker.Success)
            {
                return result;
            }
            result.Text = result.Text.Substring(marker.Length);
            string body = marker.Groups["body"].Value;
            Match id = IdBody.Match(body);
            Match attachment = AttachmentBody.Match(body);
            switch (marker.Groups["name"].Value)
            {
                case "ID":
                    result.Function = id.Success ? EChatFunction.ecfID : EChatFunction.ecfUNS;
                    result.MessageId = id.Success ? id.Groups["id"].Value : "";
                    break;
                case "CONF":
                    result.Function = id.Success ? EChatFunction.ecfCONF : EChatFunction.ecfUNS;
                    result.MessageId = id.Success ? id.Groups["id"].Value : "";
                    break;
                case "ATT":
                    result.Function = attachment.Success ? EChatFunction.ecfATT : EChatFunction.ecfUNS;
                    if (attachment.Success)
                    {
                        result.AttachmentId = attachment.Groups["id"].Value;
                        result.AttachmentType = attachment.Groups["type"].Value;
                        result.AttachmentExtension = attachment.Groups["ext"].Value;
                    }
                    break;
                default:
                    result.Function = EChatFunction.ecfUNS;
                    break;
            }
            return result;
        }
    }
}
