/*
 * Supplies PowerPoint with the add-in's ribbon, a new PCPRibbon object.
 */
namespace PresentationControlPanel
{
    public partial class PCP
    {
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new PCPRibbon();
        }
    }
}
