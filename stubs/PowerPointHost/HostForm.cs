// Stand-in for PowerPoint's window: the add-in's ribbon as a strip of plain controls above the
// active deck's slides. Callbacks are called by the names the markup gives, as Office does; icons
// are not shown, so the image callbacks are not called.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace PowerPointHost
{
    public class HostForm : Form, IRibbonUI
    {
        private class RibbonControl : IRibbonControl
        {
            public XElement Markup;
            public Control Widget;
            public List<string> ItemIds = new List<string>();

            public string Id { get { return (string)Markup.Attribute("id"); } }
            /// <summary>
            /// Always null in this stub; in PowerPoint, a control's Context gives the window it was
            /// used in.
            /// </summary>
            public object Context { get { return null; } }
            public string Tag { get { return (string)Markup.Attribute("tag") ?? ""; } }
        }

        private readonly PowerPoint.Application fApplication;
        private readonly IRibbonExtensibility fRibbon;
        private readonly List<RibbonControl> fControls = new List<RibbonControl>();
        private readonly ComboBox fDecks = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 400 };
        private readonly ListView fSlides = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly Label fStatus = new Label { Dock = DockStyle.Bottom, Height = 20 };
        private bool fRefreshing;
        private PowerPoint.Presentation fShownDeck;

        public HostForm(PowerPoint.Application aApplication, IRibbonExtensibility aRibbon)
        {
            fApplication = aApplication;
            fRibbon = aRibbon;
            Text = "PowerPoint stand-in " + aApplication.Version;
            Size = new Size(1100, 700);

            fSlides.Columns.Add("Slide", 50);
            fSlides.Columns.Add("Title", 400);
            fSlides.Columns.Add("Hidden", 80);
            // A change of selection only reaches the add-in: rebuilding the list would drop the click's own selection.
            fSlides.SelectedIndexChanged += (s, e) => command(selectSlides, false);
            fDecks.SelectedIndexChanged += (s, e) => command(() => fApplication.Presentations[fDecks.SelectedIndex + 1].Windows[1].Activate());

            FlowLayoutPanel lDeckBar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            lDeckBar.Controls.Add(new Label { Text = "Deck:", AutoSize = true, Margin = new Padding(3, 8, 3, 3) });
            lDeckBar.Controls.Add(fDecks);
            lDeckBar.Controls.Add(commandButton("Save", () => fApplication.ActivePresentation?.Save()));
            lDeckBar.Controls.Add(commandButton("Close", () => fApplication.ActivePresentation?.Close()));

            XElement lCustomUI = XDocument.Parse(fRibbon.GetCustomUI("Microsoft.PowerPoint.Presentation")).Root;
            FlowLayoutPanel lStrip = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            foreach (XElement lGroup in lCustomUI.Descendants(lCustomUI.Name.Namespace + "group"))
            {
                FlowLayoutPanel lBox = new FlowLayoutPanel { AutoSize = true, MaximumSize = new Size(340, 0), BorderStyle = BorderStyle.FixedSingle };
                Label lHeading = new Label { Text = (string)lGroup.Attribute("label"), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
                lBox.Controls.Add(lHeading);
                lBox.SetFlowBreak(lHeading, true);
                foreach (XElement lMarkup in lGroup.Elements())
                    lBox.Controls.Add(ribbonControl(lMarkup));
                lStrip.Controls.Add(lBox);
            }

            Controls.Add(fSlides);
            Controls.Add(lDeckBar);
            Controls.Add(lStrip);
            Controls.Add(fStatus);

            // No get callback is asked for the first state here, so the widgets keep their
            // defaults until the add-in calls Invalidate or InvalidateControl; Office asks them
            // when the ribbon is first shown.
            call((string)lCustomUI.Attribute("onLoad"), this);
            refreshView();
        }

        private Control ribbonControl(XElement aMarkup)
        {
            RibbonControl lControl = new RibbonControl { Markup = aMarkup };
            string lLabel = (string)aMarkup.Attribute("label");

            if (aMarkup.Name.LocalName == "toggleButton")
            {
                CheckBox lToggle = new CheckBox { Text = lLabel, Appearance = Appearance.Button, AutoSize = true };
                lToggle.CheckedChanged += (s, e) => action(lControl, lToggle.Checked);
                lControl.Widget = lToggle;
            }
            else if (aMarkup.Name.LocalName == "dropDown")
            {
                ComboBox lDropDown = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
                lDropDown.SelectedIndexChanged += (s, e) => action(lControl, lControl.ItemIds[lDropDown.SelectedIndex], lDropDown.SelectedIndex);
                lControl.Widget = lDropDown;
            }
            else
            {
                Button lButton = new Button { Text = lLabel, AutoSize = true };
                lButton.Click += (s, e) => action(lControl);
                lControl.Widget = lButton;
            }
            lControl.Widget.Name = lControl.Id;
            fControls.Add(lControl);
            return lControl.Widget;
        }

        void IRibbonUI.Invalidate()
        {
            foreach (RibbonControl lControl in fControls)
                refresh(lControl);
        }

        void IRibbonUI.InvalidateControl(string ControlID)
        {
            foreach (RibbonControl lControl in fControls.Where(c => c.Id == ControlID))
                refresh(lControl);
        }

        /// <summary>Asks the add-in for a control's state, without raising its onAction.</summary>
        private void refresh(RibbonControl aControl)
        {
            bool lWasRefreshing = fRefreshing;
            fRefreshing = true;
            try
            {
                // Only getEnabled, getPressed and the dropDown item callbacks are asked; Office
                // also calls others, such as getLabel and getVisible, which this stub ignores.
                object lEnabled = callback(aControl, "getEnabled");
                if (lEnabled != null)
                    aControl.Widget.Enabled = (bool)lEnabled;

                object lPressed = callback(aControl, "getPressed");
                if (lPressed != null)
                    ((CheckBox)aControl.Widget).Checked = (bool)lPressed;

                ComboBox lDropDown = aControl.Widget as ComboBox;
                if (lDropDown != null)
                {
                    lDropDown.Items.Clear();
                    aControl.ItemIds.Clear();
                    int lCount = (int)(callback(aControl, "getItemCount") ?? 0);
                    for (int i = 0; i < lCount; i++)
                    {
                        aControl.ItemIds.Add((string)callback(aControl, "getItemID", i));
                        lDropDown.Items.Add((string)callback(aControl, "getItemLabel", i));
                    }
                    lDropDown.SelectedIndex = (int)(callback(aControl, "getSelectedItemIndex") ?? -1);
                }
            }
            finally
            {
                fRefreshing = lWasRefreshing;
            }
        }

        private void action(RibbonControl aControl, params object[] aArgs)
        {
            if (!fRefreshing)
            {
                callback(aControl, "onAction", aArgs);
                refreshView();
            }
        }

        private object callback(RibbonControl aControl, string aAttribute, params object[] aArgs)
        {
            string lName = (string)aControl.Markup.Attribute(aAttribute);
            return (lName == null) ? null : call(lName, new object[] { aControl }.Concat(aArgs).ToArray());
        }

        /// <summary>Calls a callback by name; one that throws is reported in the status line, as Office reports add-in errors.</summary>
        private object call(string aName, params object[] aArgs)
        {
            try
            {
                return fRibbon.GetType().GetMethod(aName).Invoke(fRibbon, aArgs);
            }
            catch (Exception e)
            {
                fStatus.Text = "Add-in error in " + aName + ": " + ((e is TargetInvocationException) ? e.InnerException : e).Message;
                return null;
            }
        }

        private Button commandButton(string aText, Action aCommand)
        {
            Button lButton = new Button { Text = aText, AutoSize = true };
            lButton.Click += (s, e) => command(aCommand);
            return lButton;
        }

        /// <summary>Runs a command of the host's own, reporting what throws, then shows the result unless told not to.</summary>
        private void command(Action aCommand, bool aShowResult = true)
        {
            if (fRefreshing)
                return;
            try
            {
                aCommand();
            }
            catch (Exception e)
            {
                fStatus.Text = "Error: " + e.Message;
            }
            if (aShowResult)
                refreshView();
        }

        private void selectSlides()
        {
            if (fApplication.ActivePresentation != null)
                fApplication.ActivePresentation.Slides.Range(fSlides.SelectedIndices.Cast<int>().Select(i => i + 1).ToArray()).Select();
        }

        /// <summary>Lists the open decks and the active deck's slides, keeping the slide selection while the same deck stays active.</summary>
        private void refreshView()
        {
            bool lWasRefreshing = fRefreshing;
            fRefreshing = true;
            try
            {
                List<int> lSelected = fSlides.SelectedIndices.Cast<int>().ToList();
                PowerPoint.Presentation lActive = fApplication.ActivePresentation;
                if (lActive != fShownDeck)
                    lSelected.Clear();
                fShownDeck = lActive;

                fDecks.Items.Clear();
                foreach (PowerPoint.Presentation lDeck in fApplication.Presentations)
                {
                    fDecks.Items.Add((lDeck.FullName == "") ? "(never saved)" : lDeck.FullName);
                    if (lDeck == lActive)
                        fDecks.SelectedIndex = fDecks.Items.Count - 1;
                }

                fSlides.Items.Clear();
                if (lActive != null)
                    foreach (PowerPoint.Slide lSlide in lActive.Slides)
                        fSlides.Items.Add(new ListViewItem(new[] { lSlide.SlideIndex.ToString(), lSlide.Title, (lSlide.SlideShowTransition.Hidden == MsoTriState.msoTrue) ? "Hidden" : "" }));
                foreach (int i in lSelected.Where(i => i < fSlides.Items.Count))
                    fSlides.Items[i].Selected = true;
            }
            finally
            {
                fRefreshing = lWasRefreshing;
            }
        }
    }
}
