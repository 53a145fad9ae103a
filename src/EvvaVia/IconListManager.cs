using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EvvaVia
{
    /// <summary>
    /// Keeps one icon per file extension in a small and a large image list.
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList smallImageList;
        private readonly ImageList largeImageList;
        private readonly Dictionary<string, int> extensionIndex = new Dictionary<string, int>();

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            this.smallImageList = smallImageList;
            this.largeImageList = largeImageList;
        }

        /// <summary>
        /// Gives the index of the icon for the file's extension, adding the file's icon to both
        /// lists the first time the extension is seen.
        /// </summary>
        public int AddFileIcon(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLowerInvariant();
            int index;
            if (!extensionIndex.TryGetValue(extension, out index))
            {
                Icon icon = Icon.ExtractAssociatedIcon(filePath);
                smallImageList.Images.Add(icon);
                largeImageList.Images.Add(icon);
                index = smallImageList.Images.Count - 1;
                extensionIndex.Add(extension, index);
            }
            return index;
        }
    }
}
