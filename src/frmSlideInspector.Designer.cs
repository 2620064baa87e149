namespace PresentationControlPanel
{
    partial class frmSlideInspector
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSlideInspector));
            this.imgHideFromAll = new System.Windows.Forms.PictureBox();
            this.imgHideOnPrint = new System.Windows.Forms.PictureBox();
            this.imgHideOnShow = new System.Windows.Forms.PictureBox();
            this.imgHideInExport = new System.Windows.Forms.PictureBox();
            this.imgShowInExport = new System.Windows.Forms.PictureBox();
            this.imgRemoveNotes = new System.Windows.Forms.PictureBox();
            this.imgTarget = new System.Windows.Forms.PictureBox();
            this.imgGroup = new System.Windows.Forms.PictureBox();
            this.pnlSlides = new System.Windows.Forms.Panel();
            this.pnlControlContainer = new System.Windows.Forms.Panel();
            this.barProgress = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdSave = new System.Windows.Forms.Button();
            this.tmrLoad = new System.Windows.Forms.Timer(this.components);
            this.tipMainHint = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.imgHideFromAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHideOnPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHideOnShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHideInExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgShowInExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgRemoveNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgGroup)).BeginInit();
            this.pnlControlContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgHideFromAll
            // 
            this.imgHideFromAll.Image = global::PresentationControlPanel.Properties.Resources.pngHideFromEverything;
            this.imgHideFromAll.Location = new System.Drawing.Point(254, 6);
            this.imgHideFromAll.Name = "imgHideFromAll";
            this.imgHideFromAll.Size = new System.Drawing.Size(32, 32);
            this.imgHideFromAll.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgHideFromAll.TabIndex = 0;
            this.imgHideFromAll.TabStop = false;
            this.tipMainHint.SetToolTip(this.imgHideFromAll, "Hide from all");
            // 
            // imgHideOnPrint
            // 
            this.imgHideOnPrint.Image = global::PresentationControlPanel.Properties.Resources.pngHideOnPrint;
            this.imgHideOnPrint.Location = new System.Drawing.Point(178, 6);
            this.imgHideOnPrint.Name = "imgHideOnPrint";
            this.imgHideOnPrint.Size = new System.Drawing.Size(32, 32);
            this.imgHideOnPrint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgHideOnPrint.TabIndex = 1;
            this.imgHideOnPrint.TabStop = false;
            this.tipMainHint.SetToolTip(this.imgHideOnPrint, "Hide on print");
            // 
            // imgHideOnShow
            // 
            this.imgHideOnShow.Image = global::PresentationControlPanel.Properties.Resources.pngHideOnShow;
            this.imgHideOnShow.Location = new System.Drawing.Point(216, 6);
            this.imgHideOnShow.Name = "imgHideOnShow";
            this.imgHideOnShow.Size = new System.Drawing.Size(32, 32);
            this.imgHideOnShow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgHideOnShow.TabIndex = 2;
            this.imgHideOnShow.TabStop = false;
            this.tipMainHint.SetToolTip(this.imgHideOnShow, "Hide on show");
            // 
            // imgHideInExport
            // 
            this.imgHideInExport.Image = global::PresentationControlPanel.Properties.Resources.pngHideInExport;
            this.imgHideInExport.Location = new System.Drawing.Point(330, 6);
            this.imgHideInExport.Name = "imgHideInExport";
            this.imgHideInExport.Size = new System.Drawing.Size(32, 32);
            this.imgHideInExport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgHideInExport.TabIndex = 3;
            this.imgHideInExport.TabStop = false;
            this.tipMainHint.SetToolTip(this.imgHideInExport, "Hide in export");
            // 
            // imgShowInExport
            // 
            this.imgShowInExport.Image = global::PresentationControlPanel.Properties.Resources.pngShowInExport;
            this.imgShowInExport.Location = new System.Drawing.Point(292, 6);
            this.imgShowInExport.Name = "imgShowInExport";
            this.imgShowInExport.Size = new System.Drawing.Size(32, 32);
            this.imgShowInExport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgShowInExport.TabIndex = 4;
            this.imgShowInExport.TabStop = false;
            this.tipMainHint.SetToolTip(this.imgShowInExport, "Show in export");
            // 
            // imgRemoveNotes
            // 
            this.imgRemoveNotes.Image = global::PresentationControlPanel.Properties.Resources.pngRemoveNotes;
            this.imgRemoveNotes.Location = new System.Drawing.Point(368, 6);
            this.imgRemoveNotes.Name = "imgRemoveNotes";
            this.imgRemoveNotes.Size = new System.Drawing.Size(32, 32);
            this.imgRemoveNotes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgRemoveNotes.TabIndex = 5;
            this.imgRemoveNotes.TabStop = false;
            this.tipMainHint.SetToolTip(this.imgRemoveNotes, "Remove notes on export");
            // 
            // imgTarget
            // 
            this.imgTarget.BackColor = System.Drawing.SystemColors.Control;
            this.imgTarget.Image = global::PresentationControlPanel.Properties.Resources.pngTarget;
            this.imgTarget.Location = new System.Drawing.Point(417, 6);
            this.imgTarget.Name = "imgTarget";
            this.imgTarget.Size = new System.Drawing.Size(32, 32);
            this.imgTarget.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgTarget.TabIndex = 6;
            this.imgTarget.TabStop = false;
            this.tipMainHint.SetToolTip(this.imgTarget, "Targets");
            // 
            // imgGroup
            // 
            this.imgGroup.Image = global::PresentationControlPanel.Properties.Resources.pngGroup;
            this.imgGroup.Location = new System.Drawing.Point(550, 6);
            this.imgGroup.Name = "imgGroup";
            this.imgGroup.Size = new System.Drawing.Size(32, 32);
            this.imgGroup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgGroup.TabIndex = 7;
            this.imgGroup.TabStop = false;
            this.tipMainHint.SetToolTip(this.imgGroup, "Groups");
            // 
            // pnlSlides
            // 
            this.pnlSlides.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlSlides.AutoScroll = true;
            this.pnlSlides.BackColor = System.Drawing.SystemColors.Window;
            this.pnlSlides.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSlides.Location = new System.Drawing.Point(13, 44);
            this.pnlSlides.Name = "pnlSlides";
            this.pnlSlides.Size = new System.Drawing.Size(689, 244);
            this.pnlSlides.TabIndex = 8;
            // 
            // pnlControlContainer
            // 
            this.pnlControlContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlControlContainer.Controls.Add(this.barProgress);
            this.pnlControlContainer.Controls.Add(this.lblStatus);
            this.pnlControlContainer.Controls.Add(this.cmdCancel);
            this.pnlControlContainer.Controls.Add(this.cmdSave);
            this.pnlControlContainer.Location = new System.Drawing.Point(0, 288);
            this.pnlControlContainer.Name = "pnlControlContainer";
            this.pnlControlContainer.Size = new System.Drawing.Size(718, 52);
            this.pnlControlContainer.TabIndex = 13;
            // 
            // barProgress
            // 
            this.barProgress.Location = new System.Drawing.Point(120, 15);
            this.barProgress.Name = "barProgress";
            this.barProgress.Size = new System.Drawing.Size(248, 23);
            this.barProgress.TabIndex = 16;
            this.barProgress.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(10, 20);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(104, 13);
            this.lblStatus.TabIndex = 15;
            this.lblStatus.Text = "Generating previews";
            this.lblStatus.Visible = false;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Enabled = false;
            this.cmdCancel.Location = new System.Drawing.Point(625, 15);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 14;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Enabled = false;
            this.cmdSave.Location = new System.Drawing.Point(544, 15);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 13;
            this.cmdSave.Text = "Save";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // tmrLoad
            // 
            this.tmrLoad.Tick += new System.EventHandler(this.tmrLoad_Tick);
            // 
            // frmSlideInspector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(718, 340);
            this.Controls.Add(this.pnlControlContainer);
            this.Controls.Add(this.pnlSlides);
            this.Controls.Add(this.imgGroup);
            this.Controls.Add(this.imgTarget);
            this.Controls.Add(this.imgRemoveNotes);
            this.Controls.Add(this.imgShowInExport);
            this.Controls.Add(this.imgHideInExport);
            this.Controls.Add(this.imgHideOnShow);
            this.Controls.Add(this.imgHideOnPrint);
            this.Controls.Add(this.imgHideFromAll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmSlideInspector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Slide Inspector";
            this.Activated += new System.EventHandler(this.frmSlideInspector_Activated);
            this.Load += new System.EventHandler(this.frmSlideInspector_Load);
            this.Resize += new System.EventHandler(this.frmSlideInspector_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.imgHideFromAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHideOnPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHideOnShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHideInExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgShowInExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgRemoveNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgGroup)).EndInit();
            this.pnlControlContainer.ResumeLayout(false);
            this.pnlControlContainer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox imgHideFromAll;
        private System.Windows.Forms.PictureBox imgHideOnPrint;
        private System.Windows.Forms.PictureBox imgHideOnShow;
        private System.Windows.Forms.PictureBox imgHideInExport;
        private System.Windows.Forms.PictureBox imgShowInExport;
        private System.Windows.Forms.PictureBox imgRemoveNotes;
        private System.Windows.Forms.PictureBox imgTarget;
        private System.Windows.Forms.PictureBox imgGroup;
        private System.Windows.Forms.Panel pnlSlides;
        private System.Windows.Forms.Panel pnlControlContainer;
        private System.Windows.Forms.ProgressBar barProgress;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Timer tmrLoad;
        private System.Windows.Forms.ToolTip tipMainHint;
    }
}
