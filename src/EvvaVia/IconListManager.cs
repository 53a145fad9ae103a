using System;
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

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            this.smallImageList = smallImageList;
            this.largeImageList = largeImageList;
        }

        public int AddFileIcon(string filePath)
        {
            throw new NotSupportedException("Issue B: attachment icons.");
        }
    }
}
