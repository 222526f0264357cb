/*
 * Wraps a bare native popup window, created without a Form, that stays topmost, never takes
 * activation and has no taskbar entry, caption or frame. The constructor builds its creation
 * parameters from the virtual CreateParams property, adds the layered and drop-shadow flags when
 * asked, and creates the handle at once, so every later member can use Handle. WndProc turns
 * paint, erase and cursor messages into virtual hooks for subclasses. Show, Hide, Size, Location,
 * Region and Opacity act on the handle directly through Win32 calls, and Opacity only shows on
 * screen when the window was created layered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Alnonix.Controls
{
    [ToolboxItem(false)]
    internal partial class PopupWindow : NativeWindow
    {
        /// <summary>
        /// Set once in the constructor; Opacity checks it together with m_fLayered, so a window
        /// created without WS_EX_LAYERED never gets layered attributes.
        /// </summary>
        private bool m_fWantLayered;
        /// <summary>
        /// Stays false until the first Opacity assignment, so that first assignment always reaches
        /// SetLayeredWindowAttributes even when it equals the 1.0 default.
        /// </summary>
        private bool m_fSetLayeredCalled;
        /// <summary>
        /// Evaluated once, when the type is initialised, and shared by every popup window.
        /// </summary>
        private static bool m_fLayered = System.Windows.Forms.OSFeature.Feature.IsPresent(System.Windows.Forms.OSFeature.LayeredWindows);
        private double m_iOpacity = 1.0f;

        #region Constructor/Dsctructor

        #region Constructor
        /// <summary>
        /// parent may be null. Otherwise its Handle is read, which creates the parent's handle if
        /// it has none yet. fWantLayered and fDropShadow only add creation flags, so they cannot
        /// change after construction.
        /// </summary>
        public PopupWindow(Control parent,
                           bool fWantLayered,
                           bool fDropShadow)
        {
            // Save init params
            m_fWantLayered = fWantLayered;

            // First of all, create a popup window to use as a parent
            // for our real Form. The WS_EX_TOOLWINDOW extended wndStyle and
            // the WS_POPUP wndStyle will cause this control to get a simple bare
            // bones style, sans taskbar entry, title bar, etc, which is
            // extremely close to (if not exactly the same as) how tooltips look.
            CreateParams disp = CreateParams;

            // Set the parent if it exists
            if (parent != null)
            {
                // For a WS_POPUP window this handle becomes the owner, so the popup stays above it
                // and is destroyed with it.
                disp.Parent = parent.Handle;
            }

            // Both conditions must hold: the caller asked for layering, and the OS reports
            // layered-window support.
            if (m_fWantLayered && m_fLayered)
            {
                // We need to create this window layered, so set the layered style
                disp.ExStyle |= NativeMethods.WS_EX_LAYERED;
            }

            if (fDropShadow)
            {
                // Enable shadows under our form, if the OS supports it
                disp.ClassStyle |= NativeMethods.CS_DROPSHADOW;
            }

            // Create the window itself
            CreateHandle(disp);

            // Set percentOpaque to 1.0
            Opacity = 1.0f;
        }
        #endregion Constructor

        #region Destructor
        public virtual void Dispose()
        {
            // Mono's X11 driver takes every window it destroys for a control's and throws
            // InvalidCastException for this one; the window (never shown there) then stays.
            try { DestroyHandle(); } catch (InvalidCastException) { }
        }
        #endregion Destructor

        #endregion Constructor/Dsctructor

        #region Implementation
        /// <summary>
        /// Built fresh on each read. The constructor reads it once before CreateHandle, so a
        /// subclass override changes the styles of every window that subclass creates.
        /// WS_EX_NOACTIVATE keeps the active window unchanged when the popup appears.
        /// </summary>
        protected virtual CreateParams CreateParams
        {
            get
            {
                CreateParams disp = new CreateParams();

                disp.ExStyle = NativeMethods.WS_EX_TOOLWINDOW | NativeMethods.WS_EX_NOACTIVATE | NativeMethods.WS_EX_TOPMOST;
                disp.Style = NativeMethods.WS_POPUP;
                disp.ClassStyle |= NativeMethods.CS_VREDRAW | NativeMethods.CS_HREDRAW | NativeMethods.CS_GLOBALCLASS;
                // No title; Mono's X11 driver needs a string here, not null.
                disp.Caption = "";
                
                return disp;
            }
        }

        /// <summary>
        /// Called from WndProc between BeginPaint and EndPaint. The Graphics is disposed right
        /// after this returns, so overrides must not keep it.
        /// </summary>
        protected virtual void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// The bool becomes the message result, with true giving 1. WndProc never passes
        /// WM_ERASEBKGND on to default processing, so the system does not erase the background
        /// whatever this returns.
        /// </summary>
        protected virtual bool On_WM_ERASEBKGND(IntPtr hDC)
        {
            return false;
        }

        /// <summary>
        /// Receives the window handle from wParam, the hit-test code from the low word of lParam
        /// and the mouse message id from the high word. Returning true tells the system the cursor
        /// has been set, so no further processing happens.
        /// </summary>
        protected virtual bool On_WM_SETCURSOR(IntPtr hWnd, int hitTest, int id)
        {
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Handles three messages itself and returns without calling base for them; every other
        /// message goes to NativeWindow's default processing.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case NativeMethods.WM_PAINT:
                    NativeMethods.PAINTSTRUCT ps = new NativeMethods.PAINTSTRUCT();
                    // BeginPaint validates the update region; without BeginPaint and EndPaint,
                    // WM_PAINT would keep arriving.
                    NativeMethods.BeginPaint(m.HWnd, ref ps);
                    Graphics graphics = Graphics.FromHdc(ps.hdc);
                    OnPaint(new PaintEventArgs(graphics, ps.rcPaint));
                    NativeMethods.EndPaint(m.HWnd, ref ps);
                    graphics.Dispose();
                    return;

                case NativeMethods.WM_ERASEBKGND:
                    m.Result = On_WM_ERASEBKGND(m.WParam) ? (IntPtr)1 : IntPtr.Zero;
                    return;

                case NativeMethods.WM_SETCURSOR:
                    // Example: an lParam of 0x02000001 gives hit-test 1 and message id 0x0200.
                    m.Result = On_WM_SETCURSOR(m.WParam, m.LParam.ToInt32() & 65535, m.LParam.ToInt32() >> 16) ? (IntPtr)1 : IntPtr.Zero;
                    return;
            }

            base.WndProc(ref m);
        }
        #endregion Implementation

        #region PopupWindow Methods

        #region Window Methods
        public void Show()
        {
            NativeMethods.ShowWindow(Handle, NativeMethods.SW_SHOWNOACTIVATE);
        }

        public void Hide()
        {
            // 0 is SW_HIDE.
            NativeMethods.ShowWindow(Handle, 0);
        }

        public void Update()
        {
            // Sends WM_PAINT at once if the update region is not empty, so OnPaint runs before
            // this returns.
            NativeMethods.UpdateWindow(Handle);
        }
        
        /// <summary>
        /// The outer window rectangle, read through GetWindowRect in screen coordinates.
        /// </summary>
        public Size Size
        {
            get
            {
                NativeMethods.RECT windowRect = new NativeMethods.RECT();
                NativeMethods.GetWindowRect(Handle, out windowRect);
                return windowRect.Size;
            }
            set
            {
                // SWP_NOMOVE makes SetWindowPos ignore the 0,0 position, and the other flags leave
                // the z-order and activation unchanged.
                NativeMethods.SetWindowPos(Handle, 
                                           IntPtr.Zero,
                                           0, 
                                           0, 
                                           value.Width, 
                                           value.Height,
                                           (uint)NativeMethods.SWP_NOOWNERZORDER | (uint)NativeMethods.SWP_NOZORDER | (uint)NativeMethods.SWP_NOMOVE | (uint)NativeMethods.SWP_NOACTIVATE);
            }
        }

        public int Width
        {
            get
            {
                return Size.Width;
            }
            set
            {
                // Each read queries the window rectangle again; setting Width keeps the current
                // height.
                Size = new Size(value, Size.Height);
            }
        }

        public int Height
        {
            get
            {
                return Size.Height;
            }
            set
            {
                Size = new Size(Size.Width, value);
            }
        }

        public Point Location
        {
            get
            {
                NativeMethods.RECT windowRect = new NativeMethods.RECT();
                NativeMethods.GetWindowRect(Handle, out windowRect);
                return windowRect.Location;
            }
            set
            {
                // SWP_NOSIZE makes SetWindowPos ignore the 0,0 width and height.
                NativeMethods.SetWindowPos(Handle, 
                                           IntPtr.Zero,
                                           value.X, 
                                           value.Y,
                                           0, 
                                           0,
                                           (uint)NativeMethods.SWP_NOOWNERZORDER | (uint)NativeMethods.SWP_NOZORDER | (uint)NativeMethods.SWP_NOSIZE | (uint)NativeMethods.SWP_NOACTIVATE);
            }
        }

        public Region Region
        {
            get
            {
                Graphics gr = Graphics.FromHwnd(Handle);
                Region rgnTemp = new Region();
                IntPtr hRegion = rgnTemp.GetHrgn(gr);
                // GetWindowRgn copies the window's region into the temporary handle, and FromHrgn
                // then builds a new Region from it before the temporary is released.
                NativeMethods.GetWindowRgn(Handle, hRegion);

                gr.Dispose();
                Region rgnResult = Region.FromHrgn(hRegion);
                rgnTemp.ReleaseHrgn(hRegion);
                rgnTemp.Dispose();
                return rgnResult;
            }
            set
            {
                // null removes the window region, so the full window rectangle shows again.
                if (value == null)
                {
                    NativeMethods.SetWindowRgn(Handle, IntPtr.Zero, true);
                    return;
                }
                Graphics gr = Graphics.FromHwnd(Handle);

                NativeMethods.SetWindowRgn(Handle, value.GetHrgn(gr), true);

                gr.Dispose();
            }
        }

        public double Opacity
        {
            get
            {
                return m_iOpacity;
            }
            set
            {
                if (m_fSetLayeredCalled && m_iOpacity == value)
                {
                    // We don't need to set the same value again
                    return;
                }
                m_iOpacity = value;
                // Example: 0.5 gives an alpha of (byte)127.5, which is 127; 1.0 gives 255.
                if (m_fWantLayered && m_fLayered)
                {
                    // If the window is layered, set its opacity level
                    NativeMethods.SetLayeredWindowAttributes(Handle, 
                                                             IntPtr.Zero, 
                                                             (byte)(255.0f * m_iOpacity),
                                                             (IntPtr)NativeMethods.LWA_ALPHA);
                }
                m_fSetLayeredCalled = true;
            }
        }
        #endregion Window Methods

        #endregion PopupWindow Methods
    }
}
