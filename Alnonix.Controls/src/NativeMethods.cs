using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace Alnonix.Controls
{
	/// <summary>
	/// The Windows API functions, structures and constants the controls call. Under Mono on
	/// Linux these libraries are mapped (Alnonix.Controls.dll.config) to the plain stand-in in
	/// stubs/WinApi.
	/// </summary>
	internal static class NativeMethods
	{
		internal const int WM_PAINT = 0x000F;
		internal const int WM_ERASEBKGND = 0x0014;
		internal const int WM_SETCURSOR = 0x0020;
		internal const int WM_NCCALCSIZE = 0x0083;
		internal const int WM_NCHITTEST = 0x0084;
		internal const int WM_NCPAINT = 0x0085;
		internal const int WM_THEMECHANGED = 0x031A;
		internal const int HTTRANSPARENT = -1;
		internal const int GWL_STYLE = -16;
		internal const int GWL_EXSTYLE = -20;
		internal const int WS_BORDER = 0x00800000;
		/// <summary>
		/// 0x80000000 is above int.MaxValue, so unchecked keeps the bit pattern as a negative int.
		/// </summary>
		internal const int WS_POPUP = unchecked((int)0x80000000);
		internal const int WS_EX_TOPMOST = 0x00000008;
		internal const int WS_EX_TOOLWINDOW = 0x00000080;
		internal const int WS_EX_CLIENTEDGE = 0x00000200;
		internal const int WS_EX_LAYERED = 0x00080000;
		internal const int WS_EX_NOACTIVATE = 0x08000000;
		internal const int CS_VREDRAW = 0x0001;
		internal const int CS_HREDRAW = 0x0002;
		internal const int CS_GLOBALCLASS = 0x4000;
		internal const int CS_DROPSHADOW = 0x00020000;
		internal const int SWP_NOSIZE = 0x0001;
		internal const int SWP_NOMOVE = 0x0002;
		internal const int SWP_NOZORDER = 0x0004;
		internal const int SWP_NOACTIVATE = 0x0010;
		internal const int SWP_FRAMECHANGED = 0x0020;
		internal const int SWP_NOOWNERZORDER = 0x0200;
		internal const int SW_SHOWNOACTIVATE = 4;
		internal const int LWA_ALPHA = 0x2;

		/// <summary>
		/// Field order and sequential layout must match the Win32 RECT, because it is marshalled
		/// both by value and as an out parameter.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;

			/// <summary>
			/// Right and Bottom are exclusive, so Left 10 and Right 30 give a width of 20.
			/// </summary>
			public Size Size { get { return new Size(Right - Left, Bottom - Top); } }
			public Point Location { get { return new Point(Left, Top); } }

			public static RECT FromRectangle(Rectangle r)
			{
				RECT rc;
				rc.Left = r.Left; rc.Top = r.Top; rc.Right = r.Right; rc.Bottom = r.Bottom;
				return rc;
			}

			public static implicit operator Rectangle(RECT rc)
			{
				return Rectangle.FromLTRB(rc.Left, rc.Top, rc.Right, rc.Bottom);
			}

			public static implicit operator RECT(Rectangle r)
			{
				return FromRectangle(r);
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct NCCALCSIZE_PARAMS
		{
			/// <summary>
			/// The order must match the native structure: three rectangles, then the pointer.
			/// </summary>
			public RECT rgrc0, rgrc1, rgrc2;
			public IntPtr lppos;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct PAINTSTRUCT
		{
			public IntPtr hdc;
			public int fErase;
			public RECT rcPaint;
			public int fRestore;
			public int fIncUpdate;
			/// <summary>
			/// The 32 reserved bytes give the structure its native size. BeginPaint writes the
			/// whole block.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] rgbReserved;
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern IntPtr LoadLibrary(string lpFileName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

		[DllImport("kernel32.dll")]
		internal static extern bool FreeLibrary(IntPtr hModule);

		[DllImport("user32.dll")]
		internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetDesktopWindow();

		[DllImport("user32.dll")]
		internal static extern IntPtr GetCapture();

		[DllImport("user32.dll")]
		internal static extern bool IsChild(IntPtr hWndParent, IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

		internal static string GetClassName(IntPtr hWnd)
		{
			// Class names longer than 255 characters are cut off, since the count includes the
			// terminating null.
			StringBuilder sb = new StringBuilder(256);
			GetClassName(hWnd, sb, sb.Capacity);
			return sb.ToString();
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		/// <summary>
		/// Returns the previous value of the slot.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

		[DllImport("user32.dll")]
		internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

		[DllImport("user32.dll")]
		internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		internal static extern bool UpdateWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		internal static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

		[DllImport("user32.dll")]
		internal static extern int GetWindowRgn(IntPtr hWnd, IntPtr hRgn);

		[DllImport("user32.dll")]
		internal static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);

		[DllImport("user32.dll")]
		internal static extern bool SetLayeredWindowAttributes(IntPtr hwnd, IntPtr crKey, byte bAlpha, IntPtr dwFlags);

		[DllImport("user32.dll")]
		internal static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);

		[DllImport("user32.dll")]
		internal static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll")]
		internal static extern int ExcludeClipRect(IntPtr hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

		[DllImport("user32.dll")]
		private static extern int ScrollWindowEx(IntPtr hWnd, int dx, int dy, RECT[] prcScroll, RECT[] prcClip, IntPtr hrgnUpdate, out RECT prcUpdate, uint flags);

		/// <summary>
		/// ScrollWindowEx with Rectangles: an empty scroll or clip rectangle means none (the whole
		/// client area); the time of a smooth scroll (flag 16) goes in the high word of the flags.
		/// update receives the area left invalid.
		/// </summary>
		internal static int ManagedScrollWindow(IntPtr hWnd, int dx, int dy, Rectangle scroll, Rectangle clip, Region hrgnUpdate, ref Rectangle update, int flags, int time)
		{
			IntPtr hrgn = IntPtr.Zero;
			Graphics g = null;
			if (hrgnUpdate != null)
			{
				g = Graphics.FromHwnd(hWnd);
				hrgn = hrgnUpdate.GetHrgn(g);
			}
			RECT rcUpdate;
			// Null arrays marshal as null pointers, which ScrollWindowEx reads as no rectangle
			// given.
			int ret = ScrollWindowEx(hWnd, dx, dy, scroll.IsEmpty ? null : new RECT[] { scroll },
				clip.IsEmpty ? null : new RECT[] { clip }, hrgn, out rcUpdate, (uint)(flags | (time << 16)));
			update = rcUpdate;
			if (g != null)
			{
				// The handle from GetHrgn is released only after ScrollWindowEx has used it. The
				// Graphics exists only to obtain that handle.
				hrgnUpdate.ReleaseHrgn(hrgn);
				g.Dispose();
			}
			return ret;
		}
	}
}
