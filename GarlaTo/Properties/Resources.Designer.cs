namespace GarlaTo.Properties {
    
    /// <summary>
    ///   A strongly-typed resource class for the images of Resources.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GarlaTo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap refresh {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("refresh", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap edit16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("edit16", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap delete16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete16", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folder_explore {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_explore", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folder {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap NewMail {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NewMail", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Copy24 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Copy24", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap numbering {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("numbering", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folder_out24 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_out24", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Save1 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Save1", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Red_Square_Button {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Red_Square_Button", resourceCulture))); }
        }
    }
}
