/*
 * Shows a given text in a window whose OK button closes it, with the ZwAuthStyle resources merged
 * in and the Arial font used when the resource culture is Japanese.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace ZwAppAuthManagedWnd
{
    /// <summary>
    /// Interaction logic for the Message.xaml: a text and an OK button that closes it.
    /// </summary>
    public partial class Message : Window
    {
        public Message(string message)
        {
            // The style dictionary is merged before InitializeComponent, so it is already present
            // when the XAML loads.
            Resources.MergedDictionaries.Add(ZwAuthStyle.GetResource());
            InitializeComponent();
            try
            {
                // Only "ja" and "ja-jp" match, in any letter case. Any exception while reading the
                // culture, such as from a null Culture, is swallowed and the default font stays.
                if (ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja" || ZwAppAuthManagedWnd.Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja-jp")
                {
                    this.FontFamily = new FontFamily("Arial");
                }
            }
            catch (Exception) { }

            MessageInfo.Text = message;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
