/*
 * Provides a DevExpress user control that hosts one native video window. setVidHwnd stores the
 * window handle and reparents that window into this control. After that, resizeVid fits it to the
 * client area at a 4:3 aspect ratio using the deferred window-positioning calls, so it depends on
 * setVidHwnd having been called first. SetParent(Panel) does the reverse kind of move, reparenting
 * this control itself under a panel.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.Common.Logger;

namespace SipPhone.CommApp.Video
{
    public partial class PanelOneVideo : XtraUserControl
    {
        /// <summary>
        /// Flips between 0 and 1 on every resizeVid call, which shifts the left edge and width used
        /// for fitting by one pixel.
        /// </summary>
        private int _margin;

        protected IntPtr vidHwnd;
	    private AppCallInfo currCall;
        
        [DllImport("user32.dll", EntryPoint = "SetParent", ExactSpelling = true, CharSet = CharSet.Auto)]
        internal static extern IntPtr SetParent(IntPtr child, IntPtr parent);
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PanelOneVideo()
        {
            this.InitializeComponent();
        }

        public AppCallInfo CurrCall
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.currCall; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.currCall = value; }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setVidHwnd(IntPtr vidPtr)
        {   
            this.vidHwnd = vidPtr;
            // Uses the imported two-handle SetParent; the video window becomes a child of this
            // control's handle.
            SetParent(vidPtr, base.Handle);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParent(Panel parent)
        {
            // Resolves to the imported SetParent(IntPtr, IntPtr), not to this overload, because
            // both arguments are handles.
            SetParent(base.Handle, parent.Handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntPtr getVidHwnd()
        {
            return this.vidHwnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void resizeVid()
        {
            CommonLogger.Debug("resizeVid, margin before: " + this._margin.ToString());
            
            // Example: two calls on a 400-wide client area fit against widths 399 and then 400.
            this._margin = (this._margin == 0 ? 1 : 0);
            CommonLogger.Debug("resizeVid, margin after change: " + this._margin.ToString());
            
            int pX = base.ClientRectangle.Left + this._margin;
            int pW = base.ClientRectangle.Width - this._margin;
            int pY = base.ClientRectangle.Top;
            int pH = base.ClientRectangle.Height;
            double newX, newY, newWidth, newHeight ;
            // Example: 400x240 with margin 1 gives pW 399, ratio 1.66, so height 240, width 320, x
            // trunc(39.5)=39, y 0; 200x300 with margin 0 gives width 200, height 150, y 75. In the
            // wide branch, newX does not add pX. A zero height makes the division infinite or NaN
            // instead of throwing.
            if ((((double)pW / (double)pH) >= 1.3333333333333333))
            {
                newHeight = pH;
                newWidth = System.Math.Truncate(pH * 32d / 24d);
                
                newX = System.Math.Truncate(0.5 * (pW - newWidth));
                newY = pY;
            }
            else
            {
                newWidth = pW;
                newHeight = System.Math.Truncate(pW * 24d / 32d);
                
                newX = pX;
                newY = System.Math.Truncate(0.5 * (pH - newHeight));
            }

            IntPtr hdwp = BeginDeferWindowPos(1);
            
            CommonLogger.Debug("resizeVid, DeferWindowPos with params: left:top: , width:height " + newX.ToString() + ":" + newY.ToString() + " , " + newWidth.ToString() + ":" + newHeight.ToString());
            
            // The zero insert-after handle places the window at the top of the z-order, because no
            // NOZORDER flag is passed. NOCOPYBITS discards the old client contents.
            hdwp = DeferWindowPos(hdwp, this.vidHwnd, new IntPtr(0), (int)newX, (int)newY, (int)newWidth, (int)newHeight, SWP.NOACTIVATE | SWP.SHOWWINDOW | SWP.NOCOPYBITS);

            CommonLogger.Debug("resizeVid, DeferWindowPos result: " + hdwp.ToString());
            
            // A zero result means the deferral failed, so EndDeferWindowPos is skipped and the
            // local camera preview is changed instead.
            if (hdwp != IntPtr.Zero)
            {
                EndDeferWindowPos(hdwp);
            }
            else
            {
                AppCenter.Instance.ChangeLocalCameraPreview();
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }

}
