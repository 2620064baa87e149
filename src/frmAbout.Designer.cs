namespace PresentationControlPanel
{
    partial class frmAbout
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblLicence = new System.Windows.Forms.Label();
            this.lblLicenceKey = new System.Windows.Forms.Label();
            this.txtLicenceKey = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.cmdActivate = new System.Windows.Forms.Button();
            this.cmdDeactivate = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProduct.Location = new System.Drawing.Point(12, 9);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(196, 16);
            this.lblProduct.TabIndex = 0;
            this.lblProduct.Text = "Presentation Control Panel";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(12, 31);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(42, 13);
            this.lblVersion.TabIndex = 1;
            this.lblVersion.Text = "Version";
            // 
            // lblLicence
            // 
            this.lblLicence.AutoSize = true;
            this.lblLicence.Location = new System.Drawing.Point(12, 53);
            this.lblLicence.Name = "lblLicence";
            this.lblLicence.Size = new System.Drawing.Size(43, 13);
            this.lblLicence.TabIndex = 2;
            this.lblLicence.Text = "Licence";
            // 
            // lblLicenceKey
            // 
            this.lblLicenceKey.AutoSize = true;
            this.lblLicenceKey.Location = new System.Drawing.Point(12, 84);
            this.lblLicenceKey.Name = "lblLicenceKey";
            this.lblLicenceKey.Size = new System.Drawing.Size(67, 13);
            this.lblLicenceKey.TabIndex = 3;
            this.lblLicenceKey.Text = "Licence key:";
            // 
            // txtLicenceKey
            // 
            this.txtLicenceKey.Location = new System.Drawing.Point(90, 81);
            this.txtLicenceKey.Name = "txtLicenceKey";
            this.txtLicenceKey.Size = new System.Drawing.Size(270, 21);
            this.txtLicenceKey.TabIndex = 4;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(12, 111);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(61, 13);
            this.lblUserName.TabIndex = 5;
            this.lblUserName.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(90, 108);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(270, 21);
            this.txtUserName.TabIndex = 6;
            // 
            // cmdActivate
            // 
            this.cmdActivate.Location = new System.Drawing.Point(123, 142);
            this.cmdActivate.Name = "cmdActivate";
            this.cmdActivate.Size = new System.Drawing.Size(75, 23);
            this.cmdActivate.TabIndex = 7;
            this.cmdActivate.Text = "Activate";
            this.cmdActivate.UseVisualStyleBackColor = true;
            this.cmdActivate.Click += new System.EventHandler(this.cmdActivate_Click);
            // 
            // cmdDeactivate
            // 
            this.cmdDeactivate.Location = new System.Drawing.Point(204, 142);
            this.cmdDeactivate.Name = "cmdDeactivate";
            this.cmdDeactivate.Size = new System.Drawing.Size(75, 23);
            this.cmdDeactivate.TabIndex = 8;
            this.cmdDeactivate.Text = "Deactivate";
            this.cmdDeactivate.UseVisualStyleBackColor = true;
            this.cmdDeactivate.Click += new System.EventHandler(this.cmdDeactivate_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(285, 142);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 9;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 177);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdDeactivate);
            this.Controls.Add(this.cmdActivate);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtLicenceKey);
            this.Controls.Add(this.lblLicenceKey);
            this.Controls.Add(this.lblLicence);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProduct);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblLicence;
        private System.Windows.Forms.Label lblLicenceKey;
        private System.Windows.Forms.TextBox txtLicenceKey;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Button cmdActivate;
        private System.Windows.Forms.Button cmdDeactivate;
        private System.Windows.Forms.Button cmdOK;
    }
}
