using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace ZwAppAuthManagedWnd
{
    /// <summary>
    /// The resources that the dialogs merge in: the look of an input box with a bad entry, and of a normal one.
    /// </summary>
    public static class ZwAuthStyle
    {
        /// <summary>
        /// New brushes and effects are built on each call, so every dialog has its own instances.
        /// VerifyTrial's reference comparison therefore only works within one window.
        /// </summary>
        public static ResourceDictionary GetResource()
        {
            ResourceDictionary resDict = new ResourceDictionary();
            resDict.Add("ErrorBoxShadowEffect", new DropShadowEffect { Color = Colors.Red, ShadowDepth = 0, BlurRadius = 6 });
            resDict.Add("ErrorBoxBorderBrush", new SolidColorBrush(Colors.Red));
            resDict.Add("TextBoxBorder", new SolidColorBrush(Color.FromRgb(0xAB, 0xAD, 0xB3)));
            return resDict;
        }
    }
}
