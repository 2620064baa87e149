namespace PresentationControlPanel
{
    partial class ctrlSlideInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.chklstGroups = new System.Windows.Forms.CheckedListBox();
            this.chklstTargets = new System.Windows.Forms.CheckedListBox();
            this.chkRemoveNotes = new System.Windows.Forms.CheckBox();
            this.chkHideInExport = new System.Windows.Forms.CheckBox();
            this.chkShowInExport = new System.Windows.Forms.CheckBox();
            this.chkHideFromAll = new System.Windows.Forms.CheckBox();
            this.chkHideOnShow = new System.Windows.Forms.CheckBox();
            this.chkHideOnPrint = new System.Windows.Forms.CheckBox();
            this.imgPreview = new System.Windows.Forms.PictureBox();
            this.lblSlide = new System.Windows.Forms.Label();
            this.pnlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlContainer.Controls.Add(this.chklstGroups);
            this.pnlContainer.Controls.Add(this.chklstTargets);
            this.pnlContainer.Controls.Add(this.chkRemoveNotes);
            this.pnlContainer.Controls.Add(this.chkHideInExport);
            this.pnlContainer.Controls.Add(this.chkShowInExport);
            this.pnlContainer.Controls.Add(this.chkHideFromAll);
            this.pnlContainer.Controls.Add(this.chkHideOnShow);
            this.pnlContainer.Controls.Add(this.chkHideOnPrint);
            this.pnlContainer.Controls.Add(this.imgPreview);
            this.pnlContainer.Controls.Add(this.lblSlide);
            this.pnlContainer.Location = new System.Drawing.Point(1, 1);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(663, 89);
            this.pnlContainer.TabIndex = 0;
            this.pnlContainer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // chklstGroups
            // 
            this.chklstGroups.CheckOnClick = true;
            this.chklstGroups.FormattingEnabled = true;
            this.chklstGroups.Location = new System.Drawing.Point(530, 4);
            this.chklstGroups.Name = "chklstGroups";
            this.chklstGroups.Size = new System.Drawing.Size(127, 79);
            this.chklstGroups.TabIndex = 9;
            this.chklstGroups.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            this.chklstGroups.MouseLeave += new System.EventHandler(this.mouseLeave);
            this.chklstGroups.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // chklstTargets
            // 
            this.chklstTargets.CheckOnClick = true;
            this.chklstTargets.FormattingEnabled = true;
            this.chklstTargets.Location = new System.Drawing.Point(397, 4);
            this.chklstTargets.Name = "chklstTargets";
            this.chklstTargets.Size = new System.Drawing.Size(127, 79);
            this.chklstTargets.TabIndex = 8;
            this.chklstTargets.MouseLeave += new System.EventHandler(this.mouseLeave);
            this.chklstTargets.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // chkRemoveNotes
            // 
            this.chkRemoveNotes.AutoSize = true;
            this.chkRemoveNotes.Location = new System.Drawing.Point(359, 36);
            this.chkRemoveNotes.Name = "chkRemoveNotes";
            this.chkRemoveNotes.Size = new System.Drawing.Size(15, 14);
            this.chkRemoveNotes.TabIndex = 7;
            this.chkRemoveNotes.UseVisualStyleBackColor = true;
            this.chkRemoveNotes.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // chkHideInExport
            // 
            this.chkHideInExport.AutoSize = true;
            this.chkHideInExport.Location = new System.Drawing.Point(321, 36);
            this.chkHideInExport.Name = "chkHideInExport";
            this.chkHideInExport.Size = new System.Drawing.Size(15, 14);
            this.chkHideInExport.TabIndex = 6;
            this.chkHideInExport.UseVisualStyleBackColor = true;
            this.chkHideInExport.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // chkShowInExport
            // 
            this.chkShowInExport.AutoSize = true;
            this.chkShowInExport.Location = new System.Drawing.Point(283, 36);
            this.chkShowInExport.Name = "chkShowInExport";
            this.chkShowInExport.Size = new System.Drawing.Size(15, 14);
            this.chkShowInExport.TabIndex = 5;
            this.chkShowInExport.UseVisualStyleBackColor = true;
            this.chkShowInExport.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // chkHideFromAll
            // 
            this.chkHideFromAll.AutoSize = true;
            this.chkHideFromAll.Location = new System.Drawing.Point(245, 36);
            this.chkHideFromAll.Name = "chkHideFromAll";
            this.chkHideFromAll.Size = new System.Drawing.Size(15, 14);
            this.chkHideFromAll.TabIndex = 4;
            this.chkHideFromAll.UseVisualStyleBackColor = true;
            this.chkHideFromAll.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // chkHideOnShow
            // 
            this.chkHideOnShow.AutoSize = true;
            this.chkHideOnShow.Location = new System.Drawing.Point(207, 36);
            this.chkHideOnShow.Name = "chkHideOnShow";
            this.chkHideOnShow.Size = new System.Drawing.Size(15, 14);
            this.chkHideOnShow.TabIndex = 3;
            this.chkHideOnShow.UseVisualStyleBackColor = true;
            this.chkHideOnShow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // chkHideOnPrint
            // 
            this.chkHideOnPrint.AutoSize = true;
            this.chkHideOnPrint.Location = new System.Drawing.Point(169, 36);
            this.chkHideOnPrint.Name = "chkHideOnPrint";
            this.chkHideOnPrint.Size = new System.Drawing.Size(15, 14);
            this.chkHideOnPrint.TabIndex = 2;
            this.chkHideOnPrint.UseVisualStyleBackColor = true;
            this.chkHideOnPrint.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // imgPreview
            // 
            this.imgPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imgPreview.Location = new System.Drawing.Point(42, 4);
            this.imgPreview.Margin = new System.Windows.Forms.Padding(1);
            this.imgPreview.Name = "imgPreview";
            this.imgPreview.Size = new System.Drawing.Size(105, 79);
            this.imgPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgPreview.TabIndex = 1;
            this.imgPreview.TabStop = false;
            this.imgPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // lblSlide
            // 
            this.lblSlide.AutoSize = true;
            this.lblSlide.Location = new System.Drawing.Point(3, 37);
            this.lblSlide.Name = "lblSlide";
            this.lblSlide.Size = new System.Drawing.Size(35, 13);
            this.lblSlide.TabIndex = 0;
            this.lblSlide.Text = "label1";
            this.lblSlide.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseFocus);
            // 
            // ctrlSlideInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlContainer);
            this.Name = "ctrlSlideInfo";
            this.Size = new System.Drawing.Size(665, 91);
            this.pnlContainer.ResumeLayout(false);
            this.pnlContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgPreview)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.PictureBox imgPreview;
        private System.Windows.Forms.Label lblSlide;
        private System.Windows.Forms.CheckedListBox chklstGroups;
        private System.Windows.Forms.CheckedListBox chklstTargets;
        private System.Windows.Forms.CheckBox chkRemoveNotes;
        private System.Windows.Forms.CheckBox chkHideInExport;
        private System.Windows.Forms.CheckBox chkShowInExport;
        private System.Windows.Forms.CheckBox chkHideFromAll;
        private System.Windows.Forms.CheckBox chkHideOnShow;
        private System.Windows.Forms.CheckBox chkHideOnPrint;
    }
}
