// Stand-in for PowerPoint itself, which cannot run here: it opens the decks named on its command
// line in the PowerPoint stand-in, loads the add-in as Office and the VSTO runtime do, and shows
// its ribbon in a plain window. Usage: PowerPointHost.exe [--version 14.0] deck.xml ...
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using PresentationControlPanel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace PowerPointHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string lVersion = "15.0";
            List<string> lFiles = new List<string>();

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--version" && i + 1 < args.Length)
                    lVersion = args[++i];
                else
                    lFiles.Add(args[i]);
            }

            PowerPoint.Application lApplication = new PowerPoint.Application { Version = lVersion };
            foreach (string lFile in lFiles)
                lApplication.Presentations.Open(lFile);
            if (lApplication.Presentations.Count > 0)
                lApplication.Presentations[1].Windows[1].Activate();

            System.Windows.Forms.Application.Run(new HostForm(lApplication, loadAddIn(lApplication)));
        }

        /// <summary>
        /// Creates and starts PCP as the VSTO runtime does, handing it the Application, and asks it
        /// for its ribbon.
        /// </summary>
        public static IRibbonExtensibility loadAddIn(PowerPoint.Application aApplication)
        {
            PCP lAddIn = new PCP(new Factory(), new HostServices(aApplication));
            lAddIn.Start();
            return lAddIn.RequestRibbon();
        }

        private class HostServices : IServiceProvider
        {
            private readonly PowerPoint.Application fApplication;

            public HostServices(PowerPoint.Application aApplication)
            {
                fApplication = aApplication;
            }

            public object GetService(Type serviceType)
            {
                return (serviceType == typeof(PowerPoint.Application)) ? fApplication : null;
            }
        }
    }
}
