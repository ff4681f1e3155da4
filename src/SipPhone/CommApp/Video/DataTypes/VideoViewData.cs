/*
 * Carries the per-call state for one video view: call id, direction, native video handle, owning
 * panel object, and two slots for replacing a window procedure.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Runtime.CompilerServices;

namespace SipPhone.CommApp.Video.DataTypes
{
    public class VideoViewData
    {
        public string callID;
        public bool incoming;
        public IntPtr vid;
        public object panelOwner;

        public IntPtr win32OrigProc;
        public Win32WndProcHandler win32NewProcHandler;

        /// <summary>
        /// Has the parameter and return shape of a Win32 window procedure.
        /// </summary>
        public delegate IntPtr Win32WndProcHandler(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoViewData(string newCallID, bool newIncoming, IntPtr newVid)
        {
            this.callID = newCallID;
            this.incoming = newIncoming;
            this.vid = newVid;
            // Both window-procedure slots start empty and stay so until other code assigns them.
            win32OrigProc = IntPtr.Zero;
            win32NewProcHandler = null;
        }

    }
}
