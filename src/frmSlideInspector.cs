/*
 * Shows every slide of a PowerPoint presentation as a vertical stack of ctrlSlideInfo controls and
 * can write their state back to the slides. The caller must set currentPresentation, targets,
 * groups, licence and ribbon before showing the form. Load picks the icon set, Activated starts
 * tmrLoad until the list has been built once, and the timer tick builds one control per slide
 * while a progress bar runs. Save calls each control's saveToSlide only for registered users, and
 * both Save and Cancel close the form.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.PowerPoint;

namespace PresentationControlPanel
{
    public partial class frmSlideInspector : Form
    {
        public Presentation currentPresentation;
        /// <summary>
        /// groups and targets are passed as they are to each slide control's initialise call.
        /// </summary>
        public ArrayList groups;
        public ArrayList targets;
        /// <summary>
        /// Set on the first timer tick even if loading then fails, so later activations never
        /// rebuild the list.
        /// </summary>
        private bool loaded;
        private List<ctrlSlideInfo> slideControls;
        public Licence.PCPLicence licence;
        public PCPRibbon ribbon;

        public frmSlideInspector()
        {
            InitializeComponent();
            currentPresentation = null;
            slideControls = new List<ctrlSlideInfo>();
        }

        private void frmSlideInspector_Activated(object sender, EventArgs e)
        {
            // Loading runs from the timer's tick after activation rather than in Load; once loaded
            // is true, reactivating the form leaves the timer off.
            tmrLoad.Enabled = !loaded;
        }

        private void frmSlideInspector_Resize(Object sender, EventArgs e)
        {
            Int32 iWidth, iHeight;
            Boolean changed;
            iWidth = this.Size.Width;
            iHeight = this.Size.Height;
            changed = false;
            // Width is pinned at 726 and height floored at 374; dragging to 800x300 resets the
            // size to 726x374. The Resize raised by that assignment finds nothing to change, so it
            // does not repeat.
            if (iWidth != 726)
            {
                iWidth = 726;
                changed = true;
            }
            if (iHeight < 374)
            {
                iHeight = 374;
                changed = true;
            }
            if (changed)
            {
                this.Size = new System.Drawing.Size(iWidth, iHeight);
            }
        }

        private void tmrLoad_Tick(object sender, EventArgs e)
        {
            Slide aSlide;
            Int32 I;
            Int32 iPos;
            ctrlSlideInfo cInfo;

            // The timer is stopped first so the list is built on one tick only.
            tmrLoad.Enabled = false;
            loaded = true;
            pnlSlides.Enabled = false;
            slideControls.Clear();
            try
            {
                lblStatus.Text = "Generating previews";
                lblStatus.Visible = true;
                // Interop slide indexes are 1-based, so Maximum is Count and Value runs from 1 to
                // Count; 10 slides give values 1 through 10.
                barProgress.Maximum = currentPresentation.Slides.Count;
                barProgress.Visible = true;
                iPos = 0;
                for (I = 1; I <= currentPresentation.Slides.Count; I++)
                {
                    barProgress.Value = I;
                    cInfo = new ctrlSlideInfo();
                    slideControls.Add(cInfo);
                    // Setting Parent places the control inside pnlSlides, which scrolls because
                    // AutoScroll is on.
                    cInfo.Parent = pnlSlides;
                    // Each control starts at the sum of the earlier heights; with 100-pixel
                    // controls the third sits at y=200.
                    cInfo.Location = new System.Drawing.Point(0, iPos);
                    iPos += cInfo.Size.Height;
                    aSlide = currentPresentation.Slides[I];
                    cInfo.aSlide = aSlide;

                    cInfo.initialise(targets, groups);
                }
                lblStatus.Visible = false;
                barProgress.Visible = false;
                cmdSave.Enabled = true;
                cmdCancel.Enabled = true;
            }
            catch (Exception x)
            {
                MessageBox.Show("An exception occurred loading the slide inspector.  The message was:- " + x.Message + ".  If this problem persists, please contact support!", "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On any error during loading, the message is shown and the form closes.
                this.Close();
            }
            pnlSlides.Enabled = true;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            Int32 I;

            if (licence.registeredUser())
            {
                pnlSlides.Enabled = false;
                lblStatus.Text = "Saving to slides";
                lblStatus.Visible = true;
                // Value here runs from 0 to Count-1 before the bar is hidden.
                barProgress.Maximum = slideControls.Count;
                barProgress.Visible = true;
                if (slideControls.Count > 0)
                {
                    for (I = 0; I < slideControls.Count; I++)
                    {
                        barProgress.Value = I;
                        slideControls[I].saveToSlide();
                    }
                }
                lblStatus.Visible = false;
                barProgress.Visible = false;
            }
            else
            {
                MessageBox.Show("The slide inspector save function is not available when PCP is running in trial mode!", "Trial Version", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Close runs on both paths, so in trial mode nothing is written to the slides.
            this.Close();
        }

        private void frmSlideInspector_Load(Object sender, EventArgs e)
        {
            // When PP2013 is set, all eight toolbar images and the form icon switch to their 2013
            // resources; otherwise the designer images stay.
            if (ribbon.PP2013)
            {
                imgHideOnPrint.Image = global::PresentationControlPanel.Properties.Resources.pngHideOnPrint2013;
                imgHideOnShow.Image = global::PresentationControlPanel.Properties.Resources.pngHideOnShow2013;
                imgHideFromAll.Image = global::PresentationControlPanel.Properties.Resources.pngHideFromEverything2013;
                imgShowInExport.Image = global::PresentationControlPanel.Properties.Resources.pngShowInExport2013;
                imgHideInExport.Image = global::PresentationControlPanel.Properties.Resources.pngHideInExport2013;
                imgRemoveNotes.Image = global::PresentationControlPanel.Properties.Resources.pngRemoveNotes2013;
                imgTarget.Image = global::PresentationControlPanel.Properties.Resources.pngTarget2013;
                imgGroup.Image = global::PresentationControlPanel.Properties.Resources.pngGroup2013;
                this.Icon = global::PresentationControlPanel.Properties.Resources.InspectSlides2013;
            }
        }
    }
}
