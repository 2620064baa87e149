/*
 * Dialog for choosing one target, or none, and any set of groups. Before showing it, the caller
 * fills sourceTargets and sourceGroups with the choices, and selectedTargets and selectedGroups
 * with the current picks. The Shown handler builds the controls from these lists. OK overwrites
 * the two selected lists in place and clears cancelled.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace PresentationControlPanel
{
    public partial class frmTargetting : Form
    {
        public ArrayList sourceTargets;
        public ArrayList sourceGroups;
        public ArrayList selectedTargets;
        public ArrayList selectedGroups;
        public Boolean cancelled;

        public frmTargetting()
        {
            InitializeComponent();
            // Starts true so that Cancel, or closing the window any other way, reports a cancel;
            // only OK sets it false.
            cancelled = true;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            int loop;

            cancelled = false;
            selectedTargets.Clear();
            // Index 0 is the "(none)" entry added by the Shown handler and is stored as the
            // no-target value rather than its display text.
            if (cboTargets.SelectedIndex == 0)
                selectedTargets.Add(PresentationControlPanel.Constants.PCPConstants.TAGVALUE_NOTARGET);
            else
                selectedTargets.Add(cboTargets.Text);
            selectedGroups.Clear();
            for (loop=0;loop < lstGroups.Items.Count;loop++)
                if (lstGroups.GetItemChecked(loop))
                    selectedGroups.Add(lstGroups.Items[loop].ToString());
            this.Close();
        }

        private void cmdInvert_Click(object sender, EventArgs e)
        {
            int loop;

            // Each item's new state is the opposite of whether its text is among the checked
            // items.
            for (loop=0;loop < lstGroups.Items.Count;loop++)
                lstGroups.SetItemChecked(loop, !lstGroups.CheckedItems.Contains(lstGroups.Items[loop].ToString()));
        }

        private void cmdSelectAll_Click(object sender, EventArgs e)
        {
            int loop;

            for (loop=0;loop < lstGroups.Items.Count;loop++)
                lstGroups.SetItemChecked(loop, true);
        }

        private void frmTargetting_Shown(object sender, EventArgs e)
        {
            int itemIndex;
            int loop;

            cboTargets.Items.Clear();
            lstGroups.Items.Clear();
            // The "(none)" entry always sits at index 0, so real targets start at index 1.
            cboTargets.Items.Add("(none)");
            for (loop=0;loop<sourceTargets.Count;loop++)
            {
                itemIndex = cboTargets.Items.Add(sourceTargets[loop].ToString());
                if (itemIndex == 0)
                {
                    if (selectedTargets.IndexOf(PresentationControlPanel.Constants.PCPConstants.TAGVALUE_NOTARGET) >= 0)
                        cboTargets.SelectedIndex = 0;
                }
                else
                {
                    // If several selected targets match, the one latest in sourceTargets wins:
                    // selections B and A with sources A, B give items (none), A, B and end on B at
                    // index 2.
                    if (selectedTargets.IndexOf(sourceTargets[loop].ToString()) >= 0)
                        cboTargets.SelectedIndex = itemIndex;
                }
            }
            // When no target matched, including when only the no-target value was selected, the
            // combo falls back to "(none)".
            if (cboTargets.SelectedIndex < 0)
                cboTargets.SelectedIndex = 0;
            for (loop=0;loop<sourceGroups.Count;loop++)
            {
                itemIndex = lstGroups.Items.Add(sourceGroups[loop].ToString());
                if (selectedGroups.IndexOf(sourceGroups[loop].ToString()) >= 0)
                    lstGroups.SetItemChecked(itemIndex, true);
            }
            // With no groups, the list and both group buttons are disabled; the combo is enabled
            // only when at least one real target follows "(none)".
            cmdInvert.Enabled = lstGroups.Items.Count > 0;
            cmdSelectAll.Enabled = cmdInvert.Enabled;
            lstGroups.Enabled = cmdInvert.Enabled;
            cboTargets.Enabled = cboTargets.Items.Count > 1;
        }
    }
}
