/*
 * Holds one emoticon: its text, an HTML-encoded copy of that text, its EmotEnum value and an
 * optional image path inside the Graphs folder beside the executable. Only the parameterized
 * constructor fills the encoded copy and builds the image path. The Content setter replaces the
 * text but leaves HtmlContent as the constructor encoded it.
 */
namespace SipPhone.LanmeniaII.Chat.Emoticons
{
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Web;
    using SipPhone.LanmeniaII;
    using SipPhone.VippieII.Chat.Helpers;

    internal class EmotObject
    {
        private string content;
        private string htmlContent;
        private EmotEnum emot;
        /// <summary>
        /// Resolved once per process from the executable's folder, so every image path built here
        /// points into the same Graphs directory.
        /// </summary>
        private static string graphsPath = Path.Combine(Application.StartupPath, "Graphs");
        private string imagePath = "";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmotObject()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmotObject(string content, EmotEnum emot, string imageFile = "")
        {
            this.content = content;
            this.emot = emot;
            // A null or empty file name leaves imagePath at its initializer; otherwise imageFile
            // "smile.png" gives the path Graphs\smile.png under the startup folder.
            if (imageFile != null && imageFile.Length > 0)
            {
                this.imagePath = Path.Combine(graphsPath, imageFile);
            }
            
            // Encoding turns characters such as < and & into entities, so the content ":<" yields
            // ":&lt;" and is shown as text rather than parsed as markup.
            this.htmlContent = System.Web.HttpUtility.HtmlEncode(content);
        }

        public string Content
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.content;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.content = value;
            }
        }

        /// <summary>
        /// Read-only and assigned only in the parameterized constructor, so after the parameterless
        /// constructor it is null.
        /// </summary>
        public string HtmlContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.htmlContent;
            }
        }

        public EmotEnum Emot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.emot;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.emot = value;
            }
        }

        public string ImagePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.imagePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.imagePath = value;
            }
        }
    }
}
