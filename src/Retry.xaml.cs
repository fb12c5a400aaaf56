/*
 * Modal prompt that shows a message and records which button closed it, Retry or Skip, for the
 * caller to read through getActOpt after the window closes. The message comes from the constructor
 * argument, or from the default resource text when that argument is null or empty, and a long
 * message enlarges the window. When a custom resource file name is set, an icon from that resource
 * replaces the window icon. Failures there and in the font check are ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZwAppAuthManagedWnd
{
    /// <summary>
    /// Interaction logic for the Retry.xaml
    /// </summary>
    public partial class Retry : Window
    {
        private enum ActOpt
        {
            Close = 0,
            Retry = 1,
            Skip = 2
        }

        /// <summary>
        /// Starts as Close (0), so closing the window by any route other than the two buttons
        /// reports 0.
        /// </summary>
        private int m_ActOpt = (int)ActOpt.Close;

        public Retry(string strMsg)
        {
            // Merged before InitializeComponent so the shared styles exist when the XAML loads.
            Resources.MergedDictionaries.Add(ZwAuthStyle.GetResource());
            InitializeComponent();
            try
            {
                if (ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja" || ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja-jp")
                {
                    this.FontFamily = new FontFamily("Arial");
                }
            }
            catch (Exception) { }

            MessageInfo.Text =  ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.ID_Retry_Msg;
            if (!String.IsNullOrEmpty(strMsg))
            {
                MessageInfo.Text = strMsg;
            }

            ResetWindow(MessageInfo.Text);


            try
            {
                if (!String.IsNullOrEmpty(CyvovelAppAuthInfo.AppCustomResFileName))
                {
                    ZwCustomRes cusres = new ZwCustomRes();
                    Object icon = cusres.GetOEMIcon("IDI_ZWCAD_OEM_AUTHDIALOG_TITLE_LOGO", new System.Drawing.Size(48, 48));
                    if (icon != null)
                    {
                        this.Icon = icon as ImageSource;
                    }

                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// button skip event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSkip_Click(object sender, RoutedEventArgs e)
        {
            m_ActOpt = (int)ActOpt.Skip;
            this.Close();
        }

        private void ButtonRetry_Click(object sender, RoutedEventArgs e)
        {
            m_ActOpt = (int)ActOpt.Retry;
            this.Close();
        }

        public int getActOpt()
        {
            return m_ActOpt;
        }

        private void ResetWindow(string strMessage)
        {
            int nCount = strMessage.Length;
            // At 150 characters or more the window grows to 420 by 300; shorter text keeps the
            // XAML size.
            if (nCount >= 150)
            {
                this.Width = 420;
                this.Height = 300;
            }
        }
    }
}
