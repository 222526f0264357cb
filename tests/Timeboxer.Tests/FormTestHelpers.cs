using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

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
    }
}
