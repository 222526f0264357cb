/*
 * A PictureBox that holds an Alert flag and an image list loaded from the class's resources, where
 * the image at index 0 is keyed "Alert". The flag is only stored and read back here.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    public class TimeboxLogoPictureBox : PictureBox
    {
        bool _alert;
        public bool Alert { get{return _alert;} set {_alert = value;} }

        public TimeboxLogoPictureBox()
        {
            InitializeComponent();
        }

        public TimeboxLogoPictureBox(IContainer container)
        {
            // The control joins the container before InitializeComponent, so the container
            // disposes it along with its other components.
            container.Add(this);

            InitializeComponent();
        }

        #region Component Designer generated code

        private IContainer components;
        private ImageList images;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TimeboxLogoPictureBox));
            this.images = new ImageList(this.components);
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // images
            // 
            this.images.ImageStream = ((ImageListStreamer)(resources.GetObject("images.ImageStream")));
            this.images.TransparentColor = System.Drawing.Color.Transparent;
            this.images.Images.SetKeyName(0, "Alert");
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
