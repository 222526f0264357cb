/*
 * Provides a right-click menu for adding, removing and editing the resources of one timebox. The
 * owner sets the write-only Timebox and Resource properties and calls Initialise with the main
 * window and display state. Initialise must run before the menu opens, because Menu_Opened and
 * every click handler use the main window's model. On each open, Menu_Opened enables items
 * according to which of the two values is set. It then rebuilds the Add submenu as a "<new
 * resource>" entry followed by one entry per resource not yet assigned to the timebox. Each click
 * builds its own TimeboxResourceController and passes ids, using 0 wherever no timebox or resource
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Unity.MVC;
using Unity.WidgitLibrary;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.Menu
{
    public class ResourceMenu : ContextMenuStripBase
    {
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem addResourceToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.addResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // cxmCommitments
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.addResourceToolStripMenuItem, this.removeToolStripMenuItem, this.propertiesToolStripMenuItem });
            // 
            // addResourceToolStripMenuItem
            // 
            this.addResourceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.newToolStripMenuItem });
            this.addResourceToolStripMenuItem.Name = "addResourceToolStripMenuItem";
            this.addResourceToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.addResourceToolStripMenuItem.Text = "&Add";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.newToolStripMenuItem.Text = "<new resource>";
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.removeToolStripMenuItem.Text = "&Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.propertiesToolStripMenuItem.Text = "&Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // cxmCommitments
            // 
            this.Size = new System.Drawing.Size(145, 70);
            this.Opened += new System.EventHandler(this.Menu_Opened);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Backing delegate for Rename. The parameterless constructor subscribes an empty handler
        /// to it, but the container constructor does not.
        /// </summary>
        private TimeboxerMenuEventHandler _renameMenuHandler;

        public event TimeboxerMenuEventHandler Rename
        {
            add
            {
                _renameMenuHandler += value;
            }
            remove
            {
                _renameMenuHandler -= value;
            }
        }

        /// <summary>
        /// The current timebox and resource are null when none is set, and the handlers then pass 0
        /// as the id.
        /// </summary>
        private TimeboxDTO _timebox;
        private ResourceDTO _resource;
        private MDIMain _mdiMain;
        private TimeboxerDisplayState _displayState;

        /// <summary>
        /// Assigned Timebox
        /// </summary>
        public TimeboxDTO Timebox
        {
            set
            {
                _timebox = value;
            }
        }

        public ResourceDTO Resource
        {
            set
            {
                _resource = value;
            }
        }

        /// <summary>
        /// The menu is usable only after Initialise has also been called.
        /// </summary>
        public ResourceMenu()
            : base()
        {
            InitializeComponent();

            _renameMenuHandler += new TimeboxerMenuEventHandler(ResourceMenu_Rename);

        }

        private void ResourceMenu_Rename(object sender, TimeboxerMenuEventArgs e)
        {
        }

        /// <summary>
        /// Adding the menu to the container makes the container's disposal dispose this menu as
        /// well.
        /// </summary>
        public ResourceMenu(System.ComponentModel.IContainer container)
        {
            /// <summary>
            /// Required for Windows.Forms Class Composition Designer support
            /// </summary>
            container.Add(this);

            InitializeComponent();
        }

        public void Initialise(MDIMain mdiMain, TimeboxerDisplayState displayState)
        {
            _displayState = displayState;
            _mdiMain = mdiMain;
        }

        private void mnuNewItem_Click(object sender, EventArgs e)
        {
            // Each click gets a new controller bound to the main window, so no controller state
            // carries over between clicks.
            TimeboxResourceController controller = new TimeboxResourceController(_mdiMain);
            // With no timebox, id 0 adds the resource without committing it to a timebox.
            controller.AddNewResource(_timebox == null ? 0 : _timebox.Id);
        }

        private void mnuItem_Click(object sender, EventArgs e)
        {
            // Tag holds the ResourceDTO that Menu_Opened attached to the item, so this cast works
            // only for items built there.
            ResourceDTO resource = (ResourceDTO)((ToolStripMenuItem)sender).Tag;

            TimeboxResourceController controller = new TimeboxResourceController(_mdiMain);
            // Commits the chosen resource to the current timebox. Menu_Opened only lists resources
            // not already assigned to it.
            controller.AddNewResourceCommitment(resource.Id, this._timebox.Id);
        }

        /// <summary>
        /// Allows the properties of a Resource to be edited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing when no resource is set. Menu_Opened also hides this item in that case.
            if (_resource != null)
            {
                int id = _resource.Id;

                // Prompt with dialog
                TimeboxResourceController controller = new TimeboxResourceController(_mdiMain);
                controller.UpdateResourceUsingDialog(id);
            }
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TimeboxResourceController timeboxResourceController = new TimeboxResourceController(_mdiMain);
            // Looks up the commitment that joins this timebox and resource, with 0 standing for
            // whichever is unset. A null result means there is nothing to delete, so the click has
            // no effect.
            ResourceCommitmentDTO resourceCommitment = _mdiMain.Model.GetResourceFacade().GetResourceCommitment(
                    _timebox == null ? 0 : _timebox.Id, _resource == null ? 0 : _resource.Id);
            if (resourceCommitment != null)
            {
                timeboxResourceController.DeleteResourceCommitment(resourceCommitment.Id);
            }
        }

        /// <summary>
        /// Handles the Opened event of the menu - ensures that correct state options are enabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Menu_Opened(object sender, EventArgs e)
        {
            // Ensure the correct state of the components are set
            if (_resource == null)
            {
                // With no resource there is nothing to remove or edit, so Properties is both
                // disabled and hidden.
                addResourceToolStripMenuItem.Enabled = true;
                removeToolStripMenuItem.Enabled = false;
                propertiesToolStripMenuItem.Enabled = propertiesToolStripMenuItem.Visible = false;
            }
            else
            {
                addResourceToolStripMenuItem.Enabled = true;
                removeToolStripMenuItem.Enabled = true;
                propertiesToolStripMenuItem.Enabled = propertiesToolStripMenuItem.Visible = true;
            }

            // A missing timebox or timebox id 0 also disables Remove, even when a resource is set.
            if (_timebox == null  || _timebox.Id == 0)
            {
                removeToolStripMenuItem.Enabled = false;
            }

            // Rebuilt on every open, replacing the Designer's dropdown contents, so the list
            // matches the current model and entries do not pile up across opens.
            addResourceToolStripMenuItem.DropDown.Items.Clear();

            // Add the new resource section
            ToolStripMenuItem newResource = new ToolStripMenuItem("<new resource>");
            newResource.Click += new EventHandler(mnuNewItem_Click);

            addResourceToolStripMenuItem.DropDown.Items.Add(newResource);
            addResourceToolStripMenuItem.DropDown.Items.Add(new ToolStripSeparator());



            // All resources and those allocated to the Timebox
            IList<ResourceDTO> allResources = _mdiMain.Model.GetResourceFacade().GetResources(0);
            // With no timebox both calls pass 0 and request the same list, so the filter below
            // drops every resource and only "<new resource>" remains.
            IList<ResourceDTO> assignedResources = _mdiMain.Model.GetResourceFacade().GetResources(_timebox == null ? 0 : _timebox.Id);

            // Matches by Id with a nested scan. For example, if all resources are {1,2,3} and
            // assigned is {2}, items are added for 1 and 3.
            foreach (ResourceDTO resource in allResources)
            {
                bool add = true;

                foreach (ResourceDTO assignedResource in assignedResources)
                {
                    if (assignedResource.Id == resource.Id)
                    {
                        add = false;
                        break;
                    }

                }

                if (add)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(resource.FullName);
                    item.Click += new EventHandler(mnuItem_Click);
                    // mnuItem_Click reads the resource back from Tag.
                    item.Tag = resource;

                    addResourceToolStripMenuItem.DropDown.Items.Add(item);
                }
            }
        }
    }
}
