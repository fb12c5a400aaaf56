/*
 * Process-wide store of host application settings read by the authorization windows. The version
 * string feeds titles, the purchase address and the trial-code prefix check. The product name and
 * locale id go to the license manager command line. A non-empty custom resource file name turns on
 * branding in Retry and Trial.
 */
namespace ZwAppAuthManagedWnd
{
    public static class CyvovelAppAuthInfo
    {
        /// <summary>
        /// Every field is null until the host assigns it, and the setters store values without
        /// checks or locking.
        /// </summary>
        private static string sAppLocalId;
        private static string sAppProductName;
        private static string sAppProgramVersion;
        private static string sAppLocalResDir;
        private static string sAppProgramDir;
        private static string sAppVernum;
        private static string sAppTitleProductName;
        private static string sAppTitleFull;
        /// <summary>
        /// Null or empty means no branding overrides in Retry and Trial; VerifyTrial does not check
        /// it.
        /// </summary>
        private static string sAppCustomResFileName;
        public static string AppLocalIdString
        {
            get { return sAppLocalId; }
            set { sAppLocalId = value; }
        }
        public static string AppProductNameString
        {
            get { return sAppProductName; }
            set { sAppProductName = value; }
        }
        public static string AppProgramVersionString
        {
            get { return sAppProgramVersion; }
            set { sAppProgramVersion = value; }
        }
        public static string AppLocalResDir
        {
            get { return sAppLocalResDir; }
            set { sAppLocalResDir = value; }
        }

        public static string AppProgramDir
        {
            get { return sAppProgramDir; }
            set { sAppProgramDir = value; }
        }

        public static string AppVernum
        {
            get { return sAppVernum; }
            set { sAppVernum = value; }
        }

        public static string AppTitleProductName
        {
            get { return sAppTitleProductName; }
            set { sAppTitleProductName = value; }
        }

        public static string AppTitleFull
        {
            get { return sAppTitleFull; }
            set { sAppTitleFull = value; }
        }

        public static string AppCustomResFileName
        {
            get { return sAppCustomResFileName; }
            set { sAppCustomResFileName = value; }
        }
    }

}
