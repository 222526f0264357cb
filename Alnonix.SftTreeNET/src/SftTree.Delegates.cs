using System;

using System.ComponentModel;



using Alnonix.Controls;

using System.Windows.Forms;

using System.Windows.Forms.Design;

using System.Drawing.Design;


using System.Security;

using System.Security.Permissions;

using System.Globalization;

using System.Resources;
namespace Alnonix.SftTreeNET
{
    #region SftTree
    /// <summary>
    /// The SftTree class represents the SftTree/NET control, a multi-column tree control for Windows Forms.
    /// </summary>
    public partial class SftTree : AlnonixUserControl, System.ComponentModel.ISupportInitialize, IOwnerControl, IOwningControl
    {
        #region Events


        #region CheckBoxClicked
        /// <summary>
        /// Represents the method that will handle the CheckBoxClicked event.
        /// </summary>
        [Description("Represents the method that will handle the CheckBoxClicked event.")]
        public delegate void CheckBoxEventHandler(object sender, PartEventArgs e);
        #endregion


        #region ColumnReordered
        /// <summary>
        /// Represents the method that will handle the ColumnReordered event.
        /// </summary>
        [Description("Represents the method that will handle the ColumnReordered event.")]
        public delegate void ColumnReorderedEventHandler(object sender, ColumnReorderedEventArgs e);
        #endregion


        #region ColumnResized
        /// <summary>
        /// Represents the method that will handle the ColumnResized event.
        /// </summary>
        [Description("Represents the method that will handle the ColumnResized event.")]
        public delegate void ColumnResizedEventHandler(object sender, ColumnResizedEventArgs e);
        #endregion


        #region DragDetected
        /// <summary>
        /// Represents the method that will handle the DragDetected event.
        /// </summary>
        [Description("Represents the method that will handle the DragDetected event.")]
        public delegate void DragDetectedEventHandler(object sender, DragDetectedEventArgs e);
        #endregion


        #region EditAllowed
        /// <summary>
        /// Represents the method that will handle the EditAllowed event.
        /// </summary>
        [Description("Represents the method that will handle the EditAllowed event.")]
        public delegate void EditAllowedEventHandler(object sender, EditAllowedEventArgs e);
        #endregion


        #region EditClickOutside
        /// <summary>
        /// Represents the method that will handle the EditClickOutside event.
        /// </summary>
        [Description("Represents the method that will handle the EditClickOutside event.")]
        public delegate void EditClickOutsideEventHandler(object sender, EditClickOutsideEventArgs e);
        /// <summary>
        /// LinkDemand requires any code that links to this filter to hold unmanaged-code
        /// permission, because it inspects raw window messages and calls native window functions.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        internal class SftTreeMessageFilter : System.Windows.Forms.IMessageFilter
        {
            /// <summary>
            /// Runs for every message posted to this thread's queue before it is dispatched, so it
            /// returns early unless a cell edit is active. Returning true discards the message;
            /// returning false lets it reach its target window as usual.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                // With no edit control, no cell edit is in progress and there is nothing to end.
                if (m_EditControl == null)
                {
                    return false;
                }
                // The tree that owns the edit is needed both to raise EditClickOutside and to end
                // the edit; without it the click is left alone.
                if (m_EditTree == null)
                {
                    return false;
                }

                // A positive count suspends the filter, so code that opens other windows or moves
                // focus during an edit can keep the edit control alive. It is a counter rather
                // than a flag, so nested suspensions need matching decrements before the filter
                // works again.
                if (m_fDontKillEditControl > 0)
                {
                    return false;
                }
                // Only button-down and double-click messages are handled, for every mouse button,
                // in both the client and the nonclient area (title bar, borders, scroll bars).
                // Button-up, move and wheel messages never end an edit.
                switch (m.Msg)
                {
                    case 0xa1: // WM_NCLBUTTONDOWN
                    case 0xa3: // WM_NCLBUTTONDBLCLK
                    case 0xa4: // WM_NCRBUTTONDOWN
                    case 0xa6: // WM_NCRBUTTONDBLCLK
                    case 0xa7: // WM_NCMBUTTONDOWN
                    case 0xa9: // WM_NCMBUTTONDBLCLK
                    case 0xab: // WM_NCXBUTTONDOWN
                    case 0xad: // WM_NCXBUTTONDBLCLK
                    case 0x201: // WM_LBUTTONDOWN
                    case 0x203: // WM_LBUTTONDBLCLK
                    case 0x204: // WM_RBUTTONDOWN
                    case 0x206: // WM_RBUTTONDBLCLK
                    case 0x207: // WM_MBUTTONDOWN
                    case 0x209: // WM_MBUTTONDBLCLK
                    case 0x20b: // WM_XBUTTONDOWN
                    case 0x20d: // WM_XBUTTONDBLCLK
                        Console.WriteLine("SftTreeMessageFilter: " + m.Msg.ToString());
                        // A click on the edit control itself is part of editing and must pass
                        // through.
                        if (m_EditControl.Handle == m.HWnd)
                        {
                            return false;
                        }
                        // Composite editors have child windows, such as the text box inside a
                        // combo box. A click on any descendant of the edit control also counts as
                        // inside.
                        if (NativeMethods.IsChild(m_EditControl.Handle, m.HWnd))
                        {
                            return false;
                        }
                        string _cn = NativeMethods.GetClassName(m.HWnd);
                        // A combo box's drop-down list is a separate top-level window with this
                        // class name, not a child of the edit control. Without this check,
                        // choosing an item from the drop-down would end the edit before the
                        // selection is made.
                        if (_cn == "ComboLBox")
                        {
                            return false;
                        }

                        // The class name and the raw message are passed on so a handler can make
                        // its own inside/outside decision for other popup windows.
                        EditClickOutsideEventArgs e = new EditClickOutsideEventArgs(m_EditCell.OwningItem, m_EditCell, m_EditControl, _cn, m);
                        m_EditTree.CallEditClickOutside( e);
                        // A handler clears EndEditing to keep the edit open; the click then
                        // reaches its target unchanged.
                        if (!e.EndEditing)
                        {
                            return false;
                        }
                        Console.WriteLine("SftTreeMessageFilter: found outside click");
                        // Ending the edit may raise validation and EditEnded, and may clear the
                        // edit control, so the field is checked again below.
                        m_EditTree.EndEdit(true, false);
                        // If an edit control is still set after EndEdit, the click is swallowed,
                        // so the clicked window does not act on it. If it was cleared, the switch
                        // exits and the click is delivered normally.
                        if (m_EditControl != null)
                        {
                            return true;
                        }
                        break;
                    default:
                        break;
                }
                return false;
            }

        }

        #endregion

        #region EditEnded
        /// <summary>
        /// Represents the method that will handle the EditEnded event.
        /// </summary>
        [Description("Represents the method that will handle the EditEnded event.")]
        public delegate void EditEndedEventHandler(object sender, EditEndedEventArgs e);
        /// <summary>
        /// Occurs when cell editing is about to end and the control used for cell editing can be destroyed.
        /// </summary>
        [Category("Cell Editing")]
        [Description("Occurs when cell editing is about to end and the control used for cell editing can be destroyed.")]
        public event EditEndedEventHandler EditEnded;
        /// <summary>
        /// Raises the EditEnded event.
        /// </summary>
        [Description("Raises the EditEnded event.")]
        protected virtual void OnEditEnded(EditEndedEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            EditEndedEventHandler handler = this.EditEnded;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// Internal entry point so the edit machinery can raise the event without access to the
        /// protected virtual method; overrides of OnEditEnded still run.
        /// </summary>
        internal void CallEditEnded(EditEndedEventArgs e)
        {
            this.OnEditEnded(e);
        }
        #endregion


        #region EditSetup
        /// <summary>
        /// Represents the method that will handle the EditSetup event.
        /// </summary>
        [Description("Represents the method that will handle the EditSetup event.")]
        public delegate void EditSetupEventHandler(object sender, EditSetupEventArgs e);
        #endregion


        #region EditValidate
        /// <summary>
        /// Represents the method that will handle the EditValidate event.
        /// </summary>
        [Description("Represents the method that will handle the EditValidate event.")]
        public delegate void EditValidateEventHandler(object sender, EditValidateEventArgs e);
        /// <summary>
        /// Occurs when cell editing is active and new contents need to be validated.
        /// </summary>
        [Category("Cell Editing")]
        [Description("Occurs when cell editing is active and new contents need to be validated.")]
        public event EditValidateEventHandler EditValidate;
        /// <summary>
        /// Raises the EditValidate event.
        /// </summary>
        [Description("Raises the EditValidate event.")]
        protected virtual void OnEditValidate(EditValidateEventArgs e)
        {
            // Same local copy as in OnEditEnded, so the null check and the call see the same
            // delegate.
            EditValidateEventHandler handler = this.EditValidate;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// Lets the editing code raise EditValidate while leaving OnEditValidate overridable by
        /// derived controls.
        /// </summary>
        internal void CallEditValidate(EditValidateEventArgs e)
        {
            this.OnEditValidate(e);
        }
        #endregion

        #region EditClickOutside
        /// <summary>
        /// Occurs during cell editing when the user clicks a mouse button outside of the control used for cell editing.
        /// </summary>
        [Category("Cell Editing")]
        [Description("Occurs during cell editing when the user clicks a mouse button outside of the control used for cell editing.")]
        public event EditClickOutsideEventHandler EditClickOutside;
        /// <summary>
        /// Raises the EditClickOutside event.
        /// </summary>
        [Description("Raises the EditClickOutside event.")]
        protected virtual void OnEditClickOutside(EditClickOutsideEventArgs e)
        {
            // Same local copy; the message filter calls this synchronously, so handlers run before
            // the filter reads EndEditing.
            EditClickOutsideEventHandler handler = this.EditClickOutside;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// Called from the message filter, which has no access to the protected method.
        /// </summary>
        internal void CallEditClickOutside(EditClickOutsideEventArgs e)
        {
            this.OnEditClickOutside(e);
        }
        #endregion


        #region FocusObjectChanged
        /// <summary>
        /// Represents the method that will handle the FocusObjectChanged event.
        /// </summary>
        [Description("Represents the method that will handle the FocusObjectChanged event.")]
        public delegate void FocusObjectChangedEventHandler(object sender, System.EventArgs e);
        #endregion


        #region FooterClicked
        /// <summary>
        /// Represents the method that will handle the FooterClicked event.
        /// </summary>
        [Description("Represents the method that will handle the FooterClicked event.")]
        public delegate void FooterClickedEventHandler(object sender, FooterClickedEventArgs e);
        #endregion


        #region FooterDoubleClicked
        /// <summary>
        /// Represents the method that will handle the FooterDoubleClicked event.
        /// </summary>
        [Description("Represents the method that will handle the FooterDoubleClicked event.")]
        public delegate void FooterDoubleClickedEventHandler(object sender, FooterClickedEventArgs e);
        #endregion


        #region FooterHeightChanged
        /// <summary>
        /// Represents the method that will handle the FooterHeightChanged event.
        /// </summary>
        [Description("Represents the method that will handle the FooterHeightChanged event.")]
        public delegate void FooterHeightChangedEventHandler(object sender, System.EventArgs e);
        #endregion


        #region HeaderClicked
        /// <summary>
        /// Represents the method that will handle the HeaderClicked event.
        /// </summary>
        [Description("Represents the method that will handle the HeaderClicked event.")]
        public delegate void HeaderClickedEventHandler(object sender, HeaderClickedEventArgs e);
        #endregion


        #region HeaderDoubleClicked
        /// <summary>
        /// Represents the method that will handle the HeaderDoubleClicked event.
        /// </summary>
        [Description("Represents the method that will handle the HeaderDoubleClicked event.")]
        public delegate void HeaderDoubleClickedEventHandler(object sender, HeaderClickedEventArgs e);
        #endregion


        #region HeaderHeightChanged
        /// <summary>
        /// Represents the method that will handle the HeaderHeightChanged event.
        /// </summary>
        [Description("Represents the method that will handle the HeaderHeightChanged event.")]
        public delegate void HeaderHeightChangedEventHandler(object sender, System.EventArgs e);
        #endregion


        #region HorizontalOffsetChanged
        /// <summary>
        /// Represents the method that will handle the HorizontalOffsetChanged event.
        /// </summary>
        [Description("Represents the method that will handle the HorizontalOffsetChanged event.")]
        public delegate void HorizontalOffsetChangedEventHandler(object sender, HorizontalOffsetChangedEventArgs e);
        #endregion


        #region ItemClick
        /// <summary>
        /// Represents the method that will handle the ItemClick event.
        /// </summary>
        [Description("Represents the method that will handle the ItemClick event.")]
        public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
        #endregion


        #region ItemCollapsed
        /// <summary>
        /// Represents the method that will handle the ItemCollapsed event.
        /// </summary>
        [Description("Represents the method that will handle the ItemCollapsed event.")]
        public delegate void ItemCollapsedEventHandler(object sender, ItemCollapsedEventArgs e);
        #endregion


        #region ItemDoubleClick
        /// <summary>
        /// Represents the method that will handle the ItemDoubleClick event.
        /// </summary>
        [Description("Represents the method that will handle the ItemDoubleClick event.")]
        public delegate void ItemDoubleClickEventHandler(object sender, ItemClickEventArgs e);
        #endregion


        #region ItemExpanded
        /// <summary>
        /// Represents the method that will handle the ItemExpanded event.
        /// </summary>
        [Description("Represents the method that will handle the ItemExpanded event.")]
        public delegate void ItemExpandedEventHandler(object sender, ItemExpandedEventArgs e);
        #endregion


        #region ItemRemoved
        /// <summary>
        /// Represents the method that will handle the ItemRemoved event.
        /// </summary>
        [Description("Represents the method that will handle the ItemRemoved event.")]
        public delegate void ItemRemovedEventHandler(object sender, ItemRemovedEventArgs e);
        #endregion


        #region RadioButtonClicked
        /// <summary>
        /// Represents the method that will handle the RadioButtonClicked event.
        /// </summary>
        [Description("Represents the method that will handle the RadioButtonClicked event.")]
        public delegate void RadioButtonEventHandler(object sender, PartEventArgs e);
        #endregion

        #region SelectionChanged
        /// <summary>
        /// Represents the method that will handle the SelectionChanged event.
        /// </summary>
        [Description("Represents the method that will handle the SelectionChanged event.")]
        public delegate void SelectionChangedEventHandler(object sender, System.EventArgs e);
        #endregion


        #region ShowScrollTip
        /// <summary>
        /// Represents the method that will handle the ShowScrollTip event.
        /// </summary>
        [Description("Represents the method that will handle the ShowScrollTip event.")]
        public delegate void ShowScrollTipEventHandler(object sender, ToolTipEventArgs e);
        #endregion


        #region ShowToolTip
        /// <summary>
        /// Represents the method that will handle the ShowToolTip event.
        /// </summary>
        [Description("Represents the method that will handle the ShowToolTip event.")]
        public delegate void ShowToolTipEventHandler(object sender, ToolTipEventArgs e);
        #endregion


        #region SplitterOffsetChanged
        /// <summary>
        /// Represents the method that will handle the SplitterOffsetChanged event.
        /// </summary>
        [Description("Represents the method that will handle the SplitterOffsetChanged event.")]
        public delegate void SplitterOffsetChangedEventHandler(object sender, System.EventArgs e);
        #endregion


        #region TopItemChanged
        /// <summary>
        /// Represents the method that will handle the TopItemChanged event.
        /// </summary>
        [Description("Represents the method that will handle the TopItemChanged event.")]
        public delegate void TopItemChangedEventHandler(object sender, System.EventArgs e);
        #endregion

        #endregion

    }

    #endregion

    #region RowHeadersClassConverter
    /// <summary>
    /// Custom converter.
    /// </summary>
    /// <remarks>
    /// <para>This converter class represents how information of the RowHeadersClass class should be converted from one type to another.</para>
    /// </remarks>
    internal class RowHeadersClassConverter : ExpandableObjectConverter
    {
        #region Public Instance Methods

        /// <summary>
        /// Called to determine if the <see cref="RowHeadersClassConverter"/> can convert an object to a give type.
        /// </summary>
        /// <param name="context">
        /// Provides an <see cref="ITypeDescriptorContext"/> that presents information about the owning container.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="Type"/> that represents the type you want to convert to.
        /// </param>
        /// <returns>
        /// True if converted, else false.
        /// </returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Always return true for string type
            if (destinationType == typeof(string))
            {
                // Declaring string support is what makes the property grid show a label in the
                // collapsed row; the expandable sub-properties still come from
                // ExpandableObjectConverter.
                return true;
            }

            // Return base calss result
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Called to convert an object to a given type.
        /// </summary>
        /// <param name="context">
        /// Provides an <see cref="ITypeDescriptorContext"/> that presents information about the owning container.
        /// </param>
        /// <param name="culture">
        /// A <see cref="CultureInfo"/> that represents the current culture.
        /// </param>
        /// <param name="value">The object to be represented.</param>
        /// <param name="destinationType">
        /// A <see cref="Type"/> that represents the type you want to convert to.
        /// </param>
        /// <returns>
        /// Representation of the converted type.
        /// </returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Handle string type
            if (destinationType == typeof(string))
            {
                // Return us
                return "(RowHeadersClass)";
            }
            // Return base class
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
    #endregion
}
