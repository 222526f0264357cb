namespace Alnonix.SftTreeNET.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Alnonix.SftTreeNET.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Icon ProductIcon {
            get {
                return ((global::System.Drawing.Icon)(ResourceManager.GetObject("ProductIcon")));
            }
        }
        
        internal static global::System.Drawing.Bitmap ProductBitmap {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ProductBitmap")));
            }
        }
        
        internal static global::System.Drawing.Bitmap ProductImageLarge {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ProductImageLarge")));
            }
        }
    }
}
