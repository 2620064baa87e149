/*
 * Checks that the ribbon markup follows the host's Application.Version: 14.0 gives the 2006
 * customUI namespace with PP2013 false, and 15.0 gives the 2009 one with PP2013 true. Every
 * callback attribute in either markup must name a public PCPRibbon method, which the host's lookup
 * by name needs.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace PresentationControlPanel.Tests
{
    public class BuildTests
    {
        private static readonly string[] fCallbacks = { "onLoad", "loadImage", "onAction", "getEnabled", "getPressed", "getImage", "getItemCount", "getItemID", "getItemLabel", "getSelectedItemIndex" };

        [Fact]
        public void markupFollowsTheHostVersionAndNamesPublicCallbacks()
        {
            AddIn.run(() =>
            {
                XDocument lOlder, l2013;
                try
                {
                    AddIn.Application.Version = "14.0";
                    lOlder = XDocument.Parse(AddIn.Ribbon.GetCustomUI("Microsoft.PowerPoint.Presentation"));
                    Assert.False(AddIn.Ribbon.PP2013);
                }
                finally
                {
                    AddIn.Application.Version = "15.0";
                    l2013 = XDocument.Parse(AddIn.Ribbon.GetCustomUI("Microsoft.PowerPoint.Presentation"));
                }
                Assert.True(AddIn.Ribbon.PP2013);
                Assert.Equal("http://schemas.microsoft.com/office/2006/01/customui", lOlder.Root.Name.NamespaceName);
                Assert.Equal("http://schemas.microsoft.com/office/2009/07/customui", l2013.Root.Name.NamespaceName);

                foreach (XAttribute lCallback in lOlder.Descendants().Concat(l2013.Descendants()).Attributes().Where(a => fCallbacks.Contains(a.Name.LocalName)))
                    Assert.True(typeof(PCPRibbon).GetMethod(lCallback.Value) != null, lCallback.Value + " is not a public method of PCPRibbon");
            });
        }
    }
}
