/*
 * Provides a design-time drop-down editor for choosing one of the ImageList components sited on
 * the form that holds an AlnonixUserControl. The control is either the edited instance itself or
 * one reached through IOwningControlBase. EditValue asks GetComponents for the form's ImageLists
 * and fills a ListBox with "(none)" followed by their site names. It then shows the list through
 * the editor service, which it keeps in a field so the MouseUp handler can close the drop-down
 * when a row is clicked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Alnonix.Controls
{
  internal class ImageListEditorClass : UITypeEditor
  {
    #region Private Variables

    private IWindowsFormsEditorService edSvc = null;

    #endregion Private Variables

    #region Constructors

    #endregion Constructors

    #region Overides of the UITypeEditor Class

    /// <summary>
    /// The drop-down is offered only when a real instance is being edited; otherwise no editor
    /// button appears.
    /// </summary>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      if (context != null && context.Instance != null) {
        return UITypeEditorEditStyle.DropDown;
      }
      return UITypeEditorEditStyle.None;
    }

    public override bool IsDropDownResizable
    {
      get
      {
        return false;
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {

      if (context == null || provider == null || context.Instance == null) {
        return base.EditValue(provider, value);
      }
      AlnonixUserControl control = context.Instance as AlnonixUserControl;
      if (control == null) {
        IOwningControlBase owner = context.Instance as IOwningControlBase;
        if (owner != null) {
          control = owner.OwningControl;
        }
      }
      if (control == null) {
        return value;
      }
      // An empty name matches no site name, so when the value is null the index stays 0 and
      // "(none)" is preselected.
      string name = "";
      if (value != null) {
        Component component = (Component)value;
        if (component == null) {
          return value;
        }
        // An unsited component has no name to match against the list, so the value is returned
        // unchanged.
        if (component.Site == null) {
          return value;
        }
        name = component.Site.Name;
      }
      this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      if (this.edSvc == null) {
        return base.EditValue(provider, value);
      }

      ArrayList comps = GetComponents(control, typeof(System.Windows.Forms.ImageList));
      // The count gains one for the "(none)" row when any list exists. With 3 lists and an
      // ItemHeight of 13, the height is 4 * 13 = 52; with 8 lists it would be 117, which is capped
      // to 100.
      int count = comps.Count;
      if (count > 0) {
        count++;
      }

      ListBox lst = new ListBox();
      int index = 0;

      lst.BeginUpdate();
      lst.BorderStyle = BorderStyle.None;
      lst.Items.Clear();
      lst.Items.Add("(none)");

      foreach (Component comp in comps) {
        string str = comp.Site.Name;
        int ix = lst.Items.Add(str);
        if (name == str) {
          index = ix;
        }
      }
      lst.EndUpdate();

      int height;
      if (lst.ItemHeight > 0) {
        height = count * lst.ItemHeight;
        height = System.Math.Min(height, 100);
      } else {
        height = 100;
      }
      lst.Height = height;
      lst.SelectedIndex = index;
      lst.MouseUp += new MouseEventHandler(this.lst_MouseUp);

      lst.Invalidate();
      lst.Update();
      // This call blocks until the drop-down closes, either from lst_MouseUp or by the user
      // dismissing it.
      edSvc.DropDownControl(lst);

      // Row 0 is "(none)", so the result is null. Other rows were added in the same order as
      // comps, so subtracting 1 maps a row back to its ImageList.
      if (lst.SelectedItem != null && lst.SelectedIndex > 0) {
        System.Windows.Forms.ImageList il = (System.Windows.Forms.ImageList)comps[lst.SelectedIndex - 1];
        value = il;
      } else {
        value = null;
      }

      return value;

    }

    private void lst_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (edSvc == null) {
        return;
      }
      edSvc.CloseDropDown();
    }

    /// <summary>
    /// Walks up the Parent chain to the first Form and returns an empty list if there is none or
    /// the form has no Container. Only sited components of exactly the given type are kept, so
    /// subclasses are left out.
    /// </summary>
    private ArrayList GetComponents(AlnonixUserControl control, Type type) {
      ArrayList list = new ArrayList();
      Form form = null;
      Control cc = control;
      do {
        cc = cc.Parent;
        if (cc == null) {
          return list;
        }
        form = cc as Form;
      } while (form == null);
      IContainer container = form.Container;
      if (container == null) {
        return list;
      }
      foreach (Component comp in container.Components) {
        if (comp.GetType() == type && comp.Site != null) {
          list.Add(comp);
        }
      }
      return list;
    }

    #endregion Overrides of the UITypeEditor Class

  }
}
