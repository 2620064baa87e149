namespace PresentationControlPanel.Constants
{
    /// <summary>
    /// Tag names, tag values and limits shared by the ribbon, the dialogs and the licence.
    /// </summary>
    public static class PCPConstants
    {
        // Presentation tags
        public const string PRESENTATION_TAG_PCPDATAVERSION = "PCPDATAVERSION";
        public const string PRESENTATION_TAG_TARGETLIST = "PCPTARGETLIST";
        public const string PRESENTATION_TAG_GROUPLIST = "PCPGROUPLIST";
        public const string PRESENTATION_TAG_LASTTARGETS = "PCPLASTTARGETS";
        public const string PRESENTATION_TAG_LASTGROUPS = "PCPLASTGROUPS";

        // Slide tags
        public const string SLIDE_TAG_VISIBILITY = "PCPVISIBILITY";
        public const string SLIDE_TAG_TARGETS = "PCPTARGETS";
        public const string SLIDE_TAG_GROUPS = "PCPGROUPS";

        // Flags, each stored as "flag|" in a slide tag, so none holds a "|" or ends another one
        public const string TAGVALUE_HIDEONPRINT = "HIDEONPRINT";
        public const string TAGVALUE_HIDEONSHOW = "HIDEONSHOW";
        public const string TAGVALUE_HIDEONALL = "HIDEONALL";
        public const string TAGVALUE_SHOWINEXPORT = "SHOWINEXPORT";
        public const string TAGVALUE_HIDEINEXPORT = "HIDEINEXPORT";
        public const string TAGVALUE_REMOVENOTES = "REMOVENOTES";
        public const string TAGVALUE_NOTARGET = "NOTARGET";

        // The data version a presentation is stamped with; older ones are upgraded
        public const int VERSION_PCPDATA = 2;

        // Trial limits
        public const int DEMO_LIMIT_SLIDES_PREPARE = 10;
        public const int DEMO_LIMIT_SLIDES_EXPORT = 10;

        // The licence is verified with the service on every VERIFY_REQUESTS-th request
        public const int VERIFY_REQUESTS = 10;

        // The add-in's key under HKEY_CURRENT_USER
        public const string REGISTRY_PATH = @"Software\ZaldeLia\Presentation Control Panel";

        public const string SAAUTH_SYSTEM_ID = "PCP";
    }

    /// <summary>
    /// What setupTargetting prepares the presentation for.
    /// </summary>
    public static class PCPTargetting
    {
        public const int FOR_PRINT = 0;
        public const int FOR_SCREEN = 1;
        public const int FOR_EXPORT = 2;
    }
}
