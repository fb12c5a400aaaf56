/*
 * Sets the product name, locale id and program version on CyvovelAppAuthInfo, then shows a Trial,
 * a VerifyTrial and a Retry dialog one after another and prints what each reports.
 */
using System;

namespace ZwAppAuthManagedWnd.Example
{
    /// <summary>
    /// The host's part: fill CyvovelAppAuthInfo, then show the three dialogs and print what they answer.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            CyvovelAppAuthInfo.AppProductNameString = "ZWCAD";
            CyvovelAppAuthInfo.AppLocalIdString = "1033";
            CyvovelAppAuthInfo.AppProgramVersionString = "2025";

            // The first command-line argument is parsed as an integer: with no arguments args[0]
            // throws IndexOutOfRangeException, and a non-numeric one throws FormatException.
            Trial trial = new Trial(int.Parse(args[0]), 0);
            trial.ShowTrialDialog();
            Console.WriteLine("Trial exit code: " + trial.GetAppExitCode());
            Console.WriteLine("Trial exception: " + trial.getTrialException());

            VerifyTrial verifyTrial = new VerifyTrial();
            verifyTrial.ShowDialog();
            Console.WriteLine("VerifyTrial option: " + verifyTrial.getActOpt());

            Retry retry = new Retry(null);
            retry.ShowDialog();
            Console.WriteLine("Retry option: " + retry.getActOpt());
        }
    }
}
