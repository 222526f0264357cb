using System;
using System.Drawing;
using System.Windows.Forms;
using Unity.TimeboxerApp.Properties;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The image lists the views share, small (16), medium (24) and large (32), keyed by
    /// <see cref="ImageKeys"/> names and filled from the Small_ and Large_ resources; a size the
    /// resources lack is scaled from the other.
    /// </summary>
    public class ImageManager
    {
        public enum ImageKeys
        {
            Resource, Task, Requirement, OpenFolder, ClosedFolder, Timebox2d, Timebox3d,
            CompositeTimebox3d, CompositeTimeboxAlert3d,
            SetupTimebox2d, SetupTimebox3d, SetupTimeboxAlert3d,
            LiveTimebox2d, LiveTimebox3d, LiveTimeboxAlert3d,
            ClosedTimebox2d, ClosedTimebox3d, ClosedTimeboxAlert3d
        }

        private static ImageManager _instance;
        private ImageList _smallImages = NewList(16);
        private ImageList _mediumImages = NewList(24);
        private ImageList _largeImages = NewList(32);

        private ImageManager()
        {
            foreach (string key in Enum.GetNames(typeof(ImageKeys)))
            {
                Image small = (Image)Resources.ResourceManager.GetObject("Small_" + key);
                Image large = (Image)Resources.ResourceManager.GetObject("Large_" + key);
                // The small list takes the Small_ image first, and the medium and large lists take
                // the Large_ one first. The fallback is scaled to the list's size.
                _smallImages.Images.Add(key, small ?? large);
                _mediumImages.Images.Add(key, large ?? small);
                _largeImages.Images.Add(key, large ?? small);
            }
        }

        private static ImageList NewList(int size)
        {
            ImageList list = new ImageList();
            // 32-bit depth keeps the images' alpha channel.
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(size, size);
            return list;
        }

        public static ImageManager GetInstance()
        {
            // Built on first call, so every caller gets the same three lists.
            if (_instance == null)
                _instance = new ImageManager();
            return _instance;
        }

        public ImageList SmallImages { get { return _smallImages; } }
        public ImageList MediumImages { get { return _mediumImages; } }
        public ImageList LargeImages { get { return _largeImages; } }
    }
}
