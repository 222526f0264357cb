/*
 * Lays out a collection of parts inside a rectangle, in a row or a column, by their alignment
 * group, and both measures them and walks them with a StrategyClass. Every entry call (CalcSize,
 * CalcOutline, StrategyRoutine) first stores the collection in m_Parts, and the private helpers
 * read it from there. StrategyRoutine carves the area group by group in a fixed order: FlushStart,
 * FlushEnd, StartingEdge, EndingEdge, Near, Far, then Center. Each visible part is handed its slot
 * through its own StrategyRoutine, and a true result from a part stops the walk at once. CalcSize
 * follows the same group order to total a preferred size, and CalcOutline runs the walk and then
 * unions the rectangles the parts ended up with.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Alnonix.Controls {
	[System.ComponentModel.Description ( @"An instance of the PartsRenderingClass class represents an object used to render parts." )]
	public sealed class PartsRenderingClass {

		internal Font							DefaultFont				= new Font ( "Microsoft Sans Serif", 8f, FontStyle.Regular );
		/// <summary>
		/// Spacing added after each part in the Near, Far and Center groups, using Width in a row
		/// and Height in a column; FlushStart, FlushEnd, StartingEdge and EndingEdge parts get no
		/// gap.
		/// </summary>
		internal Size							DefaultGapSize			= new Size ( 2, 2 );
		internal int							MaxLines				= 3;
		internal VAlignmentEnum					VAlign					= VAlignmentEnum.Center;

		internal bool							UnderlineHot			= true;

		/// <summary>
		/// HighlightPart fills with this color at alpha 50 and outlines with it at full strength.
		/// </summary>
		internal Color							m_OutlineColor			= SystemColors.Highlight;

		internal AlnonixUserControl			m_OwningControl;
		internal GadgetsClass					m_Gadgets;
		/// <summary>
		/// Set by each entry method and read by the helpers, so a helper sees whatever collection
		/// the most recent entry call stored.
		/// </summary>
		private PartsCollectionClass			m_Parts;

		/// <summary>
		/// Stored by StrategyRoutine with the selected flag below, so parts can read them while
		/// they are drawn.
		/// </summary>
		internal Color							m_ForeColor;
		internal bool							m_fSelected;

		/// <summary>
		/// Insets applied after the FlushStart and FlushEnd groups are placed, so those two groups
		/// sit outside them while the other groups sit inside them.
		/// </summary>
		internal int							m_PartsLeftEdge			= 2;
		internal int							m_PartsTopEdge			= 1;
		internal int							m_PartsRightEdge		= 2;
		internal int							m_PartsBottomEdge		= 1;

		internal HAlignmentEnum					HAlign;
		internal bool							ConsiderOutlineTextOnly	= false;
		internal bool							ResizeInEffect			= false;
		/// <summary>
		/// When set, PartShown treats every TextPartClass part as hidden, and all measuring and
		/// walking skips it.
		/// </summary>
		internal bool							NoTextParts				= false;

		internal HotkeyPrefix					HotkeyPrefixDefault		= HotkeyPrefix.None;

		internal PartsEventCallback				Part_OnChange			= null;
		internal HoverObject_OnStateChangeCallback Hover_OnStateChange	= null;
		internal CaptureObject_OnMouseDownCallback Capture_OnMouseDown	= null;
		internal CaptureObject_OnMouseMoveCallback Capture_OnMouseMove	= null;
		internal CaptureObject_OnMouseUpCallback Capture_OnMouseUp		= null;
		internal CaptureObject_OnKeyDownCallback Capture_OnKeyDown		= null;
		internal CaptureObject_OnKeyPressCallback Capture_OnKeyPress	= null;
		internal CaptureObject_OnKeyUpCallback Capture_OnKeyUp			= null;
		internal CaptureObject_OnStateChangeCallback Capture_OnStateChange = null;

		internal PartsRenderingClass ( AlnonixUserControl OwningControl, GadgetsClass Gadgets ) {
			m_OwningControl		= OwningControl;
			m_Gadgets			= Gadgets;
		}
		internal void SetEdges ( int PartsLeftEdge, int PartsTopEdge, int PartsRightEdge, int PartsBottomEdge ) {
			m_PartsLeftEdge		= PartsLeftEdge;
			m_PartsTopEdge		= PartsTopEdge;
			m_PartsRightEdge	= PartsRightEdge;
			m_PartsBottomEdge	= PartsBottomEdge;
		}
		/// <summary>
		/// A part takes no space and is never visited if it is hidden, or if it is a text part
		/// while NoTextParts is set.
		/// </summary>
		private bool PartShown ( GenericPartClass pg ) {
			if ( pg.IsHidden ) return false;
			if ( pg is TextPartClass && NoTextParts ) return false;
			return true;
		}

		/// <summary>
		/// Returns Rectangle.Empty when Parts is null or no part qualifies. Otherwise it lays out
		/// the parts on a Graphics for hndl and unions the PartPosition and PartSizeExact
		/// rectangles of the parts that have a nonempty exact size and accept ConsiderForOutline.
		/// For example, parts at (2,1) sized 10x8 and at (14,1) sized 20x8 give (2,1,32,8).
		/// </summary>
		internal Rectangle CalcOutline ( IntPtr hndl, Rectangle rCompleteArea, Rectangle rArea, PartsCollectionClass Parts, OrientationEnum Layout ) {

			m_Parts					= Parts;
			Rectangle rOutline		= Rectangle.Empty;
			if ( m_Parts == null ) return rOutline;

			Graphics				g = Graphics.FromHwnd ( hndl );
			StrategyClass			strat = StrategyClass.StrategyEval ( g );
			// Runs the layout walk with no fore color and not selected, so that each part's
			// position and exact size are current before they are unioned below.
			StrategyRoutine ( strat, rCompleteArea, rArea, Parts, Layout, Color.Empty, false );
			g.Dispose ();

			foreach ( GenericPartClass gp in Parts ) {
				if ( gp.PartSizeExact.IsEmpty         == false
				  && gp.ConsiderForOutline ( this )  != false ) {
					if ( rOutline.IsEmpty == true )	rOutline = new Rectangle ( gp.PartPosition, gp.PartSizeExact );
					else				rOutline = Rectangle.Union ( new Rectangle ( gp.PartPosition, gp.PartSizeExact ), rOutline );
				}
			}

			return rOutline;
		}
		/// <summary>
		/// Gives the preferred size of the parts, measured within r. A single Center part returns
		/// its own size with no edges or gaps added. In a row, the width is the sum over all groups
		/// and the height is the tallest group plus the top and bottom edges; a column mirrors
		/// this. A null g is replaced by a desktop Graphics, which is disposed before returning.
		/// </summary>
		internal Size CalcSize ( Graphics g, Rectangle r, PartsCollectionClass parts, OrientationEnum layout, CalcSizeEnum calc ) {

			m_Parts					= parts;
			Graphics			gTemp = null;
			if ( g == null ) gTemp = g = Graphics.FromHwnd ( NativeMethods.GetDesktopWindow () );

			Size				sz = new Size ( 0, 0 );
			if ( m_Parts != null ) {
				if ( layout == OrientationEnum.Horizontal ) {
					if ( m_Parts.Count == 1
					  && m_Parts[0].PartAlignment == PartAlignmentEnum.Center ) {
						Size				sz2 = m_Parts[0].CalcSize ( this, g, r, calc );
						sz.Height			= sz2.Height;
						sz.Width			= sz2.Width;
					} else {
						// r narrows after each group, so later groups are measured against only
						// the width that is still left.
						Size				sz2 = CalcHorizontal ( g, r, false, PartAlignmentEnum.FlushStart, calc );
						r.Width				-= sz2.Width;
						sz.Height			= Math.Max ( sz.Height, sz2.Height );
						sz.Width			+= sz2.Width;

						sz2					= CalcHorizontal ( g, r, false, PartAlignmentEnum.FlushEnd, calc );
						r.Width				-= sz2.Width;
						sz.Height			= Math.Max ( sz.Height, sz2.Height );
						sz.Width			+= sz2.Width;
						sz2					= CalcHorizontal ( g, r, false, PartAlignmentEnum.StartingEdge, calc );
						r.Width				-= sz2.Width;
						sz.Height			= Math.Max ( sz.Height, sz2.Height );
						sz.Width			+= sz2.Width;

						sz2					= CalcHorizontal ( g, r, false, PartAlignmentEnum.EndingEdge, calc );
						r.Width				-= sz2.Width;
						sz.Height			= Math.Max ( sz.Height, sz2.Height );
						sz.Width			+= sz2.Width;

						sz.Width			+= m_PartsLeftEdge + m_PartsRightEdge;
						r.Width				-= m_PartsLeftEdge + m_PartsRightEdge;
						// Taken after the edges are removed, so a change in r.Width below means
						// that a gapped group took space.
						int					nRemainingWidth = r.Width;

						sz2					= CalcHorizontal ( g, r, true, PartAlignmentEnum.Near, calc );
						r.Width				-= sz2.Width;
						sz.Height			= Math.Max ( sz.Height, sz2.Height );
						sz.Width			+= sz2.Width;

						sz2					= CalcHorizontal ( g, r, true, PartAlignmentEnum.Far, calc );
						r.Width				-= sz2.Width;
						sz.Height			= Math.Max ( sz.Height, sz2.Height );
						sz.Width			+= sz2.Width;

						sz2					= CalcHorizontal ( g, r, true, PartAlignmentEnum.Center, calc );
						r.Width				-= sz2.Width;
						sz.Height			= Math.Max ( sz.Height, sz2.Height );
						sz.Width			+= sz2.Width;

						// Each gapped part counts one gap after itself, so the last gap is
						// dropped. For example, Near parts 20 and 30 wide give 20+2+30+2 = 54 from
						// CalcHorizontal and 52 here.
						if ( nRemainingWidth != r.Width ) sz.Width -= DefaultGapSize.Width;
						sz.Height			+= m_PartsTopEdge + m_PartsBottomEdge;
					}
				} else {
					if ( m_Parts.Count == 1
					  && m_Parts[0].PartAlignment == PartAlignmentEnum.Center ) {
						Size				sz2 = m_Parts[0].CalcSize ( this, g, r, calc );
						sz.Height			= sz2.Height;
						sz.Width			= sz2.Width;
					} else {
						Size				sz2 = CalcVertical ( g, r, false, PartAlignmentEnum.FlushStart, calc );
						r.Height			-= sz2.Height;
						sz.Height			+= sz2.Height;
						sz.Width			= Math.Max ( sz.Width, sz2.Width );

						sz2					= CalcVertical ( g, r, false, PartAlignmentEnum.FlushEnd, calc );
						r.Height			-= sz2.Height;
						sz.Height			+= sz2.Height;
						sz.Width			= Math.Max ( sz.Width, sz2.Width );
						sz2					= CalcVertical ( g, r, false, PartAlignmentEnum.StartingEdge, calc );
						r.Height			-= sz2.Height;
						sz.Height			+= sz2.Height;
						sz.Width			= Math.Max ( sz.Width, sz2.Width );

						sz2					= CalcVertical ( g, r, false, PartAlignmentEnum.EndingEdge, calc );
						r.Height			-= sz2.Height;
						sz.Height			+= sz2.Height;
						sz.Width			= Math.Max ( sz.Width, sz2.Width );

						sz.Height			+= m_PartsTopEdge + m_PartsBottomEdge;
						r.Height			-= m_PartsTopEdge + m_PartsBottomEdge;
						int					nRemainingHeight = r.Height;

						sz2					= CalcVertical ( g, r, true, PartAlignmentEnum.Near, calc );
						r.Height			-= sz2.Height;
						sz.Height			+= sz2.Height;
						sz.Width			= Math.Max ( sz.Width, sz2.Width );

						sz2					= CalcVertical ( g, r, true, PartAlignmentEnum.Far, calc );
						r.Height			-= sz2.Height;
						sz.Height			+= sz2.Height;
						sz.Width			= Math.Max ( sz.Width, sz2.Width );

						sz2					= CalcVertical ( g, r, true, PartAlignmentEnum.Center, calc );
						r.Height			-= sz2.Height;
						sz.Height			+= sz2.Height;
						sz.Width			= Math.Max ( sz.Width, sz2.Width );

						// Drops the trailing gap, as in the row case.
						if ( nRemainingHeight != r.Height ) sz.Height -= DefaultGapSize.Height;
						sz.Width			+= m_PartsLeftEdge + m_PartsRightEdge;
					}
				}
			}

			if ( gTemp != null ) gTemp.Dispose ();
			return sz;
		}
		/// <summary>
		/// Sums the widths of the visible parts in one alignment group, in collection order, and
		/// keeps the tallest height; each part is measured against the width still left. The part
		/// that drives r.Width to zero or below is still counted, and the parts after it are not.
		/// For example, with r.Width 40 and two parts 30 wide, both are counted (60), and a third
		/// part would be skipped.
		/// </summary>
		private Size CalcHorizontal ( Graphics g, Rectangle r, bool fAddGap, PartAlignmentEnum align, CalcSizeEnum calc ) {

			Size				CalcSize = new Size ( 0, 0 );
			foreach ( GenericPartClass gp in m_Parts ) {
				if ( gp.PartAlignment == align && PartShown ( gp ) ) {
					Size			sz = gp.CalcSize ( this, g, r, calc );
					if ( fAddGap == true ) sz.Width += DefaultGapSize.Width;
					r.X				+= sz.Width;
					r.Width			-= sz.Width;

					CalcSize.Height	= Math.Max ( CalcSize.Height, sz.Height );
					CalcSize.Width	+= sz.Width;
					if ( r.Width <= 0 ) break;
				}
			}
			return CalcSize;
		}
		/// <summary>
		/// Column form of CalcHorizontal: it sums heights, keeps the widest width, and stops once
		/// the height is used up.
		/// </summary>
		private Size CalcVertical ( Graphics g, Rectangle r, bool fAddGap, PartAlignmentEnum align, CalcSizeEnum calc ) {

			Size				CalcSize = new Size ( 0, 0 );
			foreach ( GenericPartClass gp in m_Parts ) {
				if ( gp.PartAlignment == align && PartShown ( gp ) ) {
					Size			sz = gp.CalcSize ( this, g, r, calc );
					if ( fAddGap == true ) sz.Height += DefaultGapSize.Height;
					r.Y				+= sz.Height;
					r.Height		-= sz.Height;

					CalcSize.Height	+= sz.Height;
					CalcSize.Width	= Math.Max ( CalcSize.Width, sz.Width );
					if ( r.Height <= 0 ) break;
				}
			}
			return CalcSize;
		}

		/// <summary>
		/// Acts only during a Paint pass, and only for the part the strategy marks as
		/// HighlightPart.
		/// </summary>
		[ Description ( @"Highlights the part." ) ]
		public void HighlightPart ( StrategyClass strat, GenericPartClass gp, Rectangle rArea ) {

			if ( strat.reason != StrategyReasonEnum.Paint ) return;
			if ( gp != strat.HighlightPart ) return;

			// DrawRectangle covers one pixel more than the rectangle's width and height, so
			// shrinking by one keeps the outline inside rArea.
			rArea.Width			-= 1;
			rArea.Height		-= 1;
			SolidBrush			br = new SolidBrush ( Color.FromArgb ( 50, m_OutlineColor ) );
			strat.g.FillRectangle ( br, rArea );
			br.Dispose ();

			Pen					pn = new Pen ( m_OutlineColor );
			strat.g.DrawRectangle ( pn, rArea );
			pn.Dispose ();
		}

		/// <summary>
		/// Stores the walk state, then places each alignment group in turn. Each group narrows the
		/// rectangle that the next group receives. During Paint, the clip is narrowed to
		/// rEntireArea and the old clip is put back when the walk ends without a part returning
		/// true. It returns true as soon as any part's StrategyRoutine returns true.
		/// </summary>
		internal bool StrategyRoutine ( StrategyClass strat, Rectangle rEntireArea, Rectangle rContentArea, PartsCollectionClass Parts, OrientationEnum Layout, Color ForeColor, bool fSelected ) {

			m_Parts					= Parts;
			m_ForeColor				= ForeColor;
			m_fSelected				= fSelected;

			Region					rgnOld = null;
			if ( strat.reason == StrategyReasonEnum.Paint ) {
				rgnOld				= strat.g.Clip;
				strat.g.SetClip ( rEntireArea, System.Drawing.Drawing2D.CombineMode.Intersect );
			}

			if ( Parts != null ) {
				if ( Layout == OrientationEnum.Horizontal ) {
					if ( m_Parts.Count == 1
					  && m_Parts[0].PartAlignment == PartAlignmentEnum.Center ) {
						// A lone Center part gets the whole content area directly, with no edges
						// or gaps.
						if ( m_Parts[0].StrategyRoutine ( strat, this, rContentArea ) == true ) return true;
					} else {

						Rectangle		r = rEntireArea;
						// FlushStart parts are placed against the full entire area, before the
						// content area or any edge is applied.
						if ( StrategyRoutine_DrawHorizontal ( strat, r, PartAlignmentEnum.FlushStart, false, out r ) == true ) return true;

						// Pulls the left side and width toward the content area. These are two
						// separate clamps, not a true intersection of the rectangles.
						r.X				= Math.Max ( r.X, rContentArea.X );
						r.Width			= Math.Min ( r.Width, rContentArea.Width );
						if ( StrategyRoutine_DrawHorizontalEndToStart ( strat, r, PartAlignmentEnum.FlushEnd, false, out r ) == true ) return true;

						r.Width			= Math.Min ( rContentArea.Width, r.Width );
						// From here on, the vertical extent is the content area minus the top and
						// bottom edges.
						r.Y				= rContentArea.Y + m_PartsTopEdge;
						r.Height		= rContentArea.Height - ( m_PartsTopEdge + m_PartsBottomEdge );

						if ( StrategyRoutine_DrawHorizontal ( strat, r, PartAlignmentEnum.StartingEdge, false, out r ) == true ) return true;

						// The left edge is applied only after StartingEdge parts are placed, so
						// those parts sit outside it.
						r.X				+= m_PartsLeftEdge;
						r.Width			-= m_PartsLeftEdge;
						if ( StrategyRoutine_DrawHorizontalEndToStart ( strat, r, PartAlignmentEnum.EndingEdge, false, out r ) == true ) return true;

						// The right edge is removed after EndingEdge parts are placed. Near then
						// fills from the left and Far from the right, both with gaps, and Center
						// is centered in whatever width remains.
						r.Width			-= m_PartsRightEdge;
						if ( StrategyRoutine_DrawHorizontal ( strat, r, PartAlignmentEnum.Near, true, out r ) == true ) return true;
						if ( StrategyRoutine_DrawHorizontalEndToStart ( strat, r, PartAlignmentEnum.Far, true, out r ) == true ) return true;
						if ( StrategyRoutine_DrawHorizontalCentered ( strat, r, PartAlignmentEnum.Center, out r ) == true ) return true;
					}
				} else {
					if ( m_Parts.Count == 1
					  && m_Parts[0].PartAlignment == PartAlignmentEnum.Center ) {
						if ( m_Parts[0].StrategyRoutine ( strat, this, rContentArea ) == true ) return true;
					} else {

						Rectangle		r = rEntireArea;
						// Column form of the row sequence above: FlushStart uses the entire area,
						// then the content clamps apply, then the side edges, then the top and
						// bottom edges.
						if ( StrategyRoutine_DrawVertical ( strat, r, PartAlignmentEnum.FlushStart, false, out r ) == true ) return true;

						r.Y				= Math.Max ( r.Y, rContentArea.Y );
						r.Height		= Math.Min ( r.Height, rContentArea.Height );
						if ( StrategyRoutine_DrawVerticalEndToStart ( strat, r, PartAlignmentEnum.FlushEnd, false, out r ) == true ) return true;

						r.Height		= Math.Min ( rContentArea.Height, r.Height );
						r.X				= rContentArea.X + m_PartsLeftEdge;
						r.Width			= rContentArea.Width - ( m_PartsLeftEdge + m_PartsRightEdge );

						if ( StrategyRoutine_DrawVertical ( strat, r, PartAlignmentEnum.StartingEdge, false, out r ) == true ) return true;

						r.Y				+= m_PartsTopEdge;
						r.Height		-= m_PartsTopEdge;
						if ( StrategyRoutine_DrawVerticalEndToStart ( strat, r, PartAlignmentEnum.EndingEdge, false, out r ) == true ) return true;

						r.Height		-= m_PartsBottomEdge;
						if ( StrategyRoutine_DrawVertical ( strat, r, PartAlignmentEnum.Near, true, out r ) == true ) return true;
						if ( StrategyRoutine_DrawVerticalEndToStart ( strat, r, PartAlignmentEnum.Far, true, out r ) == true ) return true;
						if ( StrategyRoutine_DrawVerticalCentered ( strat, r, PartAlignmentEnum.Center, out r ) == true ) return true;
					}
				}
			}

			if ( strat.reason == StrategyReasonEnum.Paint ) strat.g.Clip = rgnOld;
			return false;
		}
		/// <summary>
		/// Places the group's parts left to right. Each part gets a slot with the remaining height
		/// and its own LargestSize width. remRect returns the space that is left after the group,
		/// and it is assigned first so that an early true return still satisfies the out parameter.
		/// </summary>
		private bool StrategyRoutine_DrawHorizontal ( StrategyClass strat, Rectangle rArea, PartAlignmentEnum align, bool fAddGap, out Rectangle remRect ) {

			remRect					= rArea;
			if ( m_Parts != null ) {
				foreach ( GenericPartClass gp in m_Parts ) {
					if ( gp.PartAlignment == align && PartShown ( gp ) ) {
						Size			sz = gp.CalcSize ( this, strat.g, rArea, CalcSizeEnum.LargestSize );
						Rectangle		r = rArea;
						r.Width			= sz.Width;
						if ( gp.StrategyRoutine ( strat, this, r ) == true ) return true;

						rArea.X			+= sz.Width;
						rArea.Width		-= sz.Width;
						if ( fAddGap == true ) {
							rArea.X			+= DefaultGapSize.Width;
							rArea.Width		-= DefaultGapSize.Width;
						}
					}
				}
			}

			remRect					= rArea;
			return false;
		}
		/// <summary>
		/// Two passes. The first totals the widths without gaps, and the second places the parts
		/// from a centered start. For example, rArea X=10, width 100, and parts 20 and 30 wide give
		/// a start at 10+(100-50)/2=35, slots 35–55 and 57–87. If the parts are wider than the
		/// area, Max keeps the start at rArea.X. remRect is rArea unchanged.
		/// </summary>
		private bool StrategyRoutine_DrawHorizontalCentered ( StrategyClass strat, Rectangle rArea, PartAlignmentEnum align, out Rectangle remRect ) {

			remRect					= rArea;
			if ( m_Parts != null ) {
				int					iWidth = 0;
				foreach ( GenericPartClass gp in m_Parts ) {
					if ( gp.PartAlignment == align && PartShown ( gp ) ) {
						Size			sz = gp.CalcSize ( this, strat.g, rArea, CalcSizeEnum.LargestSize );
						iWidth			+= sz.Width;
					}
				}

				Rectangle			r = rArea;
				r.X					= Math.Max ( r.X, r.X + ( r.Width - iWidth ) / 2 );
				foreach ( GenericPartClass gp in m_Parts ) {
					if ( gp.PartAlignment == align && PartShown ( gp ) ) {
						Size			sz = gp.CalcSize ( this, strat.g, r, CalcSizeEnum.LargestSize );
						Rectangle		r2 = r;
						r2.Width		= sz.Width;
						if ( gp.StrategyRoutine ( strat, this, r2 ) == true ) return true;

						r.X				+= sz.Width + DefaultGapSize.Width;
						r.Width			-= sz.Width + DefaultGapSize.Width;
					}
				}
			}

			remRect					= rArea;
			return false;
		}
		/// <summary>
		/// Walks the collection backwards, so the last part sits at the far right. For example,
		/// rArea X=0, width 100, and a part 30 wide gets the slot X=70, width 30, and the width
		/// left becomes 70, or 68 with the gap. A part wider than the space left is clamped to
		/// start at rArea.X. Only the width shrinks; X stays put.
		/// </summary>
		private bool StrategyRoutine_DrawHorizontalEndToStart ( StrategyClass strat, Rectangle rArea, PartAlignmentEnum align, bool fAddGap, out Rectangle remRect ) {

			remRect					= rArea;
			if ( m_Parts != null ) {
				for ( int i = m_Parts.Count - 1 ; i >= 0 ; -- i ) {
					GenericPartClass gp = m_Parts [ i ];
					if ( gp.PartAlignment == align && PartShown ( gp ) ) {
						Size			sz = gp.CalcSize ( this, strat.g, rArea, CalcSizeEnum.LargestSize );
						Rectangle		r = new Rectangle ( rArea.X + Math.Max ( 0, rArea.Width - sz.Width ), rArea.Y, Math.Min ( rArea.Width, sz.Width ), rArea.Height );

						if ( gp.StrategyRoutine ( strat, this, r ) == true ) return true;

						rArea.Width		-= sz.Width;
						if ( fAddGap == true ) rArea.Width -= DefaultGapSize.Width;
					}
				}
			}

			remRect					= rArea;
			return false;
		}
		/// <summary>
		/// Column form of StrategyRoutine_DrawHorizontal: parts stack top to bottom, and each one
		/// gets the full remaining width.
		/// </summary>
		private bool StrategyRoutine_DrawVertical ( StrategyClass strat, Rectangle rArea, PartAlignmentEnum align, bool fAddGap, out Rectangle remRect ) {

			remRect					= rArea;
			if ( m_Parts != null ) {
				foreach ( GenericPartClass gp in m_Parts ) {
					if ( gp.PartAlignment == align && PartShown ( gp ) ) {
						Size			sz = gp.CalcSize ( this, strat.g, rArea, CalcSizeEnum.LargestSize );
						Rectangle		r = rArea;
						r.Height		= sz.Height;
						if ( gp.StrategyRoutine ( strat, this, r ) == true ) return true;

						rArea.Y			+= sz.Height;
						rArea.Height	-= sz.Height;
						if ( fAddGap == true ) {
							rArea.Y			+= DefaultGapSize.Height;
							rArea.Height	-= DefaultGapSize.Height;
						}
					}
				}
			}

			remRect					= rArea;
			return false;
		}
		/// <summary>
		/// Column form of the centered placement: heights are totalled without gaps, and the start
		/// is never above rArea.Y.
		/// </summary>
		private bool StrategyRoutine_DrawVerticalCentered ( StrategyClass strat, Rectangle rArea, PartAlignmentEnum align, out Rectangle remRect ) {

			remRect					= rArea;
			if ( m_Parts != null ) {
				int					iHeight = 0;
				foreach ( GenericPartClass gp in m_Parts ) {
					if ( gp.PartAlignment == align && PartShown ( gp ) ) {
						Size			sz = gp.CalcSize ( this, strat.g, rArea, CalcSizeEnum.LargestSize );
						iHeight			+= sz.Height;
					}
				}

				Rectangle			r = rArea;
				r.Y					= Math.Max ( r.Y, r.Y + ( r.Height - iHeight ) / 2 );
				foreach ( GenericPartClass gp in m_Parts ) {
					if ( gp.PartAlignment == align && PartShown ( gp ) ) {
						Size			sz = gp.CalcSize ( this, strat.g, r, CalcSizeEnum.LargestSize );
						Rectangle		r2 = r;
						r2.Height		= sz.Height;
						if ( gp.StrategyRoutine ( strat, this, r2 ) == true ) return true;

						r.Y				+= sz.Height + DefaultGapSize.Height;
						r.Height		-= sz.Height + DefaultGapSize.Height;
					}
				}
			}

			remRect					= rArea;
			return false;
		}
		/// <summary>
		/// Column form of the end-to-start placement: the last part in the collection sits at the
		/// bottom, and only the height shrinks.
		/// </summary>
		private bool StrategyRoutine_DrawVerticalEndToStart ( StrategyClass strat, Rectangle rArea, PartAlignmentEnum align, bool fAddGap, out Rectangle remRect ) {

			remRect					= rArea;
			if ( m_Parts != null ) {
				for ( int i = m_Parts.Count - 1 ; i >= 0 ; -- i ) {
					GenericPartClass gp = m_Parts [ i ];
					if ( gp.PartAlignment == align && PartShown ( gp ) ) {
						Size			sz = gp.CalcSize ( this, strat.g, rArea, CalcSizeEnum.LargestSize );
						Rectangle		r = new Rectangle ( rArea.X, rArea.Y + Math.Max ( 0, rArea.Height - sz.Height ), rArea.Width, Math.Min ( rArea.Height, sz.Height ) );

						if ( gp.StrategyRoutine ( strat, this, r ) == true ) return true;

						rArea.Height	-= sz.Height;
						if ( fAddGap == true ) rArea.Height -= DefaultGapSize.Height;
					}
				}
			}

			remRect					= rArea;
			return false;
		}
	}
}
