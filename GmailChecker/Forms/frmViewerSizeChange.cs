/*
 * Dialog for choosing a new width and height for a thread viewer. The constructor loads the
 * viewer's current size into two capped spin boxes. OK stores the pair in the shared Setting, then
 * resizes and moves the viewer; Cancel just closes.
 */
namespace GmailChecker.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmViewerSizeChange : Form
    {
        private frmThreadViewer viewer;
        private Settings.Setting set;

        private Label label1;
        private Label label2;
        private NumericUpDown numWidth;
        private NumericUpDown numHeight;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// ビューアのサイズ変更フォーム
        /// </summary>
        public frmViewerSizeChange(Size windowSize, frmThreadViewer viewer, ref Settings.Setting set)
        {
            this.InitializeComponent();

            this.viewer = viewer;
            this.set = set;
            this.numWidth.Maximum = Screen.PrimaryScreen.WorkingArea.Width;
            // The height cap leaves room for the parent window: a 1040-pixel working area and a
            // 100-pixel window give a maximum of 940.
            this.numHeight.Maximum = Screen.PrimaryScreen.WorkingArea.Height - windowSize.Height;
            // Both values are clamped because a NumericUpDown throws when Value is set above
            // Maximum.
            this.numWidth.Value = Math.Min(viewer.Width, this.numWidth.Maximum);
            this.numHeight.Value = Math.Min(viewer.Height, this.numHeight.Maximum);
        }

        #region イベント
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.set.viewersize = new Size((int)this.numWidth.Value, (int)this.numHeight.Value);
            this.viewer.Size = this.set.viewersize;
            // This runs after the resize because the new position is worked out from the new size.
            this.viewer.SetWindowLocation();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.numWidth = new NumericUpDown();
            this.numHeight = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)this.numWidth).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numHeight).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(17, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "幅";
            // 
            // numWidth
            // 
            this.numWidth.Location = new Point(50, 12);
            this.numWidth.Name = "numWidth";
            this.numWidth.Size = new Size(80, 19);
            this.numWidth.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(25, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "高さ";
            // 
            // numHeight
            // 
            this.numHeight.Location = new Point(50, 39);
            this.numHeight.Name = "numHeight";
            this.numHeight.Size = new Size(80, 19);
            this.numHeight.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(12, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(93, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmViewerSizeChange
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(180, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numWidth);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numHeight);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmViewerSizeChange";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "サイズの変更";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)this.numWidth).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numHeight).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
