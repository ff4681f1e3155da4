namespace SipPhone.LanmeniaII.Classes
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Properties;

    /// <summary>
    /// Localises a control and every control inside it: a text that names one of the program's text resources
    /// is replaced by that resource; any other text stays as it is.
    /// </summary>
    public class WindowsLanguageTextSearch
    {
        private const BindingFlags resourceFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly Control root;

        public WindowsLanguageTextSearch(Control root)
        {
            this.root = root;
        }

        public void runSearch()
        {
            localise(root);
        }

        private static void localise(Control control)
        {
            Type resources = typeof(SipPhone.VippieII.Properties.Resources);
            PropertyInfo property = resources.GetProperty(control.Text, resourceFlags);
            MethodInfo getter = property != null ? property.GetGetMethod(true) : resources.GetMethod(control.Text, resourceFlags, null, Type.EmptyTypes, null);
            if (getter != null && getter.ReturnType == typeof(string))
            {
                // Resource texts may hold the placeholder for the program's short name.
                control.Text = ((string)getter.Invoke(null, null)).Replace("$APPLICATION_NAME_SHORT", ConfigurationSettings.Default.APPLICATION_NAME_SHORT);
            }
            foreach (Control child in control.Controls)
            {
                localise(child);
            }
        }
    }
}
