/*
 * Carries the tree's whole content as an XML string so that a SftTree's items, headers and footers
 * can be serialized and exchanged. While the object has an owner, Document reads and writes the
 * live content through SftTree.GetContents and SftTree.SetContents. A deserialized instance holds
 * only the XML string in m_xml until an owner is assigned and Update pushes that string into the
 * control. Assigning Document raises PropertyChanged for "Document".
 */
using System;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    /// <summary>Provides an interface for exchange of contents between instances of the SftTree class.</summary>
	[ToolboxItem(false)]
	[Editor(typeof(ContentsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Description("An instance of the ContentsClass class is used to serialize the contents of the tree control.")]
	[TypeConverter(typeof(ContentsConverter))]
	[Serializable()]
    public class ContentsClass : System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.ISerializable, IOwningControl, IOwningControlBase
    {
        internal SftTree m_OwningControl;

        /// <summary>
        /// Creates a wrapper bound to a tree, with no stored XML.
        /// </summary>
        internal ContentsClass(SftTree owningControl)
        {
            m_OwningControl = owningControl;
        }
        /// <summary>
        /// Serialization constructor: restores only the XML stored under xmlContents; the owner
        /// stays null.
        /// </summary>
        private ContentsClass(SerializationInfo info, StreamingContext context)
        {
            m_xml = info.GetString("xmlContents");
        }

        /// <summary>
        /// An empty string means no stored XML; Update replaces it with an empty skeleton document.
        /// </summary>
        private string m_xml = "";

        [Browsable(false)]
        SftTree IOwningControl.OwningControl
        {
            get { return m_OwningControl; }
        }
        private SftTree OwningControl
		{
            get { return m_OwningControl; }
        }
        [Browsable(false)]
        Alnonix.Controls.AlnonixUserControl Alnonix.Controls.IOwningControlBase.OwningControl
        {
            get { return m_OwningControl; }
		}

        /// <summary>
        /// With an owner, the string is refreshed from the live tree before it is written; without
        /// one, the previously stored string is written as is.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (((IOwningControl) this).OwningControl != null)
                m_xml = this.Document.InnerXml;
            info.AddValue("xmlContents", m_xml, typeof(string));
        }
    
        private PropertyChangedEventHandler PropertyChangedEvent;
         /// <summary>Occurs when a property of a ContentsClass instance is modified.</summary>
        [Description("Occurs when a property of a ContentsClass instance is modified.")]
        [Browsable(false)]
		public event PropertyChangedEventHandler PropertyChanged
        {
			// Changes to the handler list are locked on the instance.
			add { lock (this) { PropertyChangedEvent += value; } }
			remove { lock (this) { PropertyChangedEvent -= value; } }
        }

        private void NotifyPropertyChanged(string property)
        {
            // With no handlers attached, nothing is raised.
            if (PropertyChangedEvent != null)
                PropertyChangedEvent(this, new PropertyChangedEventArgs(property));
		}

        /// <summary>
        /// Loads m_xml, or a skeleton whose Items, Headers and Footers each hold an _Images
        /// element. It assigns the result through Document, which passes it and the owner to
        /// SftTree.SetContents and raises PropertyChanged. Malformed XML makes LoadXml throw before
        /// the control is touched.
        /// </summary>
        internal void Update()
        {
            XmlDocument doc = new XmlDocument();
            if (m_xml == "")
                doc.LoadXml("<xml><Items><_Images /></Items><Headers><_Images /></Headers><Footers><_Images /></Footers></xml>");
            else
                doc.LoadXml(m_xml);
            this.Document = doc;
        }

		/// <summary>The XML document representing the contents of the tree control.</summary>
		[Browsable(false)]
		[Description("The XML document representing the contents of the tree control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public XmlDocument Document
        {
            get
            {
                return SftTree.GetContents(OwningControl, PersistContentsEnum.Contents);
            }
            set
            {
                SftTree.SetContents(OwningControl, value, PersistContentsEnum.Contents);
                this.NotifyPropertyChanged("Document");
            }
        }
	}
}
