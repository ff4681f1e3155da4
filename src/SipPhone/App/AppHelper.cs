using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using SipPhone.VippieII.Properties;

namespace AppHelpers
{
    /// <summary>
    /// Keeps the user's own avatar: the picture file it was last given, read as a picture and as a thumbnail of the
    /// program's thumbnail size.
    /// </summary>
    public class AppHelper
    {
        private string avatarPath = "";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAvatarPath(string newAvatarPath)
        {
            avatarPath = newAvatarPath ?? "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAvatarPath()
        {
            return avatarPath;
        }

        /// <summary>
        /// The avatar, read whole so the file is not kept open; null when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetAvatar()
        {
            if (!File.Exists(avatarPath))
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(avatarPath)))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetThumb()
        {
            using (Bitmap avatar = GetAvatar())
            {
                return avatar == null ? null : new Bitmap(avatar, Settings.Default.getThumbSize());
            }
        }
    }
}
