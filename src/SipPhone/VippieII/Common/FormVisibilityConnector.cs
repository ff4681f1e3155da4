/*
 * Pairs a form with its kind; the constructor sets both once, and the private setters keep them
 * fixed afterwards.
 */
using System.Windows.Forms;

namespace SipPhone.VippieII.Common
{
    /// <summary>The window in the foreground and its kind.</summary>
    public class FormVisibilityConnector
    {
        public FormVisibilityConnector(EnumFormType formType, Form form)
        {
            FormType = formType;
            Form = form;
        }

        public EnumFormType FormType { get; private set; }

        public Form Form { get; private set; }
    }
}
