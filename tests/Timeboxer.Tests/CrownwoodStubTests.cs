using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Forms;
using Xunit;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace Timeboxer.Tests
{
    public class CrownwoodStubTests
    {
        /// <summary>
        /// Shows a three-page wizard built as FormNewProjectWizard builds its own (SelectedIndex, then
        /// AddRange, a leave handler that picks the AcceptButton from NextButton.Enabled), lets
        /// <paramref name="drive"/> click its buttons and returns how the dialog ended.
        /// </summary>
        static DialogResult RunWizard(List<string> log, Action<WizardControl> drive)
        {
            using (WizardDialog wizard = new WizardDialog())
            {
                WizardControl wc = wizard.WizardControlField;
                wc.SelectedIndex = 0;
                wc.WizardPages.AddRange(new[] { new WizardPage { Title = "A" }, new WizardPage { Title = "B" }, new WizardPage { Title = "C" } });
                wc.WizardPageLeave += (wp, c) =>
                {
                    wizard.AcceptButton = c.NextButton.Enabled ? c.NextButton : c.FinishButton;
                    log.Add("leave " + wp.Title + (wizard.AcceptButton == c.FinishButton ? " accept=Finish" : " accept=Next"));
                };
                wc.FinishClick += (s, e) => log.Add("finish on " + wc.WizardPages[wc.SelectedIndex].Title);
                wizard.Shown += (s, e) =>
                {
                    drive(wc);
                    // A dialog the buttons failed to end is ended here, so the test fails instead of hanging.
                    if (wizard.DialogResult == DialogResult.None)
                        wizard.DialogResult = DialogResult.Abort;
                };
                return wizard.ShowDialog();
            }
        }

        [Fact]
        public void NextLeavesEachPageAndFinishEndsWithOkAfterFinishClick()
        {
            List<string> log = new List<string>();
            bool finishOffered = true, lastPageShown = false;
            DialogResult result = RunWizard(log, wc =>
            {
                finishOffered = wc.FinishButton.Enabled;
                wc.FinishButton.PerformClick();
                wc.NextButton.PerformClick();
                wc.NextButton.PerformClick();
                lastPageShown = wc.WizardPages[2].Visible && !wc.WizardPages[1].Visible;
                wc.FinishButton.PerformClick();
            });

            Assert.False(finishOffered);
            Assert.True(lastPageShown);
            Assert.Equal(new[] { "leave A accept=Next", "leave B accept=Finish", "finish on C" }, log);
            Assert.Equal(DialogResult.OK, result);
        }

        [Fact]
        public void BackLeavesThePageAndCancelEndsWithCancelWithoutFinishClick()
        {
            List<string> log = new List<string>();
            DialogResult result = RunWizard(log, wc =>
            {
                wc.NextButton.PerformClick();
                wc.FindForm().CancelButton.PerformClick();
            });

            Assert.Equal(new[] { "leave A accept=Next" }, log);
            Assert.Equal(DialogResult.Cancel, result);
        }

        /// <summary>A tab control that can be clicked on a tab as the mouse would.</summary>
        class ClickableTabs : TabControl
        {
            public void ClickTab(int index)
            {
                Rectangle r = TabRect(index);
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, r.X + 3, r.Y + 3, 0));
            }
        }

        /// <summary>Shows pages made as LeafTimeboxView makes them: a title and the view they hold.</summary>
        static void WithTabs(Action<ClickableTabs, TabPage[]> check)
        {
            using (Form form = new Form())
            {
                ClickableTabs tabs = new ClickableTabs { Dock = DockStyle.Fill };
                TabPage[] pages = { new TabPage("Summary", new Label()), new TabPage("Alice", new Label()), new TabPage("Bob", new Label()) };
                tabs.TabPages.AddRange(pages);
                form.Controls.Add(tabs);
                form.Show();
                check(tabs, pages);
            }
        }

        [Fact]
        public void ClickOnATabShowsItsPageUnlessThePageIsDisabled()
        {
            WithTabs((tabs, pages) =>
            {
                pages[2].Enabled = false;
                tabs.ClickTab(1);
                tabs.ClickTab(2);

                Assert.Same(pages[1], tabs.SelectedTab);
                Assert.True(pages[1].Control.Visible);
                Assert.False(pages[0].Control.Visible || pages[2].Control.Visible);
            });
        }

        [Fact]
        public void RemovingTheShownPageShowsItsNeighbourAndSelectedIndexGoesBack()
        {
            WithTabs((tabs, pages) =>
            {
                tabs.SelectedTab = pages[2];
                tabs.TabPages.Remove(pages[2]);
                Assert.Same(pages[1], tabs.SelectedTab);
                Assert.True(pages[1].Control.Visible);

                tabs.SelectedIndex = 0;
                Assert.True(pages[0].Control.Visible && !pages[1].Control.Visible);
            });
        }
    }
}
