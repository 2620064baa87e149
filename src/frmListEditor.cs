using System;
using System.Collections;
using System.Windows.Forms;

namespace PresentationControlPanel
{
    public partial class frmListEditor : Form
    {
        public Licence.PCPLicence licence;
        public string formCaption;
        public ArrayList aList;
        public Boolean saved;

        public frmListEditor()
        {
            InitializeComponent();
            // Starts unsaved so that closing by Cancel or by the window's close box leaves the
            // caller's list as it was. Only Save sets it.
            saved = false;
        }

        /// <summary>
        /// The caller must set formCaption and aList before showing; the list is edited in the
        /// window and only written back to aList on Save.
        /// </summary>
        private void frmListEditor_Load(object sender, EventArgs e)
        {
            int loop;

            this.Text = formCaption;
            lstItems.Items.Clear();
            for (loop=0;loop<aList.Count;loop++)
                lstItems.Items.Add(aList[loop].ToString());
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            string lItem = txtItem.Text.Trim();

            // Names are stored "|" separated in the presentation, so a name holding one is refused.
            if (lItem == "")
                MessageBox.Show("Please type the name to add!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                if (lstItems.Items.Contains(lItem))
                    MessageBox.Show("'" + lItem + "' is already in the list!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    if (lItem.IndexOf('|') >= 0)
                        MessageBox.Show("A name may not contain the '|' character!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        lstItems.Items.Add(lItem);
                        txtItem.Text = "";
                    }
            txtItem.Focus();
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            if (lstItems.SelectedIndex >= 0)
                lstItems.Items.RemoveAt(lstItems.SelectedIndex);
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            int loop;

            aList.Clear();
            for (loop=0;loop<lstItems.Items.Count;loop++)
                aList.Add(lstItems.Items[loop].ToString());
            saved = true;
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
