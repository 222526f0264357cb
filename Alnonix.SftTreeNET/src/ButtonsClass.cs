using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// An instance of the ButtonsClass class describes attributes that apply to all expand/collapse
	/// buttons in a SftTree/NET control. Only the custom look uses images; for the other looks the
	/// cell draws a themed glyph or a push button itself.
	/// </summary>
	[Description("An instance of the ButtonsClass class describes attributes that apply to all expand/collapse buttons in a SftTree/NET control.")]
	[ToolboxItem(false)]
	[TypeConverter(typeof(ButtonsClassConverter))]
	[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
	public class ButtonsClass : INotifyPropertyChanged, IOwningControl, IOwningControlBase
	{
		private SftTree m_OwningControl;
		private Image m_ExpandedImage;
		private Image m_CollapsedImage;
		/// <summary>Size of the standard (non-image) buttons, in pixels.</summary>
		private static readonly Size m_DefaultSize = new Size(9, 9);

		internal ButtonsClass(SftTree owningControl)
		{
			m_OwningControl = owningControl;
		}

		[Browsable(false)]
		SftTree IOwningControl.OwningControl { get { return m_OwningControl; } }
		[Browsable(false)]
		AlnonixUserControl IOwningControlBase.OwningControl { get { return m_OwningControl; } }

		/// <summary>Occurs when a property value changes.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>The image of an expanded item's button (ButtonLookEnum.Custom only).</summary>
		[Description("The image of an expanded item's button (ButtonLookEnum.Custom only).")]
		[DefaultValue(null)]
		[SavePropsAttribute]
		public Image ExpandedImage
		{
			get { return m_ExpandedImage; }
			set { m_ExpandedImage = value; NotifyPropertyChanged("ExpandedImage"); }
		}

		/// <summary>The image of a collapsed item's button (ButtonLookEnum.Custom only).</summary>
		[Description("The image of a collapsed item's button (ButtonLookEnum.Custom only).")]
		[DefaultValue(null)]
		[SavePropsAttribute]
		public Image CollapsedImage
		{
			get { return m_CollapsedImage; }
			set { m_CollapsedImage = value; NotifyPropertyChanged("CollapsedImage"); }
		}

		internal Size GetSize(ButtonLookEnum look)
		{
			Image img = GetImage(look, ButtonStatusEnum.None, true) ?? GetImage(look, ButtonStatusEnum.None, false);
			return img != null ? img.Size : m_DefaultSize;
		}

		/// <summary>Returns null when the cell must draw the button itself.</summary>
		internal Image GetImage(ButtonLookEnum look, ButtonStatusEnum status, bool collapsed)
		{
			if (look != ButtonLookEnum.Custom)
				return null;
			return collapsed ? m_CollapsedImage : m_ExpandedImage;
		}

		internal ImageAttributes GetImageAttributes(ButtonLookEnum look)
		{
			return null;
		}
	}
}
