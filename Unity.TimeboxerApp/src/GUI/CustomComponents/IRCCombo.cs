using System;
using Unity.WidgitLibrary;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore;
using System.Collections.Generic;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    /// <summary>
    /// This class represents a combo initialised with a max IRC value for a timebox.
    /// </summary>
	public class IRCCombo : ComboBoxBase
	{
        private System.ComponentModel.IContainer components;
        private bool _listLoaded;
        private IDictionary<int, DsdmStage> _comboPositions;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Designer Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// This constructor creates the position map and fills the list, which SetSelected
        /// and GetSelected both depend on.
        /// </summary>
        public IRCCombo()
        {
            InitializeComponent();
            _comboPositions = new Dictionary<int, DsdmStage>();
            LoadComboList();
        }

		/// <summary>
        /// An alternative constructor that adds the combo to a container (for design time) and
        /// loads the mapping of the list positions to the stages.
        /// </summary>
        /// <param name="container">The container to which the combo is added.</param>
        public IRCCombo(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            InitializeComponent();
            // The map must exist before LoadComboList writes to it.
            _comboPositions = new Dictionary<int, DsdmStage>();
            LoadComboList();
        }
        /// <summary>
        /// Private method which performs the one-time load of this particular combo box list
        /// which describes the dsdm stage with &lt;none&gt; at the top.
        /// </summary>
        private void LoadComboList()
        {
            // The flag makes any later call a no-op, so items are never duplicated.
            if (!_listLoaded)
            {
                Items.Clear();
                _comboPositions[Items.Add("<none>")] = DsdmStage.NOT_DSDM;
                _comboPositions[Items.Add("Investigate")] = DsdmStage.INVESTIGATE;
                _comboPositions[Items.Add("Refine")] = DsdmStage.REFINE;
                _comboPositions[Items.Add("Consolidate")] = DsdmStage.CONSOLIDATE;
                _listLoaded = true;
            }
        }

        /// <summary>
        /// Public method which we can use to set the display state of the DSDM stage displayed on this combo.
        /// </summary>
        /// <param name="stage">Stage to be displayed.</param>
        public void SetSelected(DsdmStage stage)
        {
            // A stage with no entry leaves the selection unchanged.
            foreach (int newIndex in _comboPositions.Keys)
            {
                // .Equals (even for an deferenced dto map item) makes sure it's not the same OBJECT
                // but the same value which is the required given case.
                if (_comboPositions[newIndex].Equals(stage))
                {
                    SelectedIndex = newIndex;
                    break;
                }
            }
        }

        /// <summary>
        /// The current DSDM stage being displayed.
        /// </summary>
        /// <returns>The DSDMStage.</returns>
        public DsdmStage GetSelected()
        {
            // With nothing selected, SelectedIndex is -1, which has no entry, so the undefined
            // stage is returned.
            DsdmStage stage;
            return _comboPositions.TryGetValue(SelectedIndex, out stage) ? stage : DsdmStage.NOT_DSDM;
        }
	}
}
