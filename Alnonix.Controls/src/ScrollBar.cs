/*
 * Supplies vertical and horizontal scroll bars for use inside an AlnonixUserControl. Each mouse
 * override first hands the event to an ISubControlImplementationClass built around the bar and its
 * owner, then lets the base class raise the normal event. Enabled and Visible are shadowed by
 * cached flags, so a setter does work only when the value changes and a getter returns the last
 * value set through this type. The two classes match line for line, apart from their base class
 * and constructor access.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Alnonix.Controls
{
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class VScrollBar : System.Windows.Forms.VScrollBar, ISubControl, IOwningControlBase
    {
        /// <summary>
        /// Created in the constructor and never replaced, so the mouse overrides call it without a
        /// null check.
        /// </summary>
        private ISubControlImplementationClass ISubCtrl;
        /// <summary>
        /// Starts true to match a new control's default. A change made through base.Enabled or
        /// base.Visible by other code does not reach this cache.
        /// </summary>
        private bool m_fEnabled = true;
        private bool m_fVisible = true;

        /// <summary>
        /// The argument is given only to the helper; the OwningControl property reads Parent
        /// instead.
        /// </summary>
        public VScrollBar(AlnonixUserControl OwningControl)
        {
            ISubCtrl = new ISubControlImplementationClass(this, OwningControl);
        }

        [Browsable(false)]
        public AlnonixUserControl OwningControl
        {
            // Null until the bar is added to a AlnonixUserControl.
            get { return Parent as AlnonixUserControl; }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The helper runs before base, so whatever it does happens before handlers of the
            // public MouseMove event run; the other overrides keep the same order.
            ISubCtrl.OnMouseMove(e);
            base.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ISubCtrl.OnMouseWheel(e);
            base.OnMouseWheel(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            ISubCtrl.OnMouseEnter(e);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ISubCtrl.OnMouseLeave(e);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            ISubCtrl.OnMouseHover(e);
            base.OnMouseHover(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ISubCtrl.OnMouseDown(e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ISubCtrl.OnMouseUp(e);
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            ISubCtrl.OnMouseClick(e);
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            ISubCtrl.OnMouseDoubleClick(e);
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Hidden with new, so a call through a Control or System.Windows.Forms.ScrollBar reference
        /// reaches the base property and not this cache.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return m_fEnabled;
            }
            set
            {
                if (m_fEnabled == value)
                {
                    return;
                }
                m_fEnabled = value;
                base.Enabled = value;
                // Reading Handle creates the window handle if the bar has none yet; EnableWindow
                // is sent in addition to base.Enabled.
                NativeMethods.EnableWindow(Handle, value);
            }
        }

        /// <summary>
        /// The getter returns the cached flag, which stays true while a hidden parent hides the
        /// bar, unlike base.Visible.
        /// </summary>
        public new bool Visible
        {
            get
            {
                return m_fVisible;
            }
            set
            {
                if (m_fVisible == value)
                {
                    return;
                }
                m_fVisible = value;
                base.Visible = value;
            }
        }
    }

    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class HScrollBar : System.Windows.Forms.HScrollBar, ISubControl, IOwningControlBase
    {
        /// <summary>
        /// Same role as in VScrollBar: created once in the constructor and used by every mouse
        /// override.
        /// </summary>
        private ISubControlImplementationClass ISubCtrl;
        private bool m_fEnabled = true;
        private bool m_fVisible = true;

        /// <summary>
        /// internal here, while the VScrollBar constructor is public.
        /// </summary>
        internal HScrollBar(AlnonixUserControl OwningControl)
        {
            ISubCtrl = new ISubControlImplementationClass(this, OwningControl);
        }

        /// <summary>
        /// Null until the bar is added to a AlnonixUserControl.
        /// </summary>
        public AlnonixUserControl OwningControl
        {
            get { return Parent as AlnonixUserControl; }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Helper first, then base, as in VScrollBar; all the overrides below follow this
            // order.
            ISubCtrl.OnMouseMove(e);
            base.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ISubCtrl.OnMouseWheel(e);
            base.OnMouseWheel(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            ISubCtrl.OnMouseEnter(e);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ISubCtrl.OnMouseLeave(e);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            ISubCtrl.OnMouseHover(e);
            base.OnMouseHover(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ISubCtrl.OnMouseDown(e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ISubCtrl.OnMouseUp(e);
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            ISubCtrl.OnMouseClick(e);
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            ISubCtrl.OnMouseDoubleClick(e);
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Same caching as VScrollBar.Enabled: an equal value returns before the handle is touched.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return m_fEnabled;
            }
            set
            {
                if (m_fEnabled == value)
                {
                    return;
                }
                m_fEnabled = value;
                base.Enabled = value;
                NativeMethods.EnableWindow(Handle, value);
            }
        }

        /// <summary>
        /// Returns the cached flag rather than base.Visible; an equal value is ignored.
        /// </summary>
        public new bool Visible
        {
            get
            {
                return m_fVisible;
            }
            set
            {
                if (m_fVisible == value)
                {
                    return;
                }
                m_fVisible = value;
                base.Visible = value;
            }
        }
    }
}
