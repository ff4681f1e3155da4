namespace SipPhone.CommApp.Video
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    partial class PanelOneVideo
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private IContainer components;

        [Flags]
        private enum SWP : uint
        {
            NOACTIVATE = 0x0010,
            SHOWWINDOW = 0x0040,
            NOCOPYBITS = 0x0100
        }

        [DllImport("user32.dll", EntryPoint="DeferWindowPos")]
        private static extern IntPtr DeferWindowPos(IntPtr hWinPosInfo, IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, [MarshalAs(UnmanagedType.U4)] SWP uFlags);

        [DllImport("user32.dll", EntryPoint = "BeginDeferWindowPos")]
        private static extern IntPtr BeginDeferWindowPos(int nNumWindows);

        [DllImport("user32.dll", EntryPoint = "EndDeferWindowPos")]
        private static extern bool EndDeferWindowPos(IntPtr hWinPosInfo);

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PnlMainVideo";
            this.Size = new System.Drawing.Size(160, 120);

            this.ResumeLayout(false);
        }

    }

}
