/*
 * Dialog for entering a trial license code, with links to request a trial code and to start the
 * license manager for full activation. The caller reads the outcome through getActOpt: 0 when
 * closed, 1 when the code was accepted, 2 when the activation link was used. A code is accepted
 * only if its first four characters equal the program version string and the license service
 * accepts the remainder. A rejected entry gets an error shadow and border, which are removed once
 * the box holds non-blank text again. The custom icon and banner are loaded whether or not a
 * custom resource file name is set, and failures are ignored.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace ZwAppAuthManagedWnd
{
    /// <summary>
    /// Interaction logic for VerifyTrial.xaml
    /// </summary>
    public partial class VerifyTrial : Window
    {
        private enum ActOpt
        {
            Close = 0,
            Verify = 1,
            Active = 2
        }

        /// <summary>
        /// Defaults to Close, so a close by any other route reports 0.
        /// </summary>
        private int m_ActOpt = (int)ActOpt.Close;
        public VerifyTrial()
        {
            Resources.MergedDictionaries.Add(ZwAuthStyle.GetResource());
            InitializeComponent();
            
            try
            {
                if (ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja" || ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja-jp")
                {
                    this.FontFamily = new FontFamily("Arial");
                }
            }
            catch { }

            try
            {
                ZwCustomRes cusres = new ZwCustomRes();
                object cusIcon = cusres.GetOEMIcon("IDI_ZWCAD_OEM_TRIAL_TITLE_LOGO", new System.Drawing.Size(24, 24));
                if (cusIcon != null)
                {
                    this.Icon = cusIcon as ImageSource;
                }

                object imgbanner = cusres.GetOEMImage("IDI_ZWCAD_OEM_TRIAL_DIALOG_LOGO");
                if (imgbanner != null)
                {
                    this.Trial_ImageBanner.Source = imgbanner as ImageSource;
                }

            }
            catch { }
        }

        private void Hl_GetTrialLic_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens whatever the ZwGetTrial element's Tag holds. A null Tag or a failed launch
                // is ignored.
                System.Diagnostics.Process.Start(ZwGetTrial.Tag.ToString());
            }
            catch { }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            m_ActOpt = (int)ActOpt.Close;
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Worked case with version "1234": input " 1234XYZ " trims to "1234XYZ", the prefix
            // matches, and "XYZ" goes to the license service. "123" is too short and "9999XYZ"
            // shows the version warning; both mark the box as an error.
            string strTrialLic = tb_InputTrial.Text.Trim();
            string strProductVersion = "";

            if (strTrialLic.Length >= 4)
            {
                strProductVersion = strTrialLic.Substring(0, 4);
            }
            else
            {
                SetErrorBoxEffect(tb_InputTrial);
                return;
            }

            string verProgramVersion = CyvovelAppAuthInfo.AppProgramVersionString;

            if (strProductVersion != verProgramVersion)
            {
                string message = ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.ID_TrialVerify_waringVer;
                Message msg = new Message(message);
                msg.Owner = this;
                msg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                msg.ShowDialog();

                SetErrorBoxEffect(tb_InputTrial);
                return;
            }
            else
            {
                strTrialLic = strTrialLic.Substring(4);
                bool bIfActivated = false;
                try
                {
                    // An exception from the service counts as a failed activation.
                    bIfActivated = ZwLicenseService.ActivateTrialLicense(verProgramVersion, strTrialLic);
                }
                catch { }

                if (bIfActivated)
                {
                    m_ActOpt = (int)ActOpt.Verify;
                    this.Close();
                }
                else
                {
                    SetErrorBoxEffect(tb_InputTrial);
                    return;
                }
            }
        }

        private void Hl_Active_Click(object sender, RoutedEventArgs e)
        {
            // Set before the launch, so the result reports Active even when the executable is
            // missing and only the message is shown.
            m_ActOpt = (int)ActOpt.Active;

            string fileName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            fileName = System.IO.Path.GetDirectoryName(fileName);//Fix11.1.7.9: crash when run from another working directory

            fileName += @"\ZwLicenseManager.exe";
            if (System.IO.File.Exists(fileName))
            {
                // Started without arguments, unlike the launch from the Trial window.
                System.Diagnostics.Process.Start(fileName);
            }
            else
            {
                string message = Properties.ZwAppAuthResources.ID_Trial_CannotFindFile;
                Message msg = new Message( message );
                msg.Owner = this;
                msg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                msg.ShowDialog();
            }

            this.Close();
        }


        public int getActOpt()
        {
            return m_ActOpt;
        }

        /// <summary>
        /// Accepts any UIElement. The border changes only when the type is exactly TextBox or
        /// ComboBox, so derived controls get the shadow alone.
        /// </summary>
        private void SetErrorBoxEffect(object sender)
        {
            ((UIElement)sender).Effect = this.FindResource("ErrorBoxShadowEffect") as DropShadowEffect;
            if (sender.GetType() == typeof(System.Windows.Controls.TextBox))
            {
                ((System.Windows.Controls.TextBox)sender).BorderBrush = this.FindResource("ErrorBoxBorderBrush") as SolidColorBrush;
            }
            else if (sender.GetType() == typeof(System.Windows.Controls.ComboBox))
            {
                ((System.Windows.Controls.ComboBox)sender).BorderBrush = this.FindResource("ErrorBoxBorderBrush") as SolidColorBrush;
            }

        }

        /// <summary>
        /// Reverses SetErrorBoxEffect and restores the TextBoxBorder resource as the border.
        /// </summary>
        private void ClearErrorBoxEffect(object sender)
        {
            ((UIElement)sender).Effect = null;
            if (sender.GetType() == typeof(System.Windows.Controls.TextBox))
            {
                ((System.Windows.Controls.TextBox)sender).BorderBrush = this.FindResource("TextBoxBorder") as SolidColorBrush;
            }
            else if (sender.GetType() == typeof(System.Windows.Controls.ComboBox))
            {
                ((System.Windows.Controls.ComboBox)sender).BorderBrush = this.FindResource("TextBoxBorder") as SolidColorBrush;
            }
        }

        private void ErrorBoxNormalize(object sender)
        {
            // Clears the error look only when the current border is the same brush instance that
            // FindResource returns for ErrorBoxBorderBrush, as set by SetErrorBoxEffect. The
            // control must also now have non-blank text, or a selection other than index 0.
            if (sender.GetType() == typeof(System.Windows.Controls.TextBox))
            {
                if (((TextBox)sender).BorderBrush == (this.FindResource("ErrorBoxBorderBrush") as SolidColorBrush))
                {
                    if (((TextBox)sender).Text.Trim() != "")
                    {
                        ClearErrorBoxEffect(sender);
                    }
                }
            }
            else if (sender.GetType() == typeof(System.Windows.Controls.ComboBox))
            {
                if (((ComboBox)sender).BorderBrush == (this.FindResource("ErrorBoxBorderBrush") as SolidColorBrush))
                {
                    if (((ComboBox)sender).SelectedIndex != 0)
                    {
                        ClearErrorBoxEffect(sender);
                    }
                }
            }
        }

        private void tb_InputTrial_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every text change, so the error look goes away as soon as the box holds
            // non-blank text.
            ErrorBoxNormalize(sender);
        }
    }
}
