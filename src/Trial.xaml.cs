/*
 * Trial countdown window that shows the remaining days and lets the user continue the trial, start
 * the license manager to activate, or open a purchase page. It reports the outcome through
 * GetAppExitCode and getTrialException. The constructor fills the day digits, splits the localized
 * expiry sentence into three text blocks, builds the purchase address, and applies custom branding
 * when a custom resource file name is set. ShowTrialDialog shows the window modally. Exceptions
 * there, in the constructor and in the activate handler are kept as text in m_sTrialException
 * rather than rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ZwAppAuthManagedWnd
{
    /// <summary>
    /// Interaction logic for the Trial.
    /// </summary>
    public partial class Trial : Window
    {
        /// <summary>
        /// Defaults to false. The constructor sets it true when the day count is zero or negative,
        /// and nothing here clears it.
        /// </summary>
        public static readonly DependencyProperty IsExpiredProperty = DependencyProperty.Register("IsExpired", typeof(Boolean), typeof(ZwAppAuthManagedWnd.Trial), new PropertyMetadata(false));

        public Boolean IsExpired
        {
            get
            {
                return (Boolean)GetValue(IsExpiredProperty);
            }
            set
            {
                SetValue(IsExpiredProperty, value);
            }
        }

        /// <summary>
        /// Purchase address built once in the constructor from the localized template.
        /// BuyButton_Click opens it, or a fixed address when it is null or empty.
        /// </summary>
        private string m_sInqueryUrl;

        private string CreateInqueryUrl( string ProductVersion)
        {
            string url = Properties.ZwAppAuthResources.ID_Trial_buywebsite;
            return string.Format(url, ProductVersion);
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Holds 0 or 1. Window_Closing sets it to 0, ButtonTrial_Click sets it to 1 after the
        /// close has run, and a failed ShowDialog sets it to 1.
        /// </summary>
        private int m_nTrialExitCode = 0;

        string m_sTrialException = string.Empty;

        public Trial(int day, int productType)
        {
            Resources.MergedDictionaries.Add(ZwAuthStyle.GetResource());

            InitializeComponent();

            MouseLeftButtonDown += Window_MouseLeftButtonDown;

            try
            {
                if (ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja" || ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja-jp")  
                {
                    this.FontFamily = new FontFamily("Arial");
                }
            }
            catch (Exception ex) 
            {
                m_sTrialException = "TrialConstruct_" + ex.ToString(); 
            }

            // Zero or negative days mark the trial as expired.
            if (day <= 0)
            {
                this.IsExpired = true;
            }

            // Splits the count into two digit boxes: 7 becomes "0" and "7", and 15 becomes "1" and
            // "5". A string of any other length leaves both boxes as the XAML sets them.
            string strTemp = day.ToString().Trim();

            if (strTemp.Length == 1)
            {
                tb_day1.Text = "0";
                tb_day2.Text = strTemp;
            }
            else if (strTemp.Length == 2)
            {
                tb_day1.Text = strTemp.Substring(0, 1);
                tb_day2.Text = strTemp.Substring(1, 1);
            }
            
            Title = string.Format(ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.ID_Trial_Title);
            tb_Title.Text = string.Format(ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.ID_Trial_tb_title, CyvovelAppAuthInfo.AppProgramVersionString);

            String outOfDateStr = ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.ID_Trial_ended;
            
            // The expiry sentence is cut at its first '{'. Text before it goes to part1, text
            // starting two characters after it goes to part3, and part2 between them shows the
            // localized day-count text. Any part left empty is collapsed so no gap remains.
            int nPoint = outOfDateStr.IndexOf('{');
            string outOfdatePart1 = "";
            string outOfdatePart3 = "";

            if (nPoint > 0)
            {
                outOfdatePart1 = outOfDateStr.Substring(0, nPoint);
                tb_outofdate_part1.Text = outOfdatePart1;
            }

            if (nPoint < outOfDateStr.Length - 2)
            {
                outOfdatePart3 = outOfDateStr.Substring(nPoint + 2);
                tb_outofdate_part3.Text = outOfdatePart3;
            }

            tb_outofdate_part2.Text = Properties.ZwAppAuthResources.ID_Trial_30day;

            if( outOfdatePart1.Length <= 0 )
            {
                tb_outofdate_part1.Visibility = Visibility.Collapsed;
            }

            if( outOfdatePart3.Length <= 0 )
            {
                tb_outofdate_part3.Visibility = Visibility.Collapsed;
            }

            m_sInqueryUrl = CreateInqueryUrl(CyvovelAppAuthInfo.AppProgramVersionString);

            // Branding overrides apply only when a custom resource file name is set. Each one
            // replaces the default only if the custom resource returns a non-empty string or a
            // non-null image, and any exception is kept as text.
            try
            {
                if (!String.IsNullOrEmpty(CyvovelAppAuthInfo.AppCustomResFileName))
                {
                    ZwCustomRes cusres = new ZwCustomRes();

                    String customstr = cusres.GetOEMString(Convert.ToInt32(ZwCustomRes.ZwOemRes.IDS_ZWCAD_OEM_TRIAL_TITLE).ToString());
                    if (customstr != null && customstr != "")
                    {
                        Title = customstr;
                    }
                    customstr = cusres.GetOEMString(Convert.ToInt32(ZwCustomRes.ZwOemRes.IDS_ZWCAD_OEM_TRIAL_DIALOG_TIP).ToString());
                    if (customstr != null && customstr != "")
                    {
                        tb_Title.Text = customstr;
                    }

                    object cusIcon = cusres.GetOEMIcon("IDI_ZWCAD_OEM_TRIAL_TITLE_LOGO", new System.Drawing.Size(24, 24));
                    if (cusIcon != null)
                    {
                        this.Icon = cusIcon as ImageSource;
                    }

                    object imgbanner = cusres.GetOEMIcon("IDI_ZWCAD_OEM_RIBBON_APPMENU_LOGO", new System.Drawing.Size(32,32));
                    if (imgbanner != null) 
                    {
                        this.Trial_ImageTitle.Source = imgbanner as ImageSource;
                    }
                }

            }
            catch (Exception ex) 
            {
                m_sTrialException = "TrialConstruct_" + ex.ToString(); 
            }

        }

        private static string QuoteArgument(string value)
        {
            // Quotes one argument under the usual Windows command-line rules: backslashes stay
            // literal unless they come before a quote or the closing quote, where they are
            // doubled. For example a\"b gives "a\\\"b", C:\dir\ gives "C:\dir\\", and null gives
            // an empty pair of quotes.
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value ?? string.Empty)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }
                backslashes = 0;
                sb.Append(ch);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// These attributes let this method's catch also receive corrupted-state exceptions, which
        /// .NET Framework otherwise does not deliver to catch blocks.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        private void ButtonActivate_Click(object sender, RoutedEventArgs e)
        {
            // The license manager is looked up in the running executable's directory, not the
            // working directory. It receives /product and /language, each value quoted by
            // QuoteArgument.
            String fileName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            fileName = System.IO.Path.GetDirectoryName(fileName);//Fix11.1.7.9: crash when run from another working directory

            fileName += @"\ZwLicenseManager.exe";
            if (System.IO.File.Exists(fileName))
            {
                string ProcessStartArgument = "/product ";
                ProcessStartArgument += QuoteArgument(CyvovelAppAuthInfo.AppProductNameString);
                ProcessStartArgument += " ";

                ProcessStartArgument += "/language";
                ProcessStartArgument += " ";
                ProcessStartArgument += QuoteArgument(CyvovelAppAuthInfo.AppLocalIdString);
                try
                {
                    m_sTrialException = string.Empty;
                    System.Diagnostics.Process.Start(fileName, ProcessStartArgument);
                }
                catch (Exception ex) 
                { 
                    m_nTrialExitCode = 1;
                    m_sTrialException = "Activate Start ZwLicenseManager" + ex.ToString();
                }
            }
            else
            {
                string message = Properties.ZwAppAuthResources.ID_Trial_CannotFindFile;
                Message msg = new Message(message);
                msg.Owner = this;
                msg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                msg.ShowDialog();
            }

            // Runs on every path, so the window closes whether the launch succeeded, failed, or
            // the file was missing. Closing runs Window_Closing.
            Close();
        }

        private void ButtonTrial_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on the modal window closes it and runs Window_Closing, which
            // zeroes the exit code. The 1 assigned next is therefore the value left for
            // GetAppExitCode.
            this.DialogResult = true;
            this.m_nTrialExitCode = 1;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any close that does not come from the trial button leaves DialogResult unset, so it
            // becomes false and ShowDialog returns false.
            if (!this.DialogResult.HasValue)
            {
                this.DialogResult = false;
            }
            this.m_nTrialExitCode = 0;  
        }

        public int GetAppExitCode()
        {
            return this.m_nTrialExitCode;
        }


        /// <summary>
        /// Shows the window modally. An exception from ShowDialog sets the exit code to 1 and is
        /// kept as text for getTrialException instead of being rethrown.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        public void ShowTrialDialog()
        {
            try
            {
                m_sTrialException = string.Empty;
                ShowDialog();
            }
            catch (Exception ex) 
            { 
                m_nTrialExitCode = 1; 
                m_sTrialException = "ShowTrialDialog_" + ex.ToString();
            }

        }

        public string getTrialException()
        {
            return m_sTrialException;
        }


        private void BuyButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the address through the shell, so the system's default handler for it is used.
            if (!string.IsNullOrEmpty(m_sInqueryUrl))
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo(m_sInqueryUrl) { UseShellExecute = true });
            }
            else
            {
                string url = @"https://www.vendor.example/inquiry?utm_source=vendor&utm_medium=software&utm_campaign=product_2025_eng&utm_content=trial_countdown_window";
                System.Diagnostics.Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void MinButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
    }
}
