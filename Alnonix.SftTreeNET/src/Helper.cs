/*
 * Hides item properties that do not apply to an item's usage location from the component model,
 * such as a property grid. The provider wraps the default descriptor for ItemClass in an
 * ItemTypeDescriptor bound to the requested instance. Both GetProperties overloads pass the base
 * collection through UpdateProperties. It drops each property carrying a UsageAttribute whose
 * location differs from the item's, and keeps properties without that attribute.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace Alnonix.SftTreeNET
{
	#region Helper Classes
	// ---------------------
	/// <summary>
	/// Helper class
	/// </summary>
	internal class UsageAttribute : Attribute
	{
		private readonly UsageLocationEnum m_Usage;

		internal UsageAttribute(UsageLocationEnum usage)
		{
			m_Usage = usage;
		} // UsageAttribute

		internal UsageLocationEnum Usage
		{
			get { return m_Usage; }
		} // Usage
	} // UsageAttribute
	#endregion
	#region Type Converters
	// ------------------
	#region ItemTypeDescriptorProvider
	// ------------------------------
	/// <summary>
	/// Helper class
	/// </summary>
	internal class ItemTypeDescriptorProvider : TypeDescriptionProvider
	{
		private ICustomTypeDescriptor td;

		/// <summary>
		/// Chains to the provider currently registered for ItemClass, so base lookups fall through
		/// to it.
		/// </summary>
		public ItemTypeDescriptorProvider() : this(TypeDescriptor.GetProvider(typeof(ItemClass))) { }

		public ItemTypeDescriptorProvider(TypeDescriptionProvider parent) : base(parent) { }

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			td = base.GetTypeDescriptor(objectType, instance);
			td = new ItemTypeDescriptor(td, instance);
			return td;
		} // GetTypeDescriptor
	} // ItemTypeDescriptorProvider
	#endregion

	#region ItemTypeDescriptor
	// -------------------------
	/// <summary>
	/// Helper class
	/// </summary>
	internal class ItemTypeDescriptor : CustomTypeDescriptor
	{
		private ItemClass m_Item;

		public ItemTypeDescriptor(ICustomTypeDescriptor parent, object o) : base(parent)
		{
			// With no instance, m_Item stays null and UpdateProperties returns the collection
			// unfiltered.
			if (o != null)
			{
				m_Item = (ItemClass)o;
			} // if
		} // ItemTypeDescriptor

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection pc = base.GetProperties(attributes);
			pc = UpdateProperties(pc);
			return pc;
		} // GetProperties
		public override PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection pc = base.GetProperties();
			pc = UpdateProperties(pc);
			return pc;
		} // GetProperties

		private PropertyDescriptorCollection UpdateProperties(PropertyDescriptorCollection pc)
		{
			if (m_Item == null)
			{
				return pc;
			} // if

			UsageLocationEnum usage = m_Item.UsageLocation;
			// Removal works on a copy so the collection being enumerated is never modified.
			ArrayList names = new ArrayList(pc);
			foreach (PropertyDescriptor p in pc)
			{
				AttributeCollection attcol = p.Attributes;
				foreach(Attribute att in attcol)
				{
					if (att is UsageAttribute)
					{
						UsageAttribute ua = (UsageAttribute)att;
						// A property tagged with one location is kept only for items whose
						// UsageLocation equals it.
						if (ua.Usage != usage)
						{
							names.Remove(p);
							// One mismatching UsageAttribute is enough, and stopping here keeps a
							// property from being removed twice.
							break;
						} // if
					} // if
				} // foreach
			} // foreach

			// The surviving properties keep their original order in the new collection.
			PropertyDescriptor[] result = new PropertyDescriptor[names.Count];
			names.CopyTo(result);
			PropertyDescriptorCollection newpd = new PropertyDescriptorCollection(result);
			return newpd;
		} // UpdateProperties
	} // ItemTypeDescriptor
	#endregion
	#endregion
}
