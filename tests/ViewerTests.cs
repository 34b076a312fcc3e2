/*
 * Drives a real frmThreadViewer and the size dialog. It checks the default size, placement at the
 * bottom right of the working area and hiding. It also checks how OK and Cancel in
 * frmViewerSizeChange affect the viewer and the shared Setting.
 */
namespace GmailChecker.Tests
{
    using System.Drawing;
    using System.Windows.Forms;
    using GmailChecker.Forms;
    using GmailChecker.Settings;
    using Xunit;

    public class ViewerTests
    {
        /// <summary>
        /// The helper shows the viewer and then sets Visible, in the same order as Program.
        /// </summary>
        private static frmThreadViewer OpenViewer(Setting set)
        {
            var viewer = new frmThreadViewer(ref set, 0);
            viewer.Show();
            viewer.Visible = true;
            return viewer;
        }

        [Fact]
        public void ViewerOpensAtTheSettingsSizeAtTheBottomRightAndHidesOnItsButton()
        {
            var set = new Setting();
            using (var viewer = OpenViewer(set))
            {
                // A new Setting has an empty size, and the viewer writes its default of 700 by 320
                // back into it.
                Assert.Equal(new Size(700, 320), set.viewersize);
                Assert.Equal(new Size(700, 320), viewer.Size);

                viewer.ParentWidowSize = new Size(200, 100);
                viewer.SetWindowLocation();
                var area = Screen.PrimaryScreen.WorkingArea;
                // For a 1920 by 1040 area this gives (1220, 620): right-aligned, and sitting above
                // the parent window's 100 pixels.
                Assert.Equal(new Point(area.Width - 700, area.Height - 100 - 320), viewer.Location);

                ((Button)viewer.Controls.Find("button1", true)[0]).PerformClick();
                // Clicking the viewer's button1 must leave it hidden.
                Assert.False(viewer.Visible);
            }

            set.viewersize = new Size(500, 250);
            using (var viewer = OpenViewer(set))
            {
                Assert.Equal(new Size(500, 250), viewer.Size);
            }
        }

        [Fact]
        public void SizeChangeOkResizesTheViewerAndKeepsTheSizeWhileCancelChangesNothing()
        {
            var set = new Setting();
            using (var viewer = OpenViewer(set))
            {
                var area = Screen.PrimaryScreen.WorkingArea;
                var cancelled = new frmViewerSizeChange(viewer.ParentWidowSize, viewer, ref set);
                cancelled.Show();
                ((NumericUpDown)cancelled.Controls.Find("numWidth", true)[0]).Value = 400;
                ((Button)cancelled.Controls.Find("btnCancel", true)[0]).PerformClick();
                // Cancel must leave both the viewer and the setting as they were, even though the
                // width was edited.
                Assert.Equal(new Size(700, 320), viewer.Size);
                Assert.Equal(new Size(700, 320), set.viewersize);

                var frm = new frmViewerSizeChange(viewer.ParentWidowSize, viewer, ref set);
                frm.Show();
                ((NumericUpDown)frm.Controls.Find("numWidth", true)[0]).Value = 500;
                ((NumericUpDown)frm.Controls.Find("numHeight", true)[0]).Value = 250;
                ((Button)frm.Controls.Find("btnOK", true)[0]).PerformClick();
                Assert.Equal(new Size(500, 250), set.viewersize);
                Assert.Equal(new Size(500, 250), viewer.Size);
                // ParentWidowSize is never set in this test, so the expected position subtracts no
                // parent height.
                Assert.Equal(new Point(area.Width - 500, area.Height - 250), viewer.Location);
                // Closing a dialog that was opened with Show disposes it.
                Assert.True(frm.IsDisposed);
            }
        }
    }
}
