/*
 * Checks that ZwCustomRes reads a string from a .resources file named through CyvovelAppAuthInfo
 * in a fresh temporary folder. It also checks that a key not in the file gives null, and that
 * clearing the file name gives null.
 */
using System;
using System.IO;
using System.Resources;
using Xunit;

namespace ZwAppAuthManagedWnd.Tests
{
    public class ZwCustomResTests
    {
        [Fact]
        public void GetOEMString_ReadsTheNamedOemFile()
        {
            string strResDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strResDir);
            // Only the title key is written to the file, so the tip key exercises the missing-key
            // case.
            string strTitleKey = Convert.ToInt32(ZwCustomRes.ZwOemRes.IDS_ZWCAD_OEM_TRIAL_TITLE).ToString();
            string strTipKey = Convert.ToInt32(ZwCustomRes.ZwOemRes.IDS_ZWCAD_OEM_TRIAL_DIALOG_TIP).ToString();
            // The using block closes the writer before any read, so the file is complete when
            // ResourceSet opens it.
            using (ResourceWriter writer = new ResourceWriter(Path.Combine(strResDir, "oem.resources")))
            {
                writer.AddResource(strTitleKey, "OEM Trial");
            }
            try
            {
                // These static values stay set after the test ends. The folder is deleted in the
                // finally block whether or not an assertion fails.
                CyvovelAppAuthInfo.AppLocalResDir = strResDir;
                CyvovelAppAuthInfo.AppCustomResFileName = "oem.resources";
                ZwCustomRes cusres = new ZwCustomRes();
                Assert.Equal("OEM Trial", cusres.GetOEMString(strTitleKey));
                Assert.Null(cusres.GetOEMString(strTipKey));

                CyvovelAppAuthInfo.AppCustomResFileName = null;
                Assert.Null(cusres.GetOEMString(strTitleKey));
            }
            finally
            {
                Directory.Delete(strResDir, true);
            }
        }
    }
}
