/*
 * Holds shared support code for the controls: cancel detection, a license provider with its
 * license type, and static helpers for loading embedded resources and painting. HandleCancel takes
 * a snapshot of the owner's cancel counter and reports a cancel once that counter moves.
 * AlnonixLicenseProvider checks the owning control's demo and license state and wraps the
 * resulting key in an AlnonixLicense. The static constructor of HelperFunctions loads the dots
 * bitmap once, and both dotted-line renderers read it. The other drawing helpers build their own
 * pens, brushes and paths for each call.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace Alnonix.Controls
{
	/// <summary>
	/// Handle an extended cancel signal.
	/// 
	///		The usage is:
	///		
	///		1. create a local HandleCancel while processing an extended request
	///		2. use the local HandleCancel to detect cancel requests
	/// </summary>
	internal class HandleCancel
	{
		private AlnonixUserControl m_OwningControl;
		private int m_iStartingCancelModeCount = -1;	// is this a new cancel

		public HandleCancel (AlnonixUserControl Ctrl)
		{
			m_OwningControl = Ctrl;
			// The counter is captured once here. Any later change to the owner's count makes
			// Cancelled true; for example, 3 at construction and 4 later reads as cancelled. A
			// count that returns to 3 would read as not cancelled.
			m_iStartingCancelModeCount = Ctrl.m_iCancelModeCount;
		}

		public bool Cancelled
		{
			get {return m_iStartingCancelModeCount != m_OwningControl.m_iCancelModeCount;}
		}
	}

	/// <summary>
	/// Carries a plain key string; Dispose has nothing to release.
	/// </summary>
	internal class AlnonixLicense : License 
	{
		private string m_LicenseString = "";

		public AlnonixLicense(string licenseString)
		{
			m_LicenseString = licenseString;
		}

		public override string LicenseKey
		{
			get {return m_LicenseString;}
		}

		public override void Dispose()
		{
		}
	}

	internal class AlnonixLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Used only as the type reported in each LicenseException.
		/// </summary>
		private readonly Type m_Type;  

		public AlnonixLicenseProvider( Type type )
		{
			m_Type = type;
		}

		/// <summary>
		/// instance must be a AlnonixUserControl: a null instance fails at DemoVersion and another
		/// type fails the cast. A demo that has not expired gets the key "Demo Version". An expired
		/// demo throws only when allowExceptions is set; otherwise it gets an empty key. A full
		/// version used at design time with an empty License throws whatever allowExceptions says.
		/// </summary>
		public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
		{
				// The cast runs before any check, so the instance must be the owning control type.
				AlnonixUserControl Ctrl = (AlnonixUserControl) instance;
				string key = "";

				if (Ctrl.DemoVersion)
				{
					if (Ctrl.DemoExpired)
					{
						key = "";
						if (allowExceptions)
						{
							throw new LicenseException( m_Type, instance, "The " + Ctrl.ProductName + " Demo has expired - Call (555) 555-0100 to order or visit www.alnonix.example.");
						}
					}
					else
					{
						key = "Demo Version";
					}
				}
				else
				{
					// This throws whatever allowExceptions says, and the key is the control's
					// License string.
					if (context.UsageMode == LicenseUsageMode.Designtime && Ctrl.License == "")
					{
						throw new LicenseException( m_Type, instance, "The " + Ctrl.ProductName + " cannot be used in design-mode without a valid license - Call (555) 555-0100 to order or visit www.alnonix.example.");
					}
					key = Ctrl.License;
				}

                // Only paths that did not throw get here, so an expired demo that threw never
                // reaches UsePermitted.
                if (allowExceptions)
                {
                    Ctrl.UsePermitted(true, false);
                }

			    // A license object is always returned; an expired demo without exceptions gets an
			    // empty key, not null.
			    return new AlnonixLicense( key );
		}
	}
	
	/// <summary>
	/// Summary description for HelperFunctions.
	/// </summary>
	internal static class HelperFunctions
	{
		// calculate a checksum of a string
		public static long CalcChecksum (string p)
		{
			// Each character is masked with 0x77, added, and the sum is shifted left 4 bits. For
			// "AB": 0x41 gives 0x410, then adding 0x42 gives 0x452, and the shift gives 0x4520. An
			// empty string gives 0. In a long string the earliest characters are shifted out of
			// the 64-bit value.
			long lSum = 0;

			for (int iLoop = 0; iLoop < p.Length; iLoop++)
			{
				lSum += p[iLoop] & 0x77;
				lSum <<= 4;
			}
		
			return lSum;
		}

		internal static Cursor LoadCursor (string name)
		{
			// GetExecutingAssembly is the assembly containing HelperFunctions, not the caller's,
			// so the name must be a resource of this library.
			return LoadCursor (System.Reflection.Assembly.GetExecutingAssembly(), name);
		}

		public static Cursor LoadCursor (System.Reflection.Assembly asm, string name)
		{
			// Returns null when no resource of that exact name exists; callers must handle null.
			Stream cs = asm.GetManifestResourceStream (name);
			
			if (cs == null)
				return null;

			return new Cursor (cs);
		}

		internal static Bitmap LoadBitmap (string name)
		{
			// A missing resource gives null through the cast; a resource that decodes to a
			// non-Bitmap image would make the cast throw.
			return (Bitmap) LoadImage (System.Reflection.Assembly.GetExecutingAssembly(),name);
		}

		public static Bitmap LoadBitmap (System.Reflection.Assembly asm, string name)
		{
			return (Bitmap) LoadImage (asm, name);
		}


		/// <summary>
		/// Load an image, return null on failure
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		internal static Image LoadImage (System.Reflection.Assembly asm, string name)
		{
			Stream cs = asm.GetManifestResourceStream (name);

			if (cs == null)
				return null;

			// The stream is left open, which Image.FromStream needs for as long as the returned
			// image is in use.
			return Image.FromStream (cs);
		}

		internal static Image LoadImage (string name)
		{
			return LoadImage (System.Reflection.Assembly.GetExecutingAssembly(), name);
		}

				/// <summary>
		/// Used to tile a background picture
		/// </summary>
		/// <param name="g"></param>
		/// <param name="Img"></param>
		/// <param name="Area"></param>
		public static void TileImage (Graphics g, Image Img, Rectangle Area)
		{
			// Copies are drawn unscaled from the top-left corner, stepping by image width and then
			// height. The last column and row can extend past Area: a width of 100 with a 30-pixel
			// image draws at offsets 0, 30, 60 and 90, and the last copy ends at 120.
			Point pt = Area.Location;

			// cover the entire area
			while (pt.Y < Area.Bottom)
			{
				pt.X = Area.Location.X;
				while (pt.X < Area.Right)
				{
					g.DrawImageUnscaled (Img, pt);
					pt.X += Img.Width;
				}
				pt.Y += Img.Height;
			}
		}


		/// <summary>
		/// Set once by the static constructor and read by both dotted-line renderers; it is null if
		/// the resource is not found.
		/// </summary>
		internal static Bitmap m_DotsBitmap;

		static HelperFunctions()
		{
			m_DotsBitmap = LoadBitmap ("Alnonix.Controls.Images.Dots.bmp");
		}

		/// <summary>
		/// Draw an outline on a button
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		/// <param name="LightLight"></param>
		/// <param name="Light"></param>
		/// <param name="DarkDark"></param>
		/// <param name="Dark"></param>
		public static void DrawButtonOutline 
			(Graphics g, Rectangle r, 
			Color LightLight, Color Light, Color DarkDark, Color Dark, Color Face, 
			bool fPressed)
		{
			Point p1, p2, p3, p4, p5, p6;
			Pen pn;

			// Rectangle.Right and Bottom are exclusive, so the corners sit at Right-1 and
			// Bottom-1: a 10x10 rectangle at the origin gives (0,0), (9,0), (0,9) and (9,9).
			p1 = r.Location;
			p2 = new Point (r.Right-1, r.Y); 
			p3 = new Point (r.X, r.Bottom-1);
			p4 = new Point (r.Right-1, r.Bottom-1);

			// draw the outer edges
			pn = new Pen (fPressed ? DarkDark : LightLight);
			// When raised, the top and left edges use the lighter colour and the bottom and right
			// edges the darker one; fPressed swaps them, so the button looks sunken.
			g.DrawLine (pn, p1, p2);
			g.DrawLine (pn, p1, p3);
			pn.Dispose();
			pn = new Pen (fPressed ? LightLight : DarkDark);
			g.DrawLine (pn, p2, p4);
			g.DrawLine (pn, p3, p4);
			pn.Dispose();

			// draw the inner edges
			p1 = new Point (r.X+1, p2.Y + 1); 
			// The inner ring is inset by one pixel, giving (1,1) to (8,8) for the 10x10 example,
			// and uses Light and Dark with the same swap.
			p2 = new Point (r.Right-2, r.Y+1); 
			p3 = new Point (r.X+1, r.Bottom-2);
			p4 = new Point (r.Right-2, r.Bottom-2);

			// inner outline
			pn = new Pen (fPressed ? Dark : Light);
			g.DrawLine (pn, p1, p2);
			g.DrawLine (pn, p1, p3);
			pn.Dispose();
			pn = new Pen (fPressed ? Light : Dark);
			g.DrawLine (pn, p2, p4);
			g.DrawLine (pn, p3, p4);
			pn.Dispose();
		}								


		/// <summary>
		/// Helper function to render a dotted horizontal line
		/// </summary>
		/// <param name="g"></param>
		/// <param name="pt"></param>
		/// <param name="w"></param>
		/// <param name="ia"></param>
		public static void RenderHorizontalDottedLine (Graphics g, Point pt, int w, ImageAttributes ia)
		{
			// When X is odd, the first bitmap column is skipped, so the dot pattern follows the
			// parity of the absolute x position rather than where the line starts.
			int iDotOffset = (pt.X % 2 == 0) ? 0 : 1;

			while (w > 0)
			{
				// Strips are copied one bitmap width at a time until w is used up. With X=5, w=20
				// and a width of 8, the strips are 7 pixels (from source column 1), then 8, then
				// 5. A w of zero or less draws nothing.
				int width = m_DotsBitmap.Width - iDotOffset;
				int actWidth = Math.Min(width, w);

				Rectangle rect = new Rectangle (pt.X, pt.Y, actWidth, 1);
				g.DrawImage (m_DotsBitmap, rect, iDotOffset, 0, actWidth, 1, GraphicsUnit.Pixel, ia);
				w -= actWidth;
				pt.X += actWidth;
				// Only the first strip is offset; each later strip starts at source column 0.
				iDotOffset = 0;
			}
		}

		/// <summary>
		/// Helper function to render a dotted vertical line
		/// </summary>
		/// <param name="g"></param>
		/// <param name="pt"></param>
		/// <param name="h"></param>
		/// <param name="ia"></param>
		public static void RenderVerticalDottedLine (Graphics g, Point pt, int h, ImageAttributes ia)
		{
			// The same strip logic as the horizontal version, applied down the y axis, with the
			// offset chosen by the parity of Y.
			int iDotOffset = (pt.Y % 2 == 0) ? 0 : 1;

			while (h > 0)
			{
				int height = m_DotsBitmap.Height - iDotOffset;
				int actHeight = Math.Min(height, h);

				Rectangle rect = new Rectangle (pt.X, pt.Y, 1, actHeight);
				g.DrawImage (m_DotsBitmap, rect, 0, iDotOffset, 1, actHeight, GraphicsUnit.Pixel, ia);
				h -= actHeight;
				pt.Y += actHeight;
				iDotOffset = 0;
			}
		}

    /// <summary>
    /// Render cell selection outline
    /// </summary>
    public static void RenderOutline
      (Graphics g, Rectangle rSelOutline, bool fStartEdge, bool fEndEdge, Color clrBorder, Color clrInner, Color fill1, Color fill2)
    {
      // An empty or negative rectangle draws nothing and creates no pens.
      if (rSelOutline.Width <= 0 || rSelOutline.Height <= 0)
        return;

      Pen penBorder = new Pen(clrBorder);
      Pen penInner = new Pen(clrInner);

      // paint middle
      LinearGradientBrush gradBrush = new LinearGradientBrush (rSelOutline, fill1, fill2, LinearGradientMode.Vertical);
      // The fill leaves the top and bottom rows for the border lines. The brush spans the full
      // rectangle, so the gradient runs over the whole height.
      Rectangle rGradient = new Rectangle (rSelOutline.X, rSelOutline.Y+1, rSelOutline.Width, rSelOutline.Height-2);
      g.FillRectangle (gradBrush, rGradient);

      // The caller's smoothing mode is saved here and restored at the end.
      SmoothingMode smMode = g.SmoothingMode;
      g.SmoothingMode = SmoothingMode.AntiAlias;

      // render border
      if (fStartEdge && fEndEdge)
      {
        // With both edges, the outline is a closed shape with two-pixel cut corners; for example,
        // the top line starts at X+2 and slopes to (X, Y+1).
        GraphicsPath gp = new GraphicsPath();
        Point[] aPoints = new Point[]
					{
						new Point (rSelOutline.X+2, rSelOutline.Y),
						new Point (rSelOutline.Right-3, rSelOutline.Y),
						new Point (rSelOutline.Right-1, rSelOutline.Y+1),
						new Point (rSelOutline.Right-1, rSelOutline.Bottom-2),
						new Point (rSelOutline.Right-3, rSelOutline.Bottom-1),
						new Point (rSelOutline.X+2, rSelOutline.Bottom-1),
						new Point (rSelOutline.X, rSelOutline.Bottom-2),
						new Point (rSelOutline.X, rSelOutline.Y+1),
						new Point (rSelOutline.X+2, rSelOutline.Y),
					};
        gp.AddLines(aPoints);
        g.DrawPath(penBorder, gp);

        //	inner border
        gp = new GraphicsPath();
        // The inner outline repeats the shape one pixel inside, in the inner colour.
        Point[] aInnerPoints = new Point[]
					{
						new Point (rSelOutline.X+2, rSelOutline.Y+1),
						new Point (rSelOutline.Right-3, rSelOutline.Y+1),
						new Point (rSelOutline.Right-2, rSelOutline.Y+2),
						new Point (rSelOutline.Right-2, rSelOutline.Bottom-3),
						new Point (rSelOutline.Right-3, rSelOutline.Bottom-2),
						new Point (rSelOutline.X+2, rSelOutline.Bottom-2),
						new Point (rSelOutline.X+1, rSelOutline.Bottom-3),
						new Point (rSelOutline.X+1, rSelOutline.Y+2),
						new Point (rSelOutline.X+2, rSelOutline.Y+1),
					};
        gp.AddLines(aInnerPoints);
        g.DrawPath(penInner, gp);
      }
      else if (fStartEdge && !fEndEdge)
      {
        // With only the start edge, the shape is open on the right: both ends of the path meet the
        // Right-1 column, so the next segment can continue it.
        GraphicsPath gp = new GraphicsPath();
        Point[] aPoints = new Point[]
					{
						new Point (rSelOutline.Right-1, rSelOutline.Bottom-1),
						new Point (rSelOutline.X+2, rSelOutline.Bottom-1),
						new Point (rSelOutline.X, rSelOutline.Bottom-2),
						new Point (rSelOutline.X, rSelOutline.Y+1),
						new Point (rSelOutline.X+2, rSelOutline.Y),
						new Point (rSelOutline.Right-1, rSelOutline.Y),
					};
        gp.AddLines(aPoints);
        g.DrawPath(penBorder, gp);

        //	inner border
        gp = new GraphicsPath();
        Point[] aInnerPoints = new Point[]
					{
						new Point (rSelOutline.Right-1, rSelOutline.Bottom-2),
						new Point (rSelOutline.X+2, rSelOutline.Bottom-2),
						new Point (rSelOutline.X+1, rSelOutline.Bottom-3),
						new Point (rSelOutline.X+1, rSelOutline.Y+2),
						new Point (rSelOutline.X+2, rSelOutline.Y+1),
						new Point (rSelOutline.Right-1, rSelOutline.Y+1),
					};
        gp.AddLines(aInnerPoints);
        g.DrawPath(penInner, gp);
      }
      else if (!fStartEdge && fEndEdge)
      {
        // With only the end edge, the shape is open on the left: the path starts and ends at X.
        GraphicsPath gp = new GraphicsPath();
        Point[] aPoints = new Point[]
					{
						new Point (rSelOutline.X, rSelOutline.Y),
						new Point (rSelOutline.Right-3, rSelOutline.Y),
						new Point (rSelOutline.Right-1, rSelOutline.Y+1),
						new Point (rSelOutline.Right-1, rSelOutline.Bottom-2),
						new Point (rSelOutline.Right-3, rSelOutline.Bottom-1),
						new Point (rSelOutline.X, rSelOutline.Bottom-1),
					};
        gp.AddLines(aPoints);
        g.DrawPath(penBorder, gp);
        //	inner border
        gp = new GraphicsPath();
        Point[] aInnerPoints = new Point[]
					{
						new Point (rSelOutline.X, rSelOutline.Y+1),
						new Point (rSelOutline.Right-3, rSelOutline.Y+1),
						new Point (rSelOutline.Right-2, rSelOutline.Y+2),
						new Point (rSelOutline.Right-2, rSelOutline.Bottom-3),
						new Point (rSelOutline.Right-3, rSelOutline.Bottom-2),
						new Point (rSelOutline.X, rSelOutline.Bottom-2),
					};
        gp.AddLines(aInnerPoints);
        g.DrawPath(penInner, gp);
      }
      else if (!fStartEdge && !fEndEdge)
      {
        // With neither edge, only the top and bottom lines and their inner lines are drawn, for a
        // middle segment of a run.
        GraphicsPath gp = new GraphicsPath();
        Point[] aPoints = new Point[]
					{
						new Point (rSelOutline.X, rSelOutline.Y),
						new Point (rSelOutline.Right-1, rSelOutline.Y),
					};
        gp.AddLines(aPoints);
        g.DrawPath(penBorder, gp);

        gp = new GraphicsPath();
        Point[] aPoints2 = new Point[]
					{
						new Point (rSelOutline.Right-1, rSelOutline.Bottom-1),
						new Point (rSelOutline.X, rSelOutline.Bottom-1),
					};
        gp.AddLines(aPoints2);
        g.DrawPath(penBorder, gp);

        gp = new GraphicsPath();
        Point[] aInnerPoints = new Point[]
					{
						new Point (rSelOutline.X, rSelOutline.Y+1),
						new Point (rSelOutline.Right-1, rSelOutline.Y+1),
					};
        gp.AddLines(aInnerPoints);
        g.DrawPath(penInner, gp);

        gp = new GraphicsPath();
        Point[] aInnerPoints2 = new Point[]
					{
						new Point (rSelOutline.Right-1, rSelOutline.Bottom-2),
						new Point (rSelOutline.X, rSelOutline.Bottom-2),
					};
        gp.AddLines(aInnerPoints2);
        g.DrawPath(penInner, gp);
      }

      g.SmoothingMode = smMode;
    }

		/// <summary>
		/// Convert point from wwControl to wwControl
		/// </summary>
		/// <param name="ctrlSrc"></param>
		/// <param name="ctrlTarg"></param>
		/// <param name="point"></param>
		/// <returns></returns>
		public static Point PointWW (Control ctrlSrc, Control ctrlTarg, Point point)
		{
			// The point is converted through screen coordinates. If the source client origin is at
			// screen (100,200) and the target's is at (150,180), then (5,5) becomes (105,205) and
			// then (-45,25).
			point = ctrlSrc.PointToScreen(point);
			return ctrlTarg.PointToClient (point);
		}

		/// <summary>
		/// Convert rectangle from wwControl to wwControl
		/// </summary>
		/// <param name="ctrlSrc"></param>
		/// <param name="ctrlTarg"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		public static Rectangle RectangleWW (Control ctrlSrc, Control ctrlTarg, Rectangle r)
		{
			// Only the location is converted through the screen; the size is kept.
			r = ctrlSrc.RectangleToScreen(r);
			return ctrlTarg.RectangleToClient (r);
		}



	}
}
