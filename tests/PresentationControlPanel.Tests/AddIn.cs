using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using PresentationControlPanel;
using PresentationControlPanel.Constants;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PresentationControlPanel.Tests
{
    /// <summary>
    /// The add-in, started once per process as the host starts it, on one thread that runs a
    /// WinForms message loop; each test runs its steps there and closes the decks it opened.
    /// </summary>
    internal static class AddIn
    {
        public static PowerPoint.Application Application;
        public static PCPRibbon Ribbon;
        /// <summary>The deck that was active when the add-in started, as the host starts it.</summary>
        public static PowerPoint.Presentation StartDeck;
        /// <summary>The host's window, not shown: it calls the ribbon's callbacks as Office does.</summary>
        public static PowerPointHost.HostForm Host;
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "pcp-tests-" + Guid.NewGuid().ToString("N"));
        private static Control fThread;

        /// <summary>
        /// Starts the add-in once, as the host does; not in a static constructor, since the thread
        /// it starts sets this class's fields.
        /// </summary>
        private static void start()
        {
            Directory.CreateDirectory(Folder);
            ManualResetEvent lStarted = new ManualResetEvent(false);
            Thread lThread = new Thread(() =>
            {
                fThread = new Control();
                fThread.CreateControl();
                Application = new PowerPoint.Application();
                StartDeck = open(3);
                Ribbon = (PCPRibbon)PowerPointHost.Program.loadAddIn(Application);
                Host = new PowerPointHost.HostForm(Application, Ribbon);
                Dialogs.start();
                waitFor(() => StartDeck.Tags[PCPConstants.PRESENTATION_TAG_PCPDATAVERSION] != "");
                lStarted.Set();
                System.Windows.Forms.Application.Run();
            });
            lThread.SetApartmentState(ApartmentState.STA);
            lThread.IsBackground = true;
            lThread.Start();
            lStarted.WaitOne();
        }

        public static void run(Action aSteps)
        {
            lock (Folder)
                if (fThread == null)
                    start();
            Exception lError = null;
            fThread.Invoke((MethodInvoker)(() =>
            {
                try
                {
                    aSteps();
                    Dialogs.finish();
                }
                catch (Exception e)
                {
                    lError = e;
                }
                finally
                {
                    Dialogs.reset();
                    while (Application.Presentations.Count > 0)
                        Application.Presentations[1].Close();
                }
            }));
            if (lError != null)
                ExceptionDispatchInfo.Capture(lError).Throw();
        }

        /// <summary>
        /// Writes a deck of numbered slides ("Slide n", notes "Notes n") with the given
        /// presentation tags, and opens it in PowerPoint, which makes it the active one.
        /// </summary>
        public static PowerPoint.Presentation open(int aSlides, params string[] aTags)
        {
            string lFile = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".xml");
            new XElement("presentation",
                aTags.Select(t => new XElement("tag", new XAttribute("name", t.Split('=')[0]), new XAttribute("value", t.Substring(t.IndexOf('=') + 1)))),
                Enumerable.Range(1, aSlides).Select(i => new XElement("slide", new XAttribute("title", "Slide " + i), new XElement("notes", "Notes " + i)))).Save(lFile);
            return Application.Presentations.Open(lFile);
        }

        /// <summary>Selects slides of the active deck, as a person does in its window.</summary>
        public static void select(params int[] aSlides)
        {
            Application.ActivePresentation.Slides.Range(aSlides).Select();
        }

        /// <summary>The host's control for a ribbon control, as the add-in last set it.</summary>
        public static Control control(string aId)
        {
            return Host.Controls.Find(aId, true).Single();
        }

        public static string[] targetLabels()
        {
            return Enumerable.Range(0, Ribbon.getItemCountTarget(null)).Select(i => Ribbon.getItemLabelTarget(null, i)).ToArray();
        }

        public static string[] groupLabels()
        {
            return Enumerable.Range(0, Ribbon.getItemCountGroup(null)).Select(i => Ribbon.getItemLabelGroup(null, i)).ToArray();
        }

        public static PowerPoint.Slide slide(int aIndex)
        {
            return Application.ActivePresentation.Slides[aIndex];
        }

        public static string tag(int aSlide, string aTag)
        {
            return slide(aSlide).Tags[aTag];
        }

        /// <summary>Lets the message loop run, so that the add-in's timer ticks, until aDone or 5 seconds.</summary>
        public static void waitFor(Func<bool> aDone)
        {
            DateTime lUntil = DateTime.Now.AddSeconds(5);
            while (!aDone() && DateTime.Now < lUntil)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
