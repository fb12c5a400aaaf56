// Stand-in for the maker's licence service, which checks and activates a trial licence code.
// That service is not part of this library and can't be had here; this stand-in always refuses.
namespace ZwAppAuthManagedWnd
{
    internal static class ZwLicenseService
    {
        /// <summary>
        /// Answers whether the trial licence code was activated for the program version: never, here.
        /// </summary>
        public static bool ActivateTrialLicense(string programVersion, string trialCode)
        {
            return false;
        }
    }
}
