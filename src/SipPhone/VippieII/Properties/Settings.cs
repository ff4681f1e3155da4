/*
 * Exposes one read-only application setting, the thumbnail size, through a single shared instance.
 * THUMB_SIZE reads it from the settings store, which falls back to 160 by 120, and getThumbSize
 * only forwards to it.
 */
namespace SipPhone.VippieII.Properties
{
    /// <summary>User-independent program settings that are not branding: the size chat pictures are shrunk to.</summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that calls from several threads are serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("160, 120")]
        public System.Drawing.Size THUMB_SIZE
        {
            // Application scope gives the property no setter, so it stays read-only while the
            // program runs.
            get { return (System.Drawing.Size)this["THUMB_SIZE"]; }
        }

        public System.Drawing.Size getThumbSize()
        {
            return THUMB_SIZE;
        }
    }
}
