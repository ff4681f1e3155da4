namespace Vippie.MainWindow.Panels
{
    /// <summary>The main window as the presenter the settings page is given.</summary>
    public interface ISettingsPresenter
    {
    }
}
