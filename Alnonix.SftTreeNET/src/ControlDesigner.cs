/*
 * Supplies design-time support for the SftTree control in the Windows Forms designer. The designer
 * hides several inherited properties from the property grid and offers a smart-tag panel through a
 * single lazily created action list. That list rebuilds its items on every request from the
 * control's current state. A licensed control gets license and support entries, and a demo control
 * gets an expiry line with purchase and registration entries. Each item is bound by method name to
 * a public method of the list that calls into the control. A converter shows a columns object as a
 * fixed label while keeping it expandable.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms.Design;
			

using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	internal class ControlDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		/// <summary>
		/// Built on the first read of ActionLists and returned unchanged afterwards, so the
		/// designer always sees one ControlActionList for its component.
		/// </summary>
		private DesignerActionListCollection m_ActionLists;

		public ControlDesigner() : base()
		{
		}
	    
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
		}

		public new void Dispose()
		{
			base.Dispose();
		}

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (m_ActionLists == null)
				{
					m_ActionLists = new DesignerActionListCollection();
					m_ActionLists.Add(new ControlActionList(this.Component));
				}
				return m_ActionLists;
			}
		}

		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = new DesignerVerbCollection();

				return verbs;
			}
		}

		void OnAbout(object sender, EventArgs e)
		{
			SftTree mc = (SftTree)Control;
			
			mc.AboutBox();
		}

		/// <summary>
		/// Runs after the base filtering, so these removals are the last word on what the property
		/// grid shows; removing a key that is not in the dictionary leaves it unchanged without
		/// throwing.
		/// </summary>
		protected override void PostFilterProperties(IDictionary properties)
		{
			base.PostFilterProperties (properties);
			properties.Remove("AutoSize");
			properties.Remove("AutoSizeMode");
			properties.Remove("AutoScroll");
			properties.Remove("AutoScrollMargin");
			properties.Remove("AutoScrollMinSize");
			properties.Remove("RightToLeft");
			properties.Remove("Text");
		}
	}

	internal class ControlActionList : DesignerActionList
	{
		private SftTree	m_OwningControl;
		DesignerActionUIService designerActionUISvc = null;

		public ControlActionList(IComponent component) : base(component)
		{
			// The component is expected to be an SftTree; every member below reads m_OwningControl
			// without a null check.
			m_OwningControl = component as SftTree;
			designerActionUISvc =
			   GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
		}

		public ColumnsClass Columns
		{
			get
			{
				return m_OwningControl.Columns;
			}

			set
			{
				// Setting through the PropertyDescriptor instead of assigning the property lets
				// the designer host record the change, for undo and for marking the form modified.
				GetPropertyByName("Columns").SetValue(m_OwningControl, value);
			}
		}

		/// <summary>
		/// Looks the property up the way the designer sees it; an unknown name throws
		/// ArgumentException carrying the requested name.
		/// </summary>
		private PropertyDescriptor GetPropertyByName(String propName)
		{
			PropertyDescriptor prop = TypeDescriptor.GetProperties(m_OwningControl)[propName];

			if (prop == null)
				throw new ArgumentException("Property not found.", propName);

			return prop;
		}

		public void BuyNow()
		{
			try
			{
				// A link is opened through the shell's default handler, and any failure is shown
				// as an error message with the exception text instead of propagating into the
				// designer.
				Process.Start(m_OwningControl.OrderLink);
			}
			catch (Exception e)
			{
				MessageClass.ErrorMessage("Your web browser could not be started: " + e.ToString());
			}
		}

		public void RegisterNow()
		{
			m_OwningControl.Register();
		}

		public void License()
		{
			m_OwningControl.CheckUpdate();
		}

		public void Support()
		{
			try
			{
				Process.Start(m_OwningControl.SupportLink);
			}
			catch (Exception e)
			{
				MessageClass.ErrorMessage("Your web browser could not be started: " + e.ToString());
			}
		}

		public void EditProperties()
		{
			PropertyForm.InvokeDialog(m_OwningControl, null);
		}

		public void AboutBox()
		{
			PropertyForm pf = PropertyForm.AboutBox(m_OwningControl);
			pf.ShowDialog();
			pf.Dispose();
		}

		/// <summary>
		/// Items are created anew on each call, so the license text and the demo expiry always
		/// reflect the control now. Each method item names its target method as a string, so
		/// renaming EditProperties, License, Support, BuyNow, RegisterNow or AboutBox without
		/// updating these strings breaks the binding. The final true also adds each item to the
		/// designer's context menu as a verb.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items  = new DesignerActionItemCollection();

			items.Add(new DesignerActionHeaderItem("Properties"));
			items.Add(new DesignerActionHeaderItem("Product Information"));

			items.Add(new DesignerActionMethodItem(this, "EditProperties", "Edit Properties", "Properties", "Edit property settings for the control.", true));

            string Text;

			// Chooses one of the two item sets; only the demo branch adds a plain text line.
			if (!m_OwningControl.DemoVersion)
			{
				Text = "License " + m_OwningControl.License;
				items.Add(new DesignerActionMethodItem(this, "License", Text, "Product Information", "Product Updates\n at www.vendor.example", true));
				items.Add(new DesignerActionMethodItem(this, "Support", "Product Support", "Product Information", "Product Support\n at www.vendor.example", true));
			}
			else
			{
                if (m_OwningControl.DemoExpired)
                {
                    Text = "Demo Version - Expired";
                }
                else
                {
                    // ToLongDateString formats with the current culture, so the wording of the
                    // date varies by machine.
                    Text = "Demo Version - Expires " + m_OwningControl.DemoDateTime.ToLongDateString();
                }
				items.Add(new DesignerActionTextItem(Text, "Product Information"));
				items.Add(new DesignerActionMethodItem(this, "BuyNow", "Purchase " + m_OwningControl.ProductName + " Now", "Product Information", "Purchase the product now!", true));
				items.Add(new DesignerActionMethodItem(this, "RegisterNow", "Register " + m_OwningControl.ProductName, "Product Information", "Register the product now!", true));
			}
			// Added after either branch, so the About entry always ends the Product Information
			// group.
			items.Add(new DesignerActionMethodItem(this, "AboutBox", "About SftTree/NET", "Product Information", "", true));

			return items;
		}
	}

	/// <summary>
	/// Claims string conversion and returns "(ColumnsClass)" for any value, so the grid shows this
	/// label while ExpandableObjectConverter still lists the sub-properties.
	/// </summary>
	class ColumnsClassConverter : ExpandableObjectConverter 
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return "(ColumnsClass)";
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}			
}
