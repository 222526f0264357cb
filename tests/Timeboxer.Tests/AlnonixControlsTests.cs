using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Alnonix.Controls;
using Xunit;

namespace Timeboxer.Tests
{
    public class AlnonixControlsTests
    {
        /// <summary>An AlnonixUserControl as the tree is one: it owns its child windows' mouse input.</summary>
        class OwnerControl : AlnonixUserControl, IOwnerControl
        {
            /// <summary>
            /// Backs RunMode so the test can see that evaluating the licence leaves it
            /// Undetermined.
            /// </summary>
            public ControlRunModeEnum Mode = ControlRunModeEnum.Undetermined;
            public List<string> Log = new List<string>();
            public override string License => "";
            internal override bool DemoVersion => false;
            internal override bool DemoExpired => false;
            internal override DateTime DemoDateTime => DateTime.MinValue;
            internal override ControlRunModeEnum RunMode { get => Mode; set => Mode = value; }

            void IOwnerControl.CallMouseMove(MouseEventArgs e) => Log.Add("move " + e.Location);
            void IOwnerControl.CallMouseWheel(MouseEventArgs e) => Log.Add("wheel " + e.Delta);
            void IOwnerControl.CallMouseEnter(EventArgs e) => Log.Add("enter");
            void IOwnerControl.CallMouseLeave(EventArgs e) => Log.Add("leave");
            void IOwnerControl.CallMouseHover(EventArgs e) => Log.Add("hover");
            void IOwnerControl.CallMouseDown(MouseEventArgs e) => Log.Add("down " + e.Button + " " + e.Location);
            void IOwnerControl.CallMouseUp(MouseEventArgs e) => Log.Add("up " + e.Location);
            void IOwnerControl.CallMouseClick(MouseEventArgs e) => Log.Add("click");
            void IOwnerControl.CallMouseDoubleClick(MouseEventArgs e) => Log.Add("dblclick");
            void IOwnerControl.MouseMoveTimerPop(EventArgs e) { }
            void IOwnerControl.MouseMoveHoverTimerPop(EventArgs e) { }
            void IOwnerControl.LeavingControl() { }
            public event EventHandler MouseMoveTimer, MouseMoveHoverTimer;
            /// <summary>
            /// Every Get*Ev returns null, so the owner hands no handler delegates to its children;
            /// forwarded input shows up only through the Call* methods.
            /// </summary>
            MouseEventHandler IOwnerControl.GetMouseMoveEv() => null;
            EventHandler IOwnerControl.GetMouseMoveTimerEv() => null;
            EventHandler IOwnerControl.GetMouseMoveHoverTimerEv() => null;
            MouseEventHandler IOwnerControl.GetMouseWheelEv() => null;
            EventHandler IOwnerControl.GetMouseEnterEv() => null;
            EventHandler IOwnerControl.GetMouseLeaveEv() => null;
            EventHandler IOwnerControl.GetMouseHoverEv() => null;
            MouseEventHandler IOwnerControl.GetMouseDownEv() => null;
            MouseEventHandler IOwnerControl.GetMouseUpEv() => null;
            MouseEventHandler IOwnerControl.GetMouseClickEv() => null;
            MouseEventHandler IOwnerControl.GetMouseDoubleClickEv() => null;
        }

        /// <summary>
        /// Runs the test inside the form's own message loop once it is shown, so handles exist and
        /// messages are pumped. The finally closes the form so Application.Run returns even if the
        /// test throws.
        /// </summary>
        static void ShowIn(Form form, Control c, Action test)
        {
            form.Controls.Add(c);
            // DoEvents first lets pending layout and paint messages finish before the test body
            // runs.
            form.Shown += (s, e) => { try { Application.DoEvents(); test(); } finally { form.Close(); } };
            Application.Run(form);
        }

        [Fact]
        public void LicensingLibraryAbsent_ControlIsBuiltButRefusesUseInAnApplication()
        {
            var ctrl = new OwnerControl();
            // Each ref argument starts away from its default, so the assertions prove the call
            // overwrote every one.
            string license = "x"; bool valid = true, demo = true, expired = true; DateTime date = DateTime.Now;

            // LoadLibrary of the licensing library finds nothing (the stand-in of kernel32): no exception.
            ctrl.DetermineLicensingInfo(ref license, ref valid, ref demo, ref expired, ref date);
            Assert.Equal("", license);
            Assert.False(valid || demo || expired);
            Assert.Equal(ControlRunModeEnum.Undetermined, ctrl.RunMode);
            // Running is still permitted; the refusal comes only on use.
            Assert.True(ctrl.RunTimePermitted(true));

            // Any use (mouse, keys) evaluates the licence: the message, then ControlException, each time.
            string caption = null;
            // UsePermitted shows a modal message before it throws. This timer ticks inside that
            // message's loop, records its caption and closes it, so the throw can follow.
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Text.StartsWith(ctrl.ProductName)) { caption = f.Text; f.Close(); return; }
            };
            closer.Start();
            var ex = Assert.ThrowsAny<Exception>(() => ctrl.UsePermitted(true, true));
            // Disposed before asserting, so a failure does not leave it closing other forms.
            closer.Dispose();
            Assert.Equal("ControlException", ex.GetType().Name);
            Assert.Equal("The demo version cannot be used to create distributable applications.", ex.Message);
            Assert.NotNull(caption);
            // RunMode is never settled, so the next use evaluates the licence again.
            Assert.Equal(ControlRunModeEnum.Undetermined, ctrl.RunMode);
        }

        [Fact]
        public void SubControlMouseInput_ReachesOwnerInOwnerCoordinates()
        {
            var owner = new OwnerControl { Location = new Point(10, 10), Size = new Size(200, 150) };
            var bar = new Alnonix.Controls.VScrollBar(owner) { Location = new Point(150, 20), Size = new Size(17, 100) };
            var label = new Label { Location = new Point(20, 30), Size = new Size(50, 20) };
            owner.Controls.Add(bar);
            owner.Controls.Add(label);
            ShowIn(new Form(), owner, () =>
            {
                // Offsets into owner coordinates: bar at (150,20) turns (3,4) into (153,24) and
                // (5,6) into (155,26); label at (20,30) turns (1,2) into (21,32).
                var fwd = new ISubControlImplementationClass(bar, owner);
                fwd.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 3, 4, 0));
                fwd.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, 5, 6, 0));
                fwd.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                fwd.OnMouseLeave(EventArgs.Empty);
                // The tree's own scroll bar handlers call the static helpers too: an ISubControl has
                // forwarded its input already, any other child is forwarded here.
                ISubControlImplementationClass.OnMouseWheel(bar, owner, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                ISubControlImplementationClass.OnMouseMove(label, owner, new MouseEventArgs(MouseButtons.None, 0, 1, 2, 0));
            });
            // Only one wheel entry: the static helper adds nothing for bar, an ISubControl.
            Assert.Equal(new[] { "down Left {X=153,Y=24}", "move {X=155,Y=26}", "wheel -120", "leave", "move {X=21,Y=32}" }, owner.Log);
        }

        [Fact]
        public void HoverState_TellsOutgoingThenIncomingObject()
        {
            var hover = new HoverStateClass();
            var log = new List<object>();
            HoverObject_OnStateChangeCallback cb = (o, id) => log.Add(o);
            object a = "a", b = "b", id1 = 1;

            hover.RegisterHoverObject(a, null, cb);
            // The callback gets the outgoing and then the incoming object. Registering a logs a; b
            // then logs a (out) and b (in); clearing logs b, giving a, a, b, b.
            hover.RegisterHoverObject(a, null, cb);   // no change, no call
            hover.RegisterHoverObject(b, id1, cb);
            Assert.True(hover.IsHoverObject(b, id1));
            // Object and id must both match; b was registered with id1.
            Assert.False(hover.IsHoverObject(b));
            hover.ClearHoverObject();

            Assert.Equal(new[] { a, a, b, b }, log);
            Assert.False(hover.HaveHoverObject());
        }

        [Fact]
        public void CaptureState_TellsOnlyOutgoingObject_DragNeedsMoveBeyondDragSize_CancelIsSeen()
        {
            var ctrl = new OwnerControl { Size = new Size(100, 100) };
            var log = new List<object>();
            ShowIn(new Form(), ctrl, () =>
            {
                var cap = ctrl.CaptureState;
                CaptureObject_OnStateChangeCallback cb = (o, id) => log.Add(o);
                // Registering a capture object takes mouse capture for the control.
                cap.RegisterCaptureObject(ctrl, "a", null, StrategyReasonEnum.MouseDown, MouseButtons.Left, Rectangle.Empty, new Point(100, 100),
                    null, null, null, null, null, null, cb);
                Assert.True(ctrl.Capture);
                // Replacing "a" tells "a", as outgoing, once.
                cap.RegisterCaptureObject(ctrl, "b", null, StrategyReasonEnum.MouseDown, MouseButtons.Left, Rectangle.Empty, new Point(100, 100),
                    null, null, null, null, null, null, cb);
                cap.ClearCaptureObject();   // b registered its callback too, but "b" is told only as outgoing
                Assert.False(cap.HaveCaptureObject());

                cap.RegisterCaptureObject(ctrl, "c", null, StrategyReasonEnum.MouseDown, MouseButtons.Left, Rectangle.Empty, new Point(100, 100));
                // far is exactly DragSize.Width past the down point, and the assertion below
                // counts that distance as a drag.
                Point far = new Point(100 + SystemInformation.DragSize.Width, 100);
                Assert.False(cap.IsDrag(far));           // no drag point registered
                cap.RegisterDragPoint();
                Assert.False(cap.IsDrag(new Point(100, 100)));
                Assert.True(cap.IsDrag(far));
                // Once a drag is seen, IsDrag stays true even back at the down point.
                Assert.True(cap.IsDrag(new Point(100, 100)));   // latched

                // HandleCancel must exist before CancelMode to see it.
                var c = new HandleCancel(ctrl);
                Assert.False(c.Cancelled);
                ctrl.CancelMode();
                Assert.True(c.Cancelled);
            });
            Assert.Equal(new object[] { "a", "b" }, log);
        }

        [Fact]
        public void Checksum_MasksEachCharacterAndShifts()
        {
            Assert.Equal(0L, HelperFunctions.CalcChecksum(""));
            Assert.Equal(0x4520L, HelperFunctions.CalcChecksum("AB"));
            Assert.Equal(HelperFunctions.CalcChecksum("A"), HelperFunctions.CalcChecksum("I"));   // 0x41 and 0x49 differ only in bit 3, masked off
            // Character order changes the result.
            Assert.NotEqual(HelperFunctions.CalcChecksum("AB"), HelperFunctions.CalcChecksum("BA"));
        }

        [Fact]
        public void SerializeSupport_SavesMarkedPropertiesAndLoadsThemBack()
        {
            var source = new OwnerControl();
            source.Gadgets.CheckBoxAppearance = GadgetAppearanceEnum.Plain;
            var doc = new XmlDocument();
            // SaveContents needs a document that already has a root element.
            doc.LoadXml("<xml></xml>");
            new SerializeSupport("t").SaveContents(doc, "Gadgets", typeof(GadgetsClass), source.Gadgets, true);

            var target = new OwnerControl();
            new SerializeSupport("t").LoadContents(doc, "Gadgets", typeof(GadgetsClass), target.Gadgets);
            Assert.Equal(GadgetAppearanceEnum.Plain, target.Gadgets.CheckBoxAppearance);

            // The saved Gadgets node must contain _Images; LoadContents throws without it.
            doc.DocumentElement["Gadgets"].RemoveChild(doc.DocumentElement["Gadgets"]["_Images"]);
            var ex = Assert.ThrowsAny<Exception>(() => new SerializeSupport("t").LoadContents(doc, "Gadgets", typeof(GadgetsClass), target.Gadgets));
            Assert.Equal("Invalid xml document - Images node missing.", ex.Message);
        }

        [Fact]
        public void ScrollBarOfAControl_IsShownAndPaintsUnderXvfb()
        {
            var owner = new OwnerControl { Location = new Point(0, 0), Size = new Size(200, 200) };
            var bar = new Alnonix.Controls.VScrollBar(owner) { Location = new Point(100, 10), Size = new Size(17, 150) };
            owner.Controls.Add(bar);
            var colours = new HashSet<int>();
            // A manual position keeps the bar on screen where CopyFromScreen reads it.
            ShowIn(new Form { StartPosition = FormStartPosition.Manual, Location = new Point(20, 20) }, owner, () =>
            {
                // Toggling runs the enable path both ways; the bar must end up enabled.
                bar.Enabled = false;   // goes through NativeMethods.EnableWindow (the user32 stand-in)
                bar.Enabled = true;
                owner.Refresh(); bar.Refresh(); Application.DoEvents();
                Rectangle r = bar.RectangleToScreen(bar.ClientRectangle);
                using (var bmp = new Bitmap(r.Width, r.Height))
                {
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                    // Every other row is sampled to keep the GetPixel calls down.
                    for (int y = 0; y < r.Height; y += 2)
                        for (int x = 0; x < r.Width; x++) colours.Add(bmp.GetPixel(x, y).ToArgb());
                }
            });
            Assert.True(bar.Enabled);
            Assert.True(colours.Count > 2, "the scroll bar drew its arrows and thumb");
        }
    }
}
