namespace SipPhone.VippieII.Common
{
    /// <summary>The main window itself, as its parts name it.</summary>
    public interface IMainFormView
    {
    }

    public interface IMainFormAccess : IMainFormView
    {
    }

    public interface IMainView : IMainFormView
    {
    }
}

namespace AppShared
{
    public interface IMainFormView : SipPhone.VippieII.Common.IMainFormView
    {
    }
}

namespace DesktopShell
{
    public interface IMainWindow : SipPhone.VippieII.Common.IMainFormView
    {
    }
}

namespace EngineInterfaces
{
    public interface IEngineHost : SipPhone.VippieII.Common.IMainFormView
    {
    }
}
