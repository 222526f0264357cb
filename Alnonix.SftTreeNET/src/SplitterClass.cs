using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Alnonix.SftTreeNET
{
	/// <summary> An instance of the SplitterClass class represents the splitter bar in a SftTree/NET control and its attributes. </summary>
	[ToolboxItem(false), Description("An instance of the SplitterClass class represents the splitter bar in a SftTree/NET control and its attributes."), TypeConverter(typeof(SplitterClassConverter))]
	[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
	public class SplitterClass : INotifyPropertyChanged, IOwningControl
	{
		//--------- Variables---------------
		private int m_SplitterOffset = 100;
		private int m_Width = 7;
		private bool m_fVisible;
		private int m_Min;
		private int m_Max;
		private LeftPane m_Left;
		private RightPane m_Right;
		private bool m_fLocked;

		private SftTree m_OwningControl;

		//-------------------- Constructor-------------
		internal SplitterClass(SftTree owningControl)
		{
			m_OwningControl = owningControl;
			m_Left = new LeftPane(m_OwningControl, this);
			m_Right = new RightPane(m_OwningControl, this);
		}

		//--------------------- OwningControl property-----------------
		[Browsable(false)]
		SftTree IOwningControl.OwningControl
		{
			get
			{
				return this.m_OwningControl;
			}
		}

		//-------------------SftTree OwningControl--------------
		internal SftTree OwningControl
		{
			get
			{
				return this.m_OwningControl;
			}
		}

		// PropertyChanged
		/// <summary> Occurs when a property of a SplitterClass instance is modified. </summary>
		[Browsable(false), Description("Occurs when a property of a SplitterClass instance is modified.")]
		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		//---------------Visible------------------
		/// <summary> Indicates whether the splitter bar is visible. </summary>
		[DefaultValue(false), Category("Appearance"), Description("Indicates whether the splitter bar is visible."), Controls.SavePropsAttribute]
		public bool Visible
		{
			get
			{
				return this.m_fVisible;
			}
			set
			{
				if (this.m_fVisible == value)
				{
					return;
				}
				this.m_fVisible = value;
				OwningControl.MarkInvalidOutsideIn(true);
				NotifyPropertyChanged("Visible");
			}
		}

		//-------------Left---------------
		/// <summary> Describes the attributes of the left pane in a split tree control. </summary>
		[Category("Misc"), Description("Describes the attributes of the left pane in a split tree control."), Controls.SavePropsAttribute, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LeftPane Left
		{
			get
			{
				return this.m_Left;
			}
		}

		//-------------Right---------------
		/// <summary> Describes the attributes of the right pane in a split tree control. </summary>
		[Category("Misc"), Description("Describes the attributes of the right pane in a split tree control."), Controls.SavePropsAttribute, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RightPane Right
		{
			get
			{
				return this.m_Right;
			}
		}

		//------- Area----------
		/// <summary> The area of the splitter bar.</summary>
		[Browsable(false), Description("The area of the splitter bar.")]
		public Rectangle Area
		{
			get
			{
				Rectangle rcArea = Rectangle.Empty;
				if (Visible == true)
				{
					// Clamped so the bar stays inside the client area. For example, with a client
					// width of 300, Width 7 and Offset 400, the bar starts at 293.
					int iLeft = Math.Max(0, Math.Min(OwningControl.ClientRectangle.Width - Width, Offset));
					rcArea = new Rectangle(iLeft, 0, Width, OwningControl.ClientRectangle.Height);
				}
				return rcArea;
			}
		}

		//------------------Width------------------------------
		/// <summary> The width of the splitter bar.</summary>
		[DefaultValue(7), Category("Layout"), Description("The width of the splitter bar."), Controls.SavePropsAttribute]
		public int Width
		{
			get
			{
				return this.m_Width;
			}
			set
			{
				// Accepted range is 3 to 7 pixels inclusive. Values outside it throw without
				// changing the width.
				if (value < 3 || value > 7)
				{
					throw new ArgumentOutOfRangeException();
				}
				this.m_Width = value;
				if (this.Visible == true)
				{
					OwningControl.RepositionChildWindows();
				}
				NotifyPropertyChanged("Width");
			}
		}

		//----------------Offset----------------------------
		/// <summary> The horizontal offset of the splitter bar. </summary>
		[DefaultValue(100), Category("Layout"), Description("The horizontal offset of the splitter bar. "), Controls.SavePropsAttribute]
		public int Offset
		{
			get
			{
				return this.m_SplitterOffset;
			}
			set
			{
				// Only negative values are rejected here. The upper end is limited by Area when
				// drawing, not in this setter.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				// The offset is stored even while the bar is hidden, and child windows are
				// repositioned only when the bar is visible.
				this.m_SplitterOffset = value;
				if (this.Visible == true)
				{
					OwningControl.RepositionChildWindows();
				}
				NotifyPropertyChanged("Offset");
			}
		}

		//----------------MinOffset----------------------------
		/// <summary> The minimum offset of the splitter bar while the user moves the splitter bar. </summary>
		[DefaultValue(0), Category("Layout"), Description("The minimum offset of the splitter bar while the user moves the splitter bar."), Controls.SavePropsAttribute]
		public int MinOffset
		{
			get
			{
				return Math.Max(this.m_Min, 0);
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				this.m_Min = value;
				NotifyPropertyChanged("MinOffset");
			}
		}

		//------------------MaxOffset-------------------------
		/// <summary> The maximum offset of the splitter bar while the user moves the splitter bar. </summary>
		[Category("Layout"), Description("The maximum offset of the splitter bar while the user moves the splitter bar."), Controls.SavePropsAttribute]
		public int MaxOffset
		{
			get
			{
				// The bar must fit left of the vertical scroll bar. A stored maximum of 0 means no
				// user limit, so only the client bound applies.
				int iMax = OwningControl.ClientRectangle.Width - this.Width;
				if (OwningControl.m_sbVert.Visible)
				{
					iMax -= OwningControl.m_sbVert.Width;
				}
				if (this.m_Max != 0)
				{
					// A user maximum can only tighten the computed bound, never widen it. For
					// example, a client bound of 280 with m_Max 500 gives 280.
					return Math.Min(iMax, this.m_Max);
				}
				return iMax;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				this.m_Max = value;
				NotifyPropertyChanged("MaxOffset");
			}
		}
		/// <summary>
		/// Designer serialization convention: MaxOffset is written only when a user limit is set,
		/// and Reset restores the unlimited 0.
		/// </summary>
		private bool ShouldSerializeMaxOffset()
		{
			return this.m_Max != 0;
		}
		private void ResetMaxOffset()
		{
			this.m_Max = 0;
		}

		//------------ MakeOptimal ------------------------
		/// <summary> Positions the splitter bar optimally, so the left pane can display as much data 
		/// as possible without a horizontal scroll bar. </summary>
		[Description("Positions the splitter bar optimally, so the left pane can display as much data as possible without a horizontal scroll bar. ")]
		public void MakeOptimal()
		{
			if (!this.Visible)
			{
				return;
			}
			int x = 0;
			int First = OwningControl.Columns.FirstDisplayedIndex;
			int Last = Left.LastDisplayedIndex;
			// The optimal offset is the width of the left pane's displayed columns plus the row
			// header width. Offset's setter then repositions the child windows.
			x = OwningControl.Columns.CalcColumnWidth(First, Last);
			x += OwningControl.RowHeaders.Width;
			this.Offset = x;
		}

		//---------------------Splitter locked-----------------------
		/// <summary> Indicates whether the splitter bar is locked and cannot be moved. </summary>
		[DefaultValue(false), Category("Behavior"), Description("Indicates whether the splitter bar is locked and cannot be moved."), Controls.SavePropsAttribute]
		public bool Locked
		{
			get
			{
				return this.m_fLocked;
			}
			set
			{
				if (this.m_fLocked == value) return;
				this.m_fLocked = value;
				NotifyPropertyChanged("Locked");
			}
		}
	}
}
