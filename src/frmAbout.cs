using System;
using System.Reflection;
using System.Windows.Forms;

namespace PresentationControlPanel
{
    public partial class frmAbout : Form
    {
        public Licence.PCPLicence licence;
        public PCPRibbon ribbon;

        public frmAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The caller must set licence and ribbon before showing the form.
        /// </summary>
        private void frmAbout_Load(object sender, EventArgs e)
        {
            if (ribbon.PP2013)
                this.Icon = global::PresentationControlPanel.Properties.Resources.About2013;
            else
                this.Icon = global::PresentationControlPanel.Properties.Resources.About;
            lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            showLicence();
        }

        /// <summary>
        /// Shows the registered user, or that this is the trial, and enables activation only for
        /// the trial and deactivation only when registered.
        /// </summary>
        private void showLicence()
        {
            bool lRegistered = licence.registeredUser();

            if (lRegistered)
                lblLicence.Text = "Registered to " + licence.userName;
            else
                lblLicence.Text = "Trial version, not registered";
            txtLicenceKey.Enabled = !lRegistered;
            txtUserName.Enabled = !lRegistered;
            cmdActivate.Enabled = !lRegistered;
            cmdDeactivate.Enabled = lRegistered;
        }

        private void cmdActivate_Click(object sender, EventArgs e)
        {
            licence.activate(txtLicenceKey.Text, txtUserName.Text);
            showLicence();
        }

        private void cmdDeactivate_Click(object sender, EventArgs e)
        {
            licence.deactivate();
            showLicence();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
