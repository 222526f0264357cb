/*
 * Runs the multi-page new-project wizard and applies its result to the TimeboxerModel. The
 * constructor gets a WizardModel from a factory and hands that one instance to five of the six
 * page controls, which are then attached to the designer's wizard pages. Each time a page is left,
 * every page control is refreshed from the model's name and counts and the default button is
 * switched. On Finish the collected timeboxes, resources and tasks are created or updated, removed
 * ones are deleted, and a single full refresh is fired. The progress form is shown first and
 * closed whether the work succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Forms;
using Unity.MVC;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>
    /// Provides a form to guide user setting up a project entity
    /// </summary>
    public partial class FormNewProjectWizard : WizardDialog
    {
        /// <summary>
        /// Live application model that Finish writes into; kept separate from the wizard's own
        /// model, which only holds the choices.
        /// </summary>
        private readonly TimeboxerModel _model;
        private readonly MDIMain _mdiMain;
        /// <summary>
        /// A new progress form is created on each Finish click and is shared with ShowProgress and
        /// HideProgress, which need it to be set first.
        /// </summary>
        private FormNewProjectCreationProgress _frmProgress;

        /// <summary>
        /// Page controls created in the constructor; they become the Control of the matching
        /// designer WizardPage.
        /// </summary>
        private NewProjectWizardStartPage newProjectWizardStartPage;
        private NewProjectWizardProjectDetailPage newProjectWizardProjectDetailPage;
        private NewProjectWizardTimeboxDetailPage newProjectWizardTimeboxDetailPage;
        private NewProjectWizardResourceDetailPage newProjectWizardResourceDetailPage;
        private NewProjectWizardTaskDetailPage newProjectWizardTaskDetailPage;
        private NewProjectWizardConfirmationPage newProjectWizardConfirmationPage;


        /// <summary>
        /// Single WizardModel shared by the page controls, the WizardModel property and the Finish
        /// handler, so edits made on any page show up in the totals used at Finish.
        /// </summary>
        private WizardModel _wizardModel;

        #region Constructors

        public FormNewProjectWizard(TimeboxerModel model, MDIMain mdiMain, bool newProject)
        {
            // Factory pattern here to create the correct model depending on
            // mode of wizard usage: new project or wizard view scenarios.
            WizardModelFactory factory = new WizardModelFactory(model, newProject);
            _wizardModel = factory.CreateWizardModel();
            newProjectWizardStartPage = new NewProjectWizardStartPage(_wizardModel);
            newProjectWizardProjectDetailPage = new NewProjectWizardProjectDetailPage(_wizardModel);
            newProjectWizardTimeboxDetailPage = new NewProjectWizardTimeboxDetailPage(_wizardModel);
            newProjectWizardResourceDetailPage = new NewProjectWizardResourceDetailPage(_wizardModel);
            newProjectWizardTaskDetailPage = new NewProjectWizardTaskDetailPage(_wizardModel);
            // The confirmation page is given no model; it learns the project name and counts only
            // through the RefreshDetails calls made on page leave.
            newProjectWizardConfirmationPage = new NewProjectWizardConfirmationPage();

            // Must run before the page assignments below, because it is what creates wpStart and
            // the other WizardPage fields.
            InitializeComponent();

            // Set localized titles etc
            string objectName = _wizardModel.NewProject ? "New Project" : "Wizard View";
            WizardControlField.Title = MessageLoader.GetMsgBoxTitle(typeof(FormNewProjectWizard), objectName);

            wpStart.Control = newProjectWizardStartPage;
            wpProjectDetails.Control = newProjectWizardProjectDetailPage;
            wpTimeboxDetails.Control = newProjectWizardTimeboxDetailPage;
            wpResourceDetails.Control = newProjectWizardResourceDetailPage;
            wpTaskDetails.Control = newProjectWizardTaskDetailPage;
            wpConfirmation.Control = newProjectWizardConfirmationPage;

            // The designer added the checkbox to the wizard control itself; moving it into the
            // trailer panel makes its location relative to that panel, e.g. a 48-pixel panel puts
            // it at y = 18.
            this.WizardControlField.TrailerPanel.Controls.Add(chkDoNotShow);
            chkDoNotShow.Location = new Point(10, this.WizardControlField.TrailerPanel.Height - 30);

            _model = model;
            _mdiMain = mdiMain;
            // the style will be read for the progress dialog
            this.Style = mdiMain.DisplayState.DisplayStyle;
        }

        #endregion Constructors

        /// <summary>
        /// Gets the wizard model.
        /// </summary>
        public WizardModel WizardModel
        {
            // Returns the same instance the pages edit, not a copy.
            get { return _wizardModel; }
        }

        #region Events

        /// <summary>
        /// Applies the wizard's choices to the live model, with notifications suppressed until
        /// every create and delete has run.
        /// </summary>
        private void WizardControlField_FinishClick(object sender, EventArgs e)
        {
            _frmProgress = new FormNewProjectCreationProgress(this.Style);

            // The maximum progress value of the progress bar depends on what
            // is being created or updated (a new project will only create or
            // update elements, but a currently loaded project may delete stuff
            // also).
            int maxProgress = this.WizardModel.NumTimeboxes + this.WizardModel.NumResources + this.WizardModel.NumTasks + 1;
            // Example: a new project with 2 timeboxes, 3 resources and 4 tasks gives 2 + 3 + 4 + 1
            // = 10, the extra 1 being the rename step; in view mode the unused committed counts
            // are added.
            if (!this.WizardModel.NewProject)
            {
                maxProgress += this.WizardModel.NumUnusedCommittedResources;
                maxProgress += this.WizardModel.NumUnusedCommittedTasks;
                maxProgress += this.WizardModel.NumUnusedCommittedTimeboxes;
            }
            _frmProgress.Maximum = maxProgress;

            try
            {
                // force is to suppress MDI screen updates during the creation
                _model.SuppressNotification = true;

                // Invoke runs ShowProgress on the thread that owns this form; the progress form is
                // shown modeless so this handler keeps running.
                Invoke(new ChangeProgressFormStateHandler(this.ShowProgress));

                // Create project in memory
                if (this.WizardModel.NewProject)
                {
                    // Only new mode resets the project; in view mode the loaded project is edited
                    // in place.
                    _model.GetProjectFacade().NewProject();
                }

                // Rename
                SetProductName(this.WizardModel.ProjectName);
                // Counts the rename step covered by the +1 in the maximum.
                _frmProgress.ProgressValue++;

                IEnumerator<WizardListItem> enumer;

                // Add timeboxes
                enumer = this.WizardModel.EnumerateTimeboxes();
                while (enumer.MoveNext())
                {
                    string name = enumer.Current.EntityName;
                    _frmProgress.ProgressText = "Creating " + name;
                    // Tag holds the existing DTO when the item came from a loaded project, or null
                    // when it was added in the wizard, which makes CreateTimebox build a new one.
                    TimeboxDTO referringTimebox = (TimeboxDTO)enumer.Current.Tag;
                    CreateTimebox(name, referringTimebox);
                    _frmProgress.ProgressValue++;
                }

                // Add resources
                enumer = this.WizardModel.EnumerateResources();
                while (enumer.MoveNext())
                {
                    string name = enumer.Current.EntityName;
                    _frmProgress.ProgressText = "Creating " + name;
                    string shortName = String.Format(MessageLoader.GetControlLabel(this, "DefaultResourceShortNameMask"));
                    ResourceDTO resource = (ResourceDTO)enumer.Current.Tag;
                    CreateResource(name, shortName, resource);
                    _frmProgress.ProgressValue++;
                }

                // Add tasks
                enumer = this.WizardModel.EnumerateTasks();
                while (enumer.MoveNext())
                {
                    string name = enumer.Current.EntityName;
                    _frmProgress.ProgressText = "Creating " + name;
                    TaskDTO task = (TaskDTO)enumer.Current.Tag;
                    CreateTask(name, task);
                    _frmProgress.ProgressValue++;
                }


                // Delete the custom deleted timeboxes
                enumer = this.WizardModel.EnumerateDeletedTimeboxes();
                // Deletions run after all creates and updates and remove each entity by the Id of
                // the DTO stored in Tag.
                while (enumer.MoveNext())
                {
                    TimeboxDTO customDelTimebox = (TimeboxDTO)enumer.Current.Tag;
                    _frmProgress.ProgressText = "Deleting " + customDelTimebox.Title;
                    _model.GetTimeboxFacade().DeleteTimebox(customDelTimebox.Id);
                }

                // Delete the custom deleted tasks
                enumer = this.WizardModel.EnumerateDeletedTasks();
                while (enumer.MoveNext())
                {
                    TaskDTO customDelTask = (TaskDTO)enumer.Current.Tag;
                    _frmProgress.ProgressText = "Deleting " + customDelTask.Name;
                    _model.GetTaskFacade().DeleteTask(customDelTask.Id);
                }

                // Delete the custom deleted resources
                enumer = this.WizardModel.EnumerateDeletedResources();
                while (enumer.MoveNext())
                {
                    ResourceDTO customDelResource = (ResourceDTO)enumer.Current.Tag;
                    _frmProgress.ProgressText = "Deleting " + customDelResource.FullName;
                    _model.GetResourceFacade().DeleteResource(customDelResource.Id);
                }

                // Fire notifications
                _model.SuppressNotification = false;
                // One full refresh after re-enabling notifications lets the MDI views update once
                // rather than once per created entity.
                _mdiMain.Model.NotifyChanged(ModelChangeType.FullRefresh);
            }
            catch (Exception)
            {
                // On failure the progress form is closed and notifications are turned back on
                // before rethrowing, so the model is not left silenced; no refresh is fired on
                // this path.
                Invoke(new ChangeProgressFormStateHandler(this.HideProgress));
                _model.SuppressNotification = false;
                throw;
            }
            Invoke(new ChangeProgressFormStateHandler(this.HideProgress));
        }

        /// <summary>
        /// Runs on each page change and pushes the current totals to all pages so their labels stay
        /// in step with edits made elsewhere.
        /// </summary>
        private void WizardControlField_WizardPageLeave(Crownwood.DotNetMagic.Controls.WizardPage wp, WizardControl wc)
        {
            // First, we let the pages refresh the labels etc.
            NewProjectWizardPage wpage;
            foreach (WizardPage page in this.WizardControlField.WizardPages)
            {
                // Every page's Control is cast to NewProjectWizardPage, so all six page controls
                // must derive from it or this throws InvalidCastException.
                wpage = (NewProjectWizardPage)page.Control;
                wpage.RefreshDetails(this.WizardModel.ProjectName, this.WizardModel.NumTimeboxes,
                    this.WizardModel.NumResources, this.WizardModel.NumTasks);
            }

            // Then let's set the accept button as next and finish buttons
            // will alternate between being enabled/disabled. The nice thing
            // is, once we assign them, we don't have to keep track of who are
            // enabled or not; when we finally call wizardpage.Focus, the control
            // will take care of this.
            if (this.WizardControlField.NextButton.Enabled)
            {
                // Pressing Enter then moves to the next page while there is one, and finishes
                // otherwise.
                this.AcceptButton = this.WizardControlField.NextButton;
            }
            else
            {
                this.AcceptButton = this.WizardControlField.FinishButton;
            }
        }

        #endregion Events

        #region Private methods

        private void SetProductName(string name)
        {
            // The timebox fetched with id 0 is the one given the project name and saved back.
            TimeboxDTO product = _model.GetTimeboxFacade().GetTimebox(0);
            product.Title = name;
            _model.GetTimeboxFacade().UpdateTimebox(product);
        }

        private void CreateTimebox(string name, TimeboxDTO timebox)
        {
            if (timebox == null)
            {
                // A null DTO means the timebox was added in the wizard, so a new LEAF timebox is
                // created; both paths then set the title and save.
                timebox = _model.GetTimeboxFacade().CreateNewTimebox(TimeboxType.LEAF, 0);
            }
            timebox.Title = name;
            _model.GetTimeboxFacade().UpdateTimebox(timebox);
        }

        private void CreateResource(string longName, string shortName, ResourceDTO resource)
        {
            if (resource == null)
            {
                // A new resource is built from the long name alone; an existing one just has its
                // FullName updated and saved.
                _model.GetResourceFacade().CreateNewResource(
                    new ResourceDTO(longName));
            }
            else
            {
                resource.FullName = longName;
                _model.GetResourceFacade().UpdateResource(resource);
            }
        }

        private void CreateTask(string name, TaskDTO task)
        {
            if (task == null)
            {
                // As with timeboxes, a missing DTO causes a new TASK to be created before it is
                // renamed and saved.
                task = _model.GetTaskFacade().CreateNewTask(0,
                    0, TaskType.TASK);
            }
            task.Name = name;
            _model.GetTaskFacade().UpdateTask(task, null);
        }

        private void ShowProgress()
        {
            _frmProgress.Show();
        }

        private void HideProgress()
        {
            // Closing a modeless form disposes it, which is why Finish creates a fresh progress
            // form each time.
            _frmProgress.Close();
        }

        #endregion Private methods

        private void chkDoNotShow_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is the inverse of the checkbox: checking it stops the wizard being
            // shown, and it is saved at once rather than when the dialog closes.
            Settings.Default.ShowNewProjectWizard = !chkDoNotShow.Checked;
            Settings.Default.Save();
        }
    }
}
