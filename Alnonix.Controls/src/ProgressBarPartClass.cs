using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Alnonix.Controls;

namespace Alnonix.Controls
{
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	// Progress bar
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************

	/// <summary>
	/// An instance of the <see cref="ProgressBarPartClass" /> class represents a progressbar part.
	/// </summary>
	[Description("An instance of the ProgressBarPartClass class represents a progressbar part.")]
	public class ProgressBarPartClass : GenericPartClass
	{
		/// <summary>
		/// Shared with ShouldSerializeProgressColor, so the field default and the serialization
		/// check stay in step.
		/// </summary>
		private static readonly Color	m_ProgressColorDefault = Color.Blue;

#region Fields
		private int								m_Min;
		private int								m_Max = 100;
		private int								m_Pos = 50;
		private LinearGradientMode m_GradientMode = LinearGradientMode.Vertical;
		private Color							m_ProgressColor = m_ProgressColorDefault;// Default is "Blue"
		private Color							m_ProgressColorEnd = Color.Empty;
		private int								m_MinWidth;
		private int								m_MinHeight;
		private GadgetAppearanceEnum	m_Appearance;
#endregion Fields

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarPartClass" /> class.
		/// </summary>
		[Description("Initializes a new instance of the ProgressBarPartClass class.")]
		public ProgressBarPartClass()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarPartClass" /> class.
		/// </summary>
		[Description("Initializes a new instance of the ProgressBarPartClass class.")]
		public ProgressBarPartClass(int Min, int Max, int Pos, int MinWidth, int MinHeight, GadgetAppearanceEnum Style, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)
		{
			m_Min = Min;
			m_Max = Max;
			m_Pos = Pos;
			m_Appearance = Style;
			m_ProgressColor = ProgressColor;
			m_ProgressColorEnd = ProgressColorEnd;
			m_GradientMode = GradientMode;
			m_MinWidth = MinWidth;
			m_MinHeight = MinHeight;
		}

#region Properties
		/// <summary>
		/// Gets or sets the minimum progress bar position value. 
		/// </summary>
		[Description("The progressbar's minimum position value.")]
		[Category("Misc")]
		[DefaultValue(0)]
		public int Min
		{
			set
			{
				if (m_Min == value)
					return;
				m_Min = value;
				OnContentChanged(false);
			}
			get
			{
				return m_Min;
			}
		}

		/// <summary>
		/// Gets or sets the maximum progress bar position value. 
		/// </summary>
		[DefaultValue(100)]
		[Category("Misc")]
		[Description("The progressbar's maximum position value.")]
		public int Max
		{
			set
			{
				if (m_Max == value)
					return;
				m_Max = value;
				OnContentChanged(false);
			}
			get
			{
				return m_Max;
			}
		}

		/// <summary>
		/// Gets or sets the current progress bar position value. 
		/// </summary>
		[DefaultValue(50)]
		[Description("The progressbar's current position.")]
		[Category("Misc")]
		public int Value
		{
			set
			{
				// Rejects values outside [Min, Max] using the current bounds, so narrow the range
				// only after moving Value into it. Min and Max themselves are not checked against
				// each other or against the current value.
				if ((value < Min) || (value > Max))
					throw new ArgumentOutOfRangeException();
				// The range check runs before the equality check, so an out-of-range value throws
				// even if it equals the stored position.
				if (m_Pos == value)
					return;
				m_Pos = value;
				OnContentChanged(false);
			}
			get
			{
				return m_Pos;
			}
		}

		/// <summary>
		/// Gets or sets the progress bar appearance.
		/// </summary>
		[DefaultValue(GadgetAppearanceEnum.Default)]
		[Description("The progressbar appearance.")]
		[Category("Appearance")]
		public GadgetAppearanceEnum Appearance
		{
			set
			{
				if (m_Appearance == value)
					return;
				m_Appearance = value;
				OnContentChanged(true);
			}
			get
			{
				return m_Appearance;
			}
		}

		/// <summary>
		/// Gets or sets the color to use for rendering the progress bar when it is between its minimum and maximum value. 
		/// </summary>
		[DefaultValue(typeof(Color), "Blue")]
		[Category("Appearance")]
		[Description("The progressbar's color.")]
		public Color ProgressColor
		{
			set
			{
				m_ProgressColor = value;
				OnContentChanged(false);
			}
			get
			{
				return m_ProgressColor;
			}
		}
		private bool ShouldSerializeProgressColor()
		{
			return this.ProgressColor != m_ProgressColorDefault;
		}

		/// <summary>
		/// Gets or sets the optional color to use as the progress bar end color when it is between its minimum and maximum value. 
		/// </summary>
		[DefaultValue(typeof(Color), "")]
		[Category("Appearance")]
		[Description("The progressbar's ending color.")]
		public Color ProgressColorEnd
		{
			set
			{
				m_ProgressColorEnd = value;
				OnContentChanged(false);
			}
			get
			{
				return m_ProgressColorEnd;
			}
		}
		private bool ShouldSerializeProgressColorEnd()
		{
			return this.ProgressColorEnd != Color.Empty;
		}

		/// <summary>
		/// Gets or sets how to draw the progress bar's gradient fill. 
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(LinearGradientMode.Vertical)]
		[Description("The progressbar's gradient fill. ")]
		public LinearGradientMode GradientMode
		{
			set
			{
				if (m_GradientMode == value)
					return;

				m_GradientMode = value;
				OnContentChanged(false);
			}
			get
			{
				return m_GradientMode;
			}
		}
#endregion Properties

		private Size MeasureProgressBarBox(Graphics g, PartsRenderingClass pr)
		{
			// The bar's measured size is exactly MinWidth by MinHeight; with the defaults of 0 it
			// takes no space.
			return new Size(m_MinWidth, m_MinHeight);
		}

		private Size MeasureProgressBarBoxWithAngle(Graphics g, PartsRenderingClass pr)
		{
			Size	s = MeasureProgressBarBox(g, pr);
			// The rotated bounding box grows with the angle. Example: a 100×10 bar at 90 degrees
			// needs a 10×100 box.
			if (Angle != 0.0f)
			{
				SizeF	sf = CalcRotatedSize(new SizeF(s.Width, s.Height));
				s = Size.Ceiling(sf);
			}
			return s;
		}

		private void DrawRotatedProgressBar(Graphics g, PartsRenderingClass pr, Rectangle rPart)
		{
			if (Angle != 0.0f)
			{
				Size	s = MeasureProgressBarBox(g, pr);
				// Rotation is done around the center of the part area, so the bar stays centered
				// whatever the angle.
				Point	ptCenter = new Point(rPart.X + rPart.Width/2, rPart.Y + rPart.Height/2);
				
				// The caller's transform is saved and put back, so the rotation does not affect
				// parts drawn afterwards.
				System.Drawing.Drawing2D.Matrix	mtx = g.Transform;
				g.TranslateTransform(ptCenter.X, ptCenter.Y);
				g.RotateTransform(Angle);

				// The rectangle is centered on the origin, which after the translation is the
				// center of the part. It uses the unrotated size, since the rotation is applied by
				// the transform.
				Rectangle	r = new Rectangle(-s.Width/2, -s.Height/2, s.Width, s.Height);
				pr.m_Gadgets.DrawProgressBar(this.Appearance, g, r, Min, Max, Value, ProgressColor, ProgressColorEnd, GradientMode);

				g.Transform = mtx;
				return;
			}

			pr.m_Gadgets.DrawProgressBar(this.Appearance, g, rPart, Min, Max, Value, ProgressColor, ProgressColorEnd, GradientMode);
		}

		/// <summary>
		/// Gets or sets the minimum width.
		/// </summary>
		[Description("The progressbar's minimum width in pixels.")]
		[DefaultValue(0)]
		[Category("Layout")]
		public int MinWidth
		{
			set
			{
				if (m_MinWidth == value)
					return;
				m_MinWidth = value;
				OnContentChanged(false);
			}
			get
			{
				return m_MinWidth;
			}
		}
		/// <summary>
		/// Gets or sets the minimum height.
		/// </summary>
		[DefaultValue(0)]
		[Category("Layout")]
		[Description("The progressbar's minimum height in pixels.")]
		public int MinHeight
		{
			set
			{
				if (m_MinHeight == value)
					return;
				m_MinHeight = value;
				OnContentChanged(true);
			}
			get
			{
				return m_MinHeight;
			}
		}

		/// <summary>
		/// Calculates the size of the part.
		/// </summary>
		[Description("Calculates the size of the part.")]
		protected internal override Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc)
		{
			// Layout uses the rotated box, matching what painting at a non-zero angle covers.
			return MeasureProgressBarBoxWithAngle(g, pr);
		}

		/// <summary>
		/// Indicates whether the part is considered when calculating the outline rectangle of a cell.
		/// </summary>
		[Description("Indicates whether the part is considered when calculating the outline rectangle of a cell.")]
		protected internal override bool ConsiderForOutline(PartsRenderingClass pr)
		{
			return false;
		}

		/// <summary>
		/// Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position 
		/// </summary>
		[Description("Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position ")]
		protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea)
		{
			Size		size = CalcSize(pr, strat.g, rPartArea, CalcSizeEnum.Exact);

			if (strat.reason == StrategyReasonEnum.Paint)
			{
				DrawRotatedProgressBar(strat.g, pr, rPartArea);
				pr.HighlightPart(strat, this, rPartArea);
			}
			else if (strat.reason == StrategyReasonEnum.MouseDown || strat.reason == StrategyReasonEnum.MouseDown2)
			{
				// Detect click within the part
				if (rPartArea.Contains(strat.pt))
				{
					PartsEventArgs	e = new PartsEventArgs(this, rPartArea, strat);
					CallPartsEvent(pr.Part_OnChange, e);
					if (e.Handled)
						return true;
				}
				// A progress bar never starts a mouse capture; a click only raises the change
				// event.
				return false;	// No need to capture
			}
			return false;
		}
	}
}
