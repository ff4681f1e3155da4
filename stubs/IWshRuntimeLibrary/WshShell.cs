// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary, a COM library that is not on this machine):
// WshShell.CreateShortcut and the shortcut's TargetPath and Save, the members the program uses. A shortcut is saved
// as a small text file in INI form, [Shortcut] with the TargetPath it points to, in place of a Windows .lnk file.
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        // As the COM object does, this hands back a shortcut object, which the caller takes as an IWshShortcut.
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(Path.GetFullPath(pathLink));
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string fullName;

        public WshShortcut(string fullName)
        {
            this.fullName = fullName;
            TargetPath = "";
        }

        public string TargetPath { get; set; }

        public void Save()
        {
            File.WriteAllText(fullName, "[Shortcut]\r\nTargetPath=" + TargetPath + "\r\n", Encoding.UTF8);
        }
    }
}
