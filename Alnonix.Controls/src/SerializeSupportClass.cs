/*
 * Saves an object's public properties to XML through reflection and restores them onto a live
 * object. SaveContents walks the object with AddAttributes, which writes simple values as string
 * attributes, recurses into content properties and indexed lists as child elements, and collects
 * images, fonts and runtime class names into lists that attributes refer to by index, such as
 * "Image0" or "Class1". Those lists are then written as _Images, _Fonts and _ClassNames sections.
 * LoadContents rebuilds the lists from those sections before SetProperties walks the element tree,
 * because attributes can only be resolved once the lists are filled. The lists are per-instance
 * state and are cleared at the start of each save and each load.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Alnonix.Controls
{
	/// <summary>
	/// Marks which properties to include when saving with fUseSaveAttribute set. Save(false) marks
	/// a property as not saved. The parameterless constructor keeps the default of true.
	/// </summary>
	class SavePropsAttribute : System.Attribute
	{
		private readonly bool m_fSave = true;

		internal SavePropsAttribute(bool fSave) 
		{
			m_fSave = fSave;
		}

		internal SavePropsAttribute()
		{
		}

		internal bool Save
		{
			get
			{
				return m_fSave;
			}
		}
	}

	class SerializeSupport
	{
		/// <summary>
		/// Parallel lists: entry i in both lists is the same image, and "Image" + i is the value
		/// stored in attributes. A load refills only the object list; SaveContents fills and writes
		/// the encoded list.
		/// </summary>
		private ArrayList m_SavedImages = new ArrayList();
		private ArrayList m_SavedImagesBinaryString = new ArrayList();
		private ArrayList m_SavedFonts = new ArrayList();
		private ArrayList m_SavedFontsBinaryString = new ArrayList();
		/// <summary>
		/// Assembly-qualified names of runtime types that differ from their declared property type.
		/// An entry's position gives its "Class" + index tag.
		/// </summary>
		private ArrayList m_SavedClassNames = new ArrayList();
		/// <summary>
		/// Caption for the OK/Cancel dialogs that SetProperties shows when assigning a value fails.
		/// </summary>
		private string m_MsgTitle = "";

		public SerializeSupport(string MessageTitle)
		{
			this.m_MsgTitle = MessageTitle;
		}

		/// <summary>
		/// Used only when loading images and fonts. It resolves each type named in the stream and
		/// throws SerializationException for any type that cannot be resolved or that does not live
		/// in the assembly defining Image, which stops the deserialization.
		/// </summary>
		private sealed class DrawingTypesBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName);

				if (type == null || type.Assembly != typeof(Image).Assembly)
				{
					throw new SerializationException("Unexpected type in serialized data: " + typeName);
				}

				return type;
			}
		}

		/// <summary>
		/// Writes the properties of oProp onto elem. propType is the declared type and type is the
		/// runtime type. When fUseSaveAttribute is set, only properties marked with
		/// SavePropsAttribute(true) are written.
		/// </summary>
		private void AddAttributes(XmlDocument doc, XmlElement elem, Type propType, Type type, object oProp, bool fUseSaveAttribute)
		{
			// A subtype is recorded once in the class table, and the element is tagged so the
			// loader can construct that exact type. Example: the first distinct subclass gets
			// Class0, and a later element of the same subclass finds it at index 0 and is also
			// tagged Class0.
			if (propType != type)
			{
				string className = type.AssemblyQualifiedName;
				int index = 0;
				bool fFoundClass = false;

				foreach (object obj in m_SavedClassNames)
				{
					if ((string)obj == className)
					{
						fFoundClass = true;
						break;
					}

					index++;
				}

				// When the name is not found, index has reached the list count, so it is already
				// the position of the entry being appended.
				if (!fFoundClass)
				{
					m_SavedClassNames.Add(className);
				}

				elem.SetAttribute("_Class", "Class" + index.ToString());
			}

			bool fGotItem = false;
			Type typeClass = type;
			string strItemName = "Item";

			// A type with both an int indexer named Item and an int Count property is treated as a
			// list. Each element is written in index order as a child named "Item", with the
			// indexer's type as its declared type.
			PropertyInfo pc = typeClass.GetProperty(strItemName, new Type[] { typeof(int) }); // Microsoft sees a default property named Item as Item; VB.NET sees it as _Default
			PropertyInfo pco = type.GetProperty("Count", typeof(int));

			if (pc != null && pco != null)
			{
				int listCount = (int)(pco.GetValue(oProp, new object[] {}));

				for (int i = 0; i < listCount; i ++)
				{
					object o1 = pc.GetValue(oProp, new object[] {i} );
					XmlElement listNodeElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, pc.Name, null);
					AddAttributes(doc, listNodeElement, pc.PropertyType, o1.GetType(), o1, fUseSaveAttribute);
					elem.AppendChild(listNodeElement);
				}

				fGotItem = true;
			}

			PropertyInfo[] pis = type.GetProperties();

			foreach (PropertyInfo pi in pis)
			{
				object[] attributes = pi.GetCustomAttributes(true);
				DesignerSerializationVisibility visibility = DesignerSerializationVisibility.Visible;
				bool fFound = false;

				// The default visibility is Visible. fFound becomes true only in save-attribute
				// mode, on a SavePropsAttribute(true).
				foreach (object o in attributes)
				{
					if (o is DesignerSerializationVisibilityAttribute)
					{
						DesignerSerializationVisibilityAttribute a = (DesignerSerializationVisibilityAttribute)o;
						visibility = a.Visibility;
					}
					else if (fUseSaveAttribute && (o is SavePropsAttribute))
					{
						SavePropsAttribute a = (SavePropsAttribute)o;

						if (a.Save)
						{
							fFound = true;
						}
					}
				}

				// For lists, Item is skipped because the elements are already written as children.
				// Count is written only when it is explicitly marked, and it is then forced to
				// Visible.
				if (fGotItem)
				{
					if (pi.Name == "Item")
					{
						continue;
					}
					else if (pi.Name == "Count")
					{
						if (!fFound)
						{
							continue;
						}

						visibility = DesignerSerializationVisibility.Visible;
					}
				}

				if (fUseSaveAttribute && !fFound)
				{
					continue;
				}

				if (visibility == DesignerSerializationVisibility.Hidden) 
				{
					continue;
				}

				// A content property becomes a child element named after the property and is
				// written recursively. A null value produces no element.
				if (visibility == DesignerSerializationVisibility.Content) 
				{
					object o1 = pi.GetValue(oProp, new object[0] { } );

					if (o1 != null)
					{
						XmlElement subnodeElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, pi.Name, null);
						AddAttributes(doc, subnodeElement, pi.PropertyType, o1.GetType(), o1, fUseSaveAttribute);
						elem.AppendChild(subnodeElement);
					}

					continue;
				}

				// if visibility == DesignerSerializationVisibility.Visible

				if (!(pi.CanRead && pi.CanWrite))
				{
					continue;
				}

				MethodInfo gmi = pi.GetGetMethod();
				MethodInfo smi = pi.GetSetMethod();

				// Only properties with public get and set accessors are written as attributes.
				if (gmi == null || smi == null || gmi.IsFamilyOrAssembly || gmi.IsAssembly || smi.IsFamilyOrAssembly || smi.IsAssembly)
				{
					continue;
				}

				object oFieldValue = pi.GetValue(oProp, new object[0] { } );
				// This follows the designer convention: a ShouldSerialize<Name> method, matched
				// case-insensitively at any visibility, that returns false suppresses the
				// property.
				MethodInfo shouldSerializeMethodInfo = type.GetMethod("ShouldSerialize" + pi.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);

				if (shouldSerializeMethodInfo != null)
				{
					object oResult = shouldSerializeMethodInfo.Invoke(oProp, null);

					if (oResult is bool && ((bool)oResult) == false)
					{
						continue;
					}
				}

				// Only the first DefaultValueAttribute is checked, using Equals. Example: with
				// [DefaultValue(0)] and a current value of 0, the property is not written.
				bool fDefaultValue = false;

				if (oFieldValue != null)
				{
					foreach (object o in attributes)
					{
						if (o is DefaultValueAttribute)
						{
							DefaultValueAttribute dv = (DefaultValueAttribute)o;

							if (!(oFieldValue.Equals(dv.Value)))
							{
								break;
							}

							fDefaultValue = true;
							break;
						}
					}
				}

				// Null values are never written, so on load such properties keep whatever value
				// the target already has.
				if (!fDefaultValue && oFieldValue != null)
				{
					// An image is binary-serialized and Base64-encoded. It is deduplicated against
					// earlier images by reference or by identical encoding. Example: two
					// properties holding identical bitmaps both get Image0, and a different bitmap
					// gets Image1.
					if (oFieldValue is Image)
					{
						int i = 0;
						bool fGotIt = false;
						MemoryStream mStream = new MemoryStream();
						BinaryFormatter bf = new BinaryFormatter();
						bf.Serialize(mStream, oFieldValue);

						byte[] b = mStream.ToArray();
						string sEncoded = Convert.ToBase64String(b, Base64FormattingOptions.None);

						foreach (object obj in m_SavedImages)
						{
							if (obj == oFieldValue || sEncoded == (string)m_SavedImagesBinaryString[i])
							{
								fGotIt = true;
								break;
							}
							
							i++;
						}

						// When no match is found, i equals the list count, so the attribute names
						// the entry just appended.
						if (!fGotIt)
						{
							m_SavedImages.Add(oFieldValue);
							m_SavedImagesBinaryString.Add(sEncoded);
						}

						elem.SetAttribute(pi.Name, "Image" + i.ToString());
					}
					else if (oFieldValue is Font)
					{
						// Fonts use the same table scheme as images, with "Font" + index.
						int i = 0;
						bool fGotIt = false;
						MemoryStream mStream = new MemoryStream();
						BinaryFormatter bf = new BinaryFormatter();
						bf.Serialize(mStream, oFieldValue);

						byte[] b = mStream.ToArray();
						string sEncoded = Convert.ToBase64String(b, Base64FormattingOptions.None);

						foreach (object obj in m_SavedFonts)
						{
							if (obj == oFieldValue || sEncoded == (string)m_SavedFontsBinaryString[i])
							{
								fGotIt = true;
								break;
							}
							
							i++;
						}

						if (!fGotIt)
						{
							m_SavedFonts.Add(oFieldValue);
							m_SavedFontsBinaryString.Add(sEncoded);
						}

						elem.SetAttribute(pi.Name, "Font" + i.ToString());
					}
					else
					{
						// Other values go through the declared property type's TypeConverter. If
						// that converter cannot produce a string, the attribute is written empty.
						string s = "";

						TypeConverter converter = TypeDescriptor.GetConverter(pi.PropertyType);

						if (converter.CanConvertTo(typeof(string)))
						{
							s = converter.ConvertToString(oFieldValue);
						}

						elem.SetAttribute(pi.Name, s);
					}
				}
			}
		}

		/// <summary>
		/// Clears the tables, builds the rootNodeName element for Root and appends it to
		/// doc.DocumentElement, so doc must already have a document element. The three table
		/// sections are added after the walk, because the walk is what fills them.
		/// </summary>
		public XmlDocument SaveContents(XmlDocument doc, string rootNodeName, Type typeRoot, object Root, bool fUseSaveAttribute)
		{
			m_SavedImages.Clear();
			m_SavedImagesBinaryString.Clear();
			m_SavedFonts.Clear();
			m_SavedFontsBinaryString.Clear();
			m_SavedClassNames.Clear();
			XmlElement rootNodeElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, rootNodeName, null);
			AddAttributes(doc, rootNodeElement, typeRoot, Root.GetType(), Root, fUseSaveAttribute);
			doc.DocumentElement.AppendChild(rootNodeElement);

			// Entries are named by their list position (Image0, Image1, and so on), matching the
			// loader's rule that the indices are consecutive from 0.
			XmlElement imagesElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, "_Images", null);
			int i = 0;

			foreach (object o in m_SavedImagesBinaryString)
			{
				XmlElement imageElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, "Image" + i.ToString(), null);
				string sEncoded = (string)o;
				imageElement.SetAttribute("Data", sEncoded);
				imagesElement.AppendChild(imageElement);
				i++;
			}

			rootNodeElement.AppendChild(imagesElement);

			XmlElement fontsElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, "_Fonts", null);
			i = 0;

			foreach (object o in m_SavedFontsBinaryString)
			{
				XmlElement fontElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, "Font" + i.ToString(), null);
				string sEncoded = (string)o;
				fontElement.SetAttribute("Data", sEncoded);
				fontsElement.AppendChild(fontElement);
				i++;
			}

			rootNodeElement.AppendChild(fontsElement);

			XmlElement classNamesElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, "_ClassNames", null);
			i = 0;

			foreach (object o in m_SavedClassNames)
			{
				XmlElement classElement = (XmlElement)doc.CreateNode(XmlNodeType.Element, "Class" + i.ToString(), null);
				string className = (string)o;
				classElement.SetAttribute("Name", className);
				classNamesElement.AppendChild(classElement);
				i++;
			}

			rootNodeElement.AppendChild(classNamesElement);
			return doc;
		}

		/// <summary>
		/// Reverses AddAttributes. Each attribute except _Class is matched to a non-indexed public
		/// property of RootType, and unknown names are ignored. Child elements are handled
		/// afterwards.
		/// </summary>
		private void SetProperties(XmlDocument doc, XmlNode xmlNode, Type RootType, object Root)
		{
			XmlAttributeCollection xac = xmlNode.Attributes;

			foreach (XmlAttribute xa in xac)
			{
				if (xa.Name == "_Class")
				{
					continue;
				}

				PropertyInfo piChild = RootType.GetProperty(xa.Name, new Type[] { });
				if (piChild == null)
				{
					continue;
				}

				// The number after the prefix indexes the table filled by ExtractImages: "Image3"
				// selects entry 3. A value without the prefix is ignored.
				if (piChild.PropertyType == typeof(Image))
				{
					string s = xa.Value;

					if (s.StartsWith("Image"))
					{
						s = s.Substring(5);
						int iIndex = Convert.ToInt32(s);
						object oImage = m_SavedImages[iIndex];

						try
						{
							piChild.SetValue(Root, oImage, new object[] { });
						}
						catch (Exception e)
						{
							// The exception text is shown with OK/Cancel buttons. OK carries on
							// with the next attribute, and Cancel rethrows and ends the load.
							if (DialogResult.Cancel == MessageBox.Show(e.ToString(), m_MsgTitle, MessageBoxButtons.OKCancel))
							{
								throw e;
							}
						}
					}
				}
				else if (piChild.PropertyType == typeof(Font))
				{
					string s = xa.Value;

					if (s.StartsWith("Font"))
					{
						s = s.Substring(4);
						int iIndex = Convert.ToInt32(s);
						object oFont = m_SavedFonts[iIndex];

						try
						{
							piChild.SetValue(Root, oFont, new object[] { });
						}
						catch (Exception e)
						{
							if (DialogResult.Cancel == MessageBox.Show(e.ToString(), m_MsgTitle, MessageBoxButtons.OKCancel))
							{
								throw e;
							}
						}
					}
				}
				else
				{
					// If the converter cannot parse strings, null is passed to the setter.
					object oValue = null;

					TypeConverter converter = TypeDescriptor.GetConverter(piChild.PropertyType);

					if (converter.CanConvertFrom(typeof(string)))
					{
						oValue = converter.ConvertFromString(xa.Value);
					}

					try
					{
						piChild.SetValue(Root, oValue, new object[] { });
					}
					catch (Exception e)
					{
						if (DialogResult.Cancel == MessageBox.Show(e.ToString(), m_MsgTitle, MessageBoxButtons.OKCancel))
						{
							throw e;
						}
					}
				}
			}

			if (!(xmlNode.HasChildNodes))
			{
				return;
			}

			// Counts the Item children, so the nth Item element maps to index n of the existing
			// collection.
			int itemNum = -1;

			foreach (XmlElement xml2 in xmlNode)
			{
				if (xml2.Name == "Item")
				{
					itemNum ++;

					Type typeClass = RootType;
					string strItemName = "Item";

					PropertyInfo pc = typeClass.GetProperty(strItemName, new Type[] { typeof(int) }); // Microsoft sees a default property named Item as Item; VB.NET sees it as _Default
					PropertyInfo pco = RootType.GetProperty("Count", typeof(int));

					if (pc != null && pco != null)
					{
						// With a parameterless Add, the element at itemNum is reused through the
						// indexer, and any exception from that read is ignored. If no element is
						// found, Add() creates a new one. Example: with 2 existing items and 3
						// Item elements, the first two are updated in place and the third comes
						// from Add().
						MethodInfo mi = RootType.GetMethod("Add", new Type[] { });

						if (mi != null)
						{
							object objItem = null;

							try
							{
								objItem = pc.GetValue(Root, new object[] {itemNum} );
							}
							catch (Exception)
							{
							}

							if (objItem == null)
							{
								objItem = mi.Invoke(Root, new object[] { } );
							}

							SetProperties(doc, xml2, objItem.GetType(), objItem);
							continue;
						}

						// Microsoft has tried to remedy the fact that Object and String cannot be added to typed collections (VB.NET) in v2, but I'm still working with v1
						MethodInfo mia = RootType.GetMethod("Add", new Type[] { pc.PropertyType });

						if (mia != null)
						{
							XmlAttribute xaClass = xml2.Attributes["_Class"];
							string sClass = xaClass == null ? "" : xaClass.Value;
							string sClassWork = sClass;

							if (sClassWork.StartsWith("Class"))
							{
								sClassWork = sClassWork.Substring(5);
								int iIndex = Convert.ToInt32(sClassWork);
								sClass = (string)m_SavedClassNames[iIndex];
							}

							if (sClass == "")
							{
								sClass = pc.PropertyType.AssemblyQualifiedName;
							}

							Type typeNew = Type.GetType(sClass);

							if (typeNew != null && !pc.PropertyType.IsAssignableFrom(typeNew))
							{
								throw new ControlException("Invalid xml document - class does not match the collection item type.");
							}

							ConstructorInfo ci = typeNew.GetConstructor(new Type[] { }); // must always exist?

							if (ci != null)
							{
								object newObj = ci.Invoke(new object[] { } );
								SetProperties(doc, xml2, newObj.GetType(), newObj);

								mia.Invoke(Root, new object[] { newObj});
								continue;
							}
						}
					}
				}

				// These are the table sections written by SaveContents. They were already read by
				// LoadContents.
				if (xml2.Name == "_Images" || xml2.Name == "_Fonts" || xml2.Name == "_ClassNames")
				{
					continue;
				}

				// Any other child names a property. If its value is null, setting a writable
				// _Create<Name> property to true and reading the property again supplies the
				// object to populate.
				PropertyInfo piChild = RootType.GetProperty(xml2.Name);
				object oChild = piChild.GetValue(Root, new object[] { } );

				if (oChild == null)
				{
					PropertyInfo piCreateChild = RootType.GetProperty("_Create" + xml2.Name, new Type[] { });

					if (piCreateChild != null)
					{
						try
						{
							piCreateChild.SetValue(Root, true, new object[] { });
						}
						catch (Exception e)
						{
							if (DialogResult.Cancel == MessageBox.Show(e.ToString(), m_MsgTitle, MessageBoxButtons.OKCancel))
							{
								throw e;
							}
						}

						oChild = piChild.GetValue(Root, new object[] { } );
					}
				}

				SetProperties(doc, xml2, oChild.GetType(), oChild);
			}
		}

		/// <summary>
		/// Rebuilds the image table in document order. Each ImageN must have N equal to its
		/// position, or a ControlException is thrown: Image0 then Image2 fails on the second.
		/// Decoding is restricted by DrawingTypesBinder.
		/// </summary>
		private void ExtractImages(XmlDocument doc, XmlNode xmlImages)
		{
			int i = 0;

			foreach (XmlElement xml1 in xmlImages)
			{
				string s = xml1.Name;

				if (s.StartsWith("Image"))
				{
					s = s.Substring(5);
					int iIndex = Convert.ToInt32(s);

					if (i != iIndex)
					{
						throw new ControlException("The Images node is incomplete.");
					}

					string sEncoded = xml1.Attributes["Data"].Value;

					byte[] b = Convert.FromBase64String(sEncoded);
					MemoryStream mStream = new MemoryStream(b);
					BinaryFormatter bf = new BinaryFormatter();
					bf.Binder = new DrawingTypesBinder();
					m_SavedImages.Add(bf.Deserialize(mStream));
					i++;
				}
			}
		}

		/// <summary>
		/// Rebuilds the font table with the same ordering rule as ExtractImages.
		/// </summary>
		private void ExtractFonts(XmlDocument doc, XmlNode xmlFonts)
		{
			int i = 0;

			foreach (XmlElement xml1 in xmlFonts)
			{
				string s = xml1.Name;

				if (s.StartsWith("Font"))
				{
					s = s.Substring(4);
					int iIndex = Convert.ToInt32(s);

					if (i != iIndex)
					{
						throw new ControlException("The Fonts node is incomplete.");
					}

					string sEncoded = xml1.Attributes["Data"].Value;

					byte[] b = Convert.FromBase64String(sEncoded);
					MemoryStream mStream = new MemoryStream(b);
					BinaryFormatter bf = new BinaryFormatter();
					bf.Binder = new DrawingTypesBinder();
					m_SavedFonts.Add(bf.Deserialize(mStream));
					i++;
				}
			}
		}

		/// <summary>
		/// Rebuilds the class-name table with the same ordering rule. The names are resolved later
		/// with Type.GetType.
		/// </summary>
		private void ExtractClassNames(XmlDocument doc, XmlNode xmlClassNames)
		{
			int i = 0;

			foreach (XmlElement xml1 in xmlClassNames)
			{
				string s = xml1.Name;

				if (s.StartsWith("Class"))
				{
					s = s.Substring(5);
					int iIndex = Convert.ToInt32(s);

					if (i != iIndex)
					{
						throw new ControlException("The Class node is incomplete.");
					}

					string sName = xml1.Attributes["Name"].Value;
					m_SavedClassNames.Add(sName);
					i++;
				}
			}
		}

		/// <summary>
		/// The document element must be "xml". A missing rootNodeName child returns without
		/// changing Root, while a missing _Images or _Fonts section throws. _ClassNames is
		/// optional.
		/// </summary>
		public void LoadContents(XmlDocument doc, string rootNodeName, Type typeRoot, object Root)
		{
			m_SavedImages.Clear();
			m_SavedFonts.Clear();
			m_SavedClassNames.Clear();
			XmlNode xmlNode = doc["xml"];

			if (xmlNode == null)
			{
				throw new ControlException("Invalid xml document - xml node missing.");
			}

			XmlNode xmlRoot = xmlNode[rootNodeName];

			if (xmlRoot == null)
			{
				return;
			}

			XmlNode xmlImages = xmlRoot["_Images"];

			if (xmlImages == null )
			{
				throw new ControlException("Invalid xml document - Images node missing.");
			}

			XmlNode xmlFonts = xmlRoot["_Fonts"];

			if (xmlFonts == null)
			{
				throw new ControlException("Invalid xml document - Fonts node missing.");
			}

			XmlNode xmlClassNames = xmlRoot["_ClassNames"];

			ExtractImages(doc, xmlImages);
			ExtractFonts(doc, xmlFonts);

			if (xmlClassNames != null)
			{
				ExtractClassNames(doc, xmlClassNames);
			}

			SetProperties(doc, xmlRoot, typeRoot, Root);
		}
	}

	/// <summary>
	/// Thrown for malformed documents during a load, and when a saved class does not match a
	/// collection's item type.
	/// </summary>
	[Description("The ControlException class describes exceptions that are thrown when an error occurs.")]
		class ControlException : Exception
	{
		internal ControlException(string Text): base(Text)
		{
		}
	}
}
