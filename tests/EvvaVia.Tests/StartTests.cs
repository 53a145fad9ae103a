using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvvaVia.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithItsParts()
        {
            EvvaVia main = Ui.Main;
            Ui.Do(() =>
            {
                Assert.True(main.Visible);
                Assert.Equal(2, Ui.Get<MenuStrip>(main, "mnu").Items.Count);
                // These counts follow the designer. Adding a toolbar button, column or image
                // changes them.
                Assert.Equal(9, Ui.Get<ToolStrip>(main, "tlbrMain").Items.Count);
                Assert.True(Ui.Get<TreeView>(main, "treeView1").CheckBoxes);
                Assert.Equal(6, Ui.Get<Welbelix.FastObjectListView>(main, "listView1").Columns.Count);
                Assert.Equal(2, Ui.Get<TabControl>(main, "tabControl1").TabPages.Count);
                Assert.NotNull(Ui.Get<StatusStrip>(main, "stsStatus"));
                Assert.Equal(15, Ui.Get<ImageList>(main, "imageList_Folder").Images.Count);
                Assert.Equal(8, Ui.Get<ImageList>(main, "imageList_Messages").Images.Count);
            });
        }
    }
}
