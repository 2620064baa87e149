using PresentationControlPanel.Constants;

namespace PresentationControlPanel.DataUpgrader
{
    class PCPDataUpgrader
    {
        /// <summary>
        /// No data is converted here; only the version tag is written, which marks the presentation
        /// as current.
        /// </summary>
        public void upgradePresentationData(Microsoft.Office.Interop.PowerPoint.Presentation aPresentation)
        {
            // JUST MARK THE PRESENTTION AS HAVING ALREADY BEEN UPDATED TO THE NEW DATA STRUCTURE
            aPresentation.Tags.Add(PCPConstants.PRESENTATION_TAG_PCPDATAVERSION, PCPConstants.VERSION_PCPDATA.ToString());
        }
    }
}
