// Stand-in for the webcam picture control of the profile page: this platform gives the program no
// camera, so the control says so and offers only Cancel; PictureTaken is never raised.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SipPhone.VippieII
{
    internal class CameraControl : UserControl
    {
        private readonly Label message = new Label();
        private readonly Button cancel = new Button();

        public CameraControl()
        {
            Size = new Size(240, 120);
            BackColor = Color.White;
            message.Text = "No camera is available.";
            message.Dock = DockStyle.Fill;
            message.TextAlign = ContentAlignment.MiddleCenter;
            cancel.Text = "Cancel";
            cancel.Dock = DockStyle.Bottom;
            cancel.Click += delegate(object sender, EventArgs e) { if (Cancel != null) Cancel(this, e); };
            Controls.Add(message);
            Controls.Add(cancel);
        }

        public event EventHandler Cancel;

        /// <summary>Raised with the path of a picture taken; the label is empty when none was taken.</summary>
        public event LabelEditEventHandler PictureTaken;

        public void StartCamera()
        {
            Visible = true;
        }

        public void StopCamera()
        {
            Visible = false;
        }
    }
}
