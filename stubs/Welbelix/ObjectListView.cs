// Stand-in for the ObjectListView list control (not served for net48): a ListView that lists model
// objects, shows each column's AspectName member (field or property) and the row image that the
// first column's ImageGetter gives (an image key or index). Rows are real items, not virtual ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Welbelix
{
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        public string ImageAspectName { get; set; }
        public string HeaderImageKey { get; set; }
        public string ToolTipText { get; set; }
        public bool FillsFreeSpace { get; set; }
        public int ButtonMaxWidth { get; set; }
        public int MaximumWidth { get; set; }
        public bool HeaderCheckBox { get; set; }
        public bool HeaderCheckBoxUpdatesRowCheckBoxes { get; set; }

        /// <summary>
        /// The text of the AspectName member of the row object; empty when it has no such member.
        /// </summary>
        public string GetStringValue(object rowObject)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName))
            {
                return "";
            }
            Type type = rowObject.GetType();
            // Only one public property or field of exactly this name is read. ObjectListView also
            // follows dotted aspect names such as Owner.Name through nested members.
            PropertyInfo property = type.GetProperty(AspectName);
            FieldInfo field = property == null ? type.GetField(AspectName) : null;
            object value = property != null ? property.GetValue(rowObject, null) : field?.GetValue(rowObject);
            return value == null ? "" : value.ToString();
        }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None,
            InlineMenu,
            Submenu,
            ModelDialog
        }

        private readonly List<object> objects = new List<object>();

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool CellEditUseWholeCell { get; set; }
        public bool CellEditTabChangesRows { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseExplorerTheme { get; set; }
        public bool UseFiltering { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }
        public int RowHeight { get; set; }
        public Color AlternateRowBackColor { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public Color UnfocusedSelectedBackColor { get; set; }
        public Color UnfocusedSelectedForeColor { get; set; }

        /// <summary>
        /// Kept for the designer code; the rows are always real items.
        /// </summary>
        public new bool VirtualMode { get; set; }

        public object SelectedObject
        {
            get { return SelectedIndices.Count == 0 ? null : objects[SelectedIndices[0]]; }
        }

        public void AddObject(object modelObject)
        {
            AddObjects(new[] { modelObject });
        }

        public void AddObjects(ICollection modelObjects)
        {
            foreach (object modelObject in modelObjects)
            {
                objects.Add(modelObject);
                Items.Add(MakeItem(modelObject));
            }
        }

        public void RefreshObject(object modelObject)
        {
            int index = objects.IndexOf(modelObject);
            if (index >= 0)
            {
                Items[index] = MakeItem(modelObject);
            }
        }

        public void ClearObjects()
        {
            objects.Clear();
            Items.Clear();
        }

        public int GetItemCount()
        {
            return Items.Count;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private ListViewItem MakeItem(object modelObject)
        {
            string[] texts = new string[Math.Max(Columns.Count, 1)];
            object image = null;
            for (int i = 0; i < texts.Length; i++)
            {
                OLVColumn column = i < Columns.Count ? Columns[i] as OLVColumn : null;
                texts[i] = column == null ? "" : column.GetStringValue(modelObject);
                // The row image comes from the first column that has an ImageGetter, and
                // ImageAspectName and ShowImagesOnSubItems are ignored. In ObjectListView the row
                // image is the primary column's, and other columns' images appear on their cells
                // only when ShowImagesOnSubItems is set.
                if (image == null && column != null && column.ImageGetter != null)
                {
                    image = column.ImageGetter(modelObject);
                }
            }
            ListViewItem item = new ListViewItem(texts);
            if (image is string key)
            {
                item.ImageKey = key;
            }
            else if (image is int index)
            {
                item.ImageIndex = index;
            }
            return item;
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
