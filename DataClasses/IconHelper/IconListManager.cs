using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DataClasses.IconHelper
{
    /// <summary>
    /// One shared image list of file icons for the attachment lists, one icon per file extension:
    /// the system's icon of an existing file, else the generic attachment picture.
    /// </summary>
    public class IconListManager
    {
        public static readonly IconListManager Instance = new IconListManager();
        public static readonly ImageList InstanceList = new ImageList { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
        private readonly Dictionary<string, int> VarIndexByExt = new Dictionary<string, int>();

        /// <summary>
        /// Index in InstanceList of the icon for the file's extension, added on first use.
        /// </summary>
        public int AddFileIcon(string VarFileName)
        {
            string VarExt = (Path.GetExtension(VarFileName ?? string.Empty) ?? string.Empty).ToLowerInvariant();
            lock (VarIndexByExt)
            {
                int VarIndex;
                if (VarIndexByExt.TryGetValue(VarExt, out VarIndex))
                    return VarIndex;
                Image VarImage = null;
                try
                {
                    if (File.Exists(VarFileName))
                        VarImage = Icon.ExtractAssociatedIcon(VarFileName).ToBitmap();
                }
                catch { }
                InstanceList.Images.Add(VarImage ?? Properties.Resources.AttachedFile);
                return VarIndexByExt[VarExt] = InstanceList.Images.Count - 1;
            }
        }
    }
}
