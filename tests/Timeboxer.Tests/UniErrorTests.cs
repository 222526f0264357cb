using System;
using System.IO;
using System.Windows.Forms;
using UniError;
using Xunit;

namespace Timeboxer.Tests
{
    public class UniErrorTests
    {
        /// <summary>
        /// Test data is resolved from the output directory, so files under Data must be copied
        /// there at build time.
        /// </summary>
        static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        /// <summary>Raises the exception as the UI thread would and returns what the error dialog showed.</summary>
        static string[] ShowThroughHandler(Exception ex)
        {
            // The handler is a single shared instance, so a catalogue loaded in one test stays
            // loaded for the tests after it.
            UniErrorHandler handler = UniErrorHandler.GetInstance();
            handler.DisplayErrors = true;
            IUniErrorDialog dialog = handler.ErrorDialog;
            Form form = (Form)dialog;
            string[] shown = null;
            // The dialog is reused for every error, and Shown fires only the first time.
            EventHandler onShown = (s, e) =>
            {
                // VisibleChanged also fires when the dialog hides, and that second call must not
                // overwrite what was captured.
                if (!form.Visible)
                    return;
                shown = new[] { dialog.MsgID, dialog.Cause, dialog.Tip, dialog.ResultOfError };
                // The close is posted rather than run here, so it happens after the dialog has
                // finished becoming visible.
                form.BeginInvoke((MethodInvoker)form.Close);
            };
            form.VisibleChanged += onShown;
            try
            {
                // Raising Application.ThreadException reaches the handler the same way an
                // unhandled exception on the UI thread would.
                Application.OnThreadException(ex);
            }
            finally
            {
                // Unsubscribed because the dialog instance outlives this call and is reused by the
                // next test.
                form.VisibleChanged -= onShown;
            }
            // Null if the dialog never became visible.
            return shown;
        }

        [Fact]
        public void CatalogueMessageIsFormattedWithTheExceptionsArgsAndShown()
        {
            UniErrorHandler.GetInstance().LoadMessages(DataFile("TestMessages.xml"));

            string[] shown = ShowThroughHandler(new UniException("TST-001", UniException.Action.Abort,
                UniException.Category.User, "raw text {0}", "Design", "1 May"));

            // The catalogue text for TST-001 replaces "raw text {0}", and the arguments fill every
            // placeholder in Cause, Tip and Result.
            Assert.Equal(new[] { "TST-001", "Timebox 'Design' cannot end before 1 May.",
                "Change the dates of 'Design'.", "Nothing was saved for Design." }, shown);
        }

        [Fact]
        public void UnknownIdFallsBackToTheExceptionsOwnText()
        {
            UniErrorHandler.GetInstance().LoadMessages(DataFile("TestMessages.xml"));

            string[] shown = ShowThroughHandler(new UniException("TST-999", UniException.Action.Abort,
                UniException.Category.User, "No timebox {0}", 42));

            Assert.Equal("TST-999", shown[0]);
            Assert.Equal("No timebox 42", shown[1]);
            // An ID missing from the catalogue gets a generic tip, while the cause is the
            // exception's own formatted text.
            Assert.StartsWith("Try restarting", shown[2]);
        }

        [Fact]
        public void LoadingAMissingCatalogueThrowsAndKeepsTheOldOne()
        {
            UniErrorHandler handler = UniErrorHandler.GetInstance();
            handler.LoadMessages(DataFile("TestMessages.xml"));

            Assert.Throws<FileNotFoundException>(() => handler.LoadMessages(DataFile("NoSuchFile.xml")));
            // A failed load must leave the previously loaded messages in place.
            Assert.NotNull(handler.Messages.GetMessage("TST-001"));
        }
    }
}
