// Stand-in for the VSTO runtime (Microsoft.Office.Tools): the factories that Globals and
// ThisRibbonCollection use, and the add-in base class with the members PCP uses. Start and
// RequestRibbon are what the runtime does when the host loads the add-in.
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    public class Factory
    {
        private readonly RibbonFactory fRibbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return fRibbonFactory;
        }
    }

    public abstract class AddInBase
    {
        private readonly IServiceProvider fServiceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            fServiceProvider = serviceProvider;
        }

        protected virtual void Initialize()
        {
        }

        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)fServiceProvider.GetService(type);
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        public void Start()
        {
            Initialize();
        }

        public IRibbonExtensibility RequestRibbon()
        {
            return CreateRibbonExtensibilityObject();
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonFactory
    {
    }

    public abstract class RibbonCollectionBase
    {
        protected RibbonCollectionBase(RibbonFactory factory)
        {
        }
    }
}
