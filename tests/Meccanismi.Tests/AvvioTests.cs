using System.Windows.Forms;
using elraTro;
using Xunit;

// frmMain keeps the project in static lists: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Meccanismi.Tests
{
    public class AvvioTests : Dialoghi
    {
        [Fact]
        public void Start_opens_a_new_meccanismi_project_in_the_tree()
        {
            using (var f = new frmMain(new string[0]))
            {
                // Find with true searches nested controls too; [0] throws if no control is named
                // TV1.
                var tv = (TreeView)f.Controls.Find("TV1", true)[0];
                Assert.Equal("dati progetto", tv.Nodes[0].Text);
                Assert.Equal("progetto-0", tv.Nodes[0].Tag);
                Assert.Single(frmMain.piani);
            }
        }
    }
}
