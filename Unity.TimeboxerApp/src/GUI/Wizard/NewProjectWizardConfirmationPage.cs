using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>
    /// Represents the new project confirmation page.
    /// </summary>
    public partial class NewProjectWizardConfirmationPage : NewProjectWizardPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewProjectWizardConfirmationPage"/> class.
        /// </summary>
        public NewProjectWizardConfirmationPage()
        {
            // pnlRight is not declared here, so it must come from NewProjectWizardPage.
            InitializeComponent();
            // Set after InitializeComponent so this value wins over the inherited layout.
            this.SplashImageVisible = false;        // Sets the visible state of the splash image to false.
        }
    }
}
