using System;

namespace TorlaTra.TopLevelMenu
{
    static class GuidList
    {
        /// <summary>
        /// Given to the Guid attribute on TopLevelMenuPackage.
        /// </summary>
        public const string guidTopLevelMenuPkgString = "1fb4fbd3-bd5f-4899-9f7e-5dc7c09d84dd";
        /// <summary>
        /// Command set guid declared in the .vsct file; the menu command id only has meaning within
        /// this set.
        /// </summary>
        public const string guidTopLevelMenuCmdSetString = "beda3fc7-a7f0-4a81-b10a-f567c9d27b48";
        public static readonly Guid guidTopLevelMenuCmdSet = new Guid(guidTopLevelMenuCmdSetString);
    };
}
