using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alnonix.Controls;
using Alnonix.SftTreeNET;

namespace Timeboxer.Tests
{
    /// <summary>Finding and working the controls of the program's forms, as the form tests share them.</summary>
    internal static class FormTestHelpers
    {
        public static IEnumerable<Control> AllControls(Control c) =>
            c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(AllControls(child)));

        public static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

        /// <summary>
        /// Clicks the form's button for the answer: by its text first, since Mono's message boxes give
        /// their buttons other DialogResults; a form with no such button is closed.
        /// </summary>
        public static void Press(Form f, DialogResult r)
        {
            Button[] buttons = AllControls(f).OfType<Button>().ToArray();
            Button b = buttons.FirstOrDefault(c => c.Text.Replace("&", "") == r.ToString()) ?? buttons.FirstOrDefault(c => c.DialogResult == r);
            if (b != null) b.PerformClick(); else f.Close();
        }

        /// <summary>
        /// Begins a test behind the tree control's licence check, as tests begin behind the beta check:
        /// puts the trees' shared licence state to what an unexpired demo leaves once a first tree has
        /// evaluated it, and sets it back when disposed, so that the check is in force again.
        /// </summary>
        public sealed class BehindTheTreeLicenceCheck : IDisposable
        {
            private static readonly FieldInfo Demo = typeof(SftTree).GetField("m_fDemoVersion", BindingFlags.Static | BindingFlags.NonPublic);
            private static readonly FieldInfo RunMode = typeof(SftTree).GetField("m_fRunMode", BindingFlags.Static | BindingFlags.NonPublic);
            private readonly object _demo = Demo.GetValue(null), _runMode = RunMode.GetValue(null);

            public BehindTheTreeLicenceCheck()
            {
                Demo.SetValue(null, true);
                RunMode.SetValue(null, ControlRunModeEnum.AllowedAll);
            }

            public void Dispose()
            {
                Demo.SetValue(null, _demo);
                RunMode.SetValue(null, _runMode);
            }
        }
    }
}
