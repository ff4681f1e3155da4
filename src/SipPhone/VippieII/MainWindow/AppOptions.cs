using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;
using SipPhone.App;

namespace SipPhone.VippieII.MainWindow
{
    /// <summary>
    /// The options the window's debug menu sets: how much the log records, and as whom the user's presence is
    /// published (kept with the user's settings and published again at once).
    /// </summary>
    internal class AppOptions
    {
        public const string PUBLIC_AS_KEY = "PublicAs";

        public void enableDebugging(bool enabled)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            hierarchy.Root.Level = enabled ? Level.Debug : Level.Info;
            hierarchy.RaiseConfigurationChanged(System.EventArgs.Empty);
        }

        public void goPublicAsRichContent()
        {
            goPublicAs("RichContent");
        }

        public void goPublicAsHomeUser()
        {
            goPublicAs("HomeUser");
        }

        public void goPublicAsEmployee()
        {
            goPublicAs("Employee");
        }

        private static void goPublicAs(string kind)
        {
            AppCenter.Instance.UpdateAppDataField(PUBLIC_AS_KEY, kind);
            AppCenter.Instance.PublishUserComment(0);
        }
    }
}
