/*
 * Reads OEM strings, icons and images by name from a .resources file and turns the graphics into
 * WPF image sources. Each getter goes through GetOEMObject, which resolves the file from
 * CyvovelAppAuthInfo on every call, so a change to those static values takes effect on the next
 * lookup. A missing file name, a missing file, a missing key or an object of another type all give
 * null.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace ZwAppAuthManagedWnd
{
    /// <summary>
    /// The OEM customisation of the dialogs: strings, icons and images read from the .resources file
    /// that CyvovelAppAuthInfo.AppCustomResFileName names. Each getter gives null where there is none.
    /// </summary>
    public class ZwCustomRes
    {
        /// <summary>
        /// The members have the values 0 and 1. The tests turn them into the integer strings "0"
        /// and "1" to use as resource keys.
        /// </summary>
        public enum ZwOemRes
        {
            IDS_ZWCAD_OEM_TRIAL_TITLE,
            IDS_ZWCAD_OEM_TRIAL_DIALOG_TIP
        }

        private object GetOEMObject(string name)
        {
            string strFileName = CyvovelAppAuthInfo.AppCustomResFileName;
            if (String.IsNullOrEmpty(strFileName))
            {
                return null;
            }
            // A relative name is joined to AppLocalResDir, so "oem.resources" with the folder
            // C:\res becomes C:\res\oem.resources. A rooted name, or an empty folder, leaves the
            // name as given.
            if (!Path.IsPathRooted(strFileName) && !String.IsNullOrEmpty(CyvovelAppAuthInfo.AppLocalResDir))
            {
                strFileName = Path.Combine(CyvovelAppAuthInfo.AppLocalResDir, strFileName);
            }
            if (!File.Exists(strFileName))
            {
                return null;
            }
            // The set is opened and disposed on each call, so the file is not held open between
            // lookups. GetObject gives null for a key that is not in the file.
            using (ResourceSet resSet = new ResourceSet(strFileName))
            {
                return resSet.GetObject(name);
            }
        }

        public string GetOEMString(string id)
        {
            return GetOEMObject(id) as string;
        }

        public object GetOEMIcon(string name, System.Drawing.Size size)
        {
            System.Drawing.Icon icon = GetOEMObject(name) as System.Drawing.Icon;
            if (icon == null)
            {
                return null;
            }
            // The icon is resized to the requested size, and the image source is built while the
            // resized icon's handle is still open.
            using (System.Drawing.Icon sizedIcon = new System.Drawing.Icon(icon, size))
            {
                return Imaging.CreateBitmapSourceFromHIcon(sizedIcon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
        }

        public object GetOEMImage(string name)
        {
            System.Drawing.Bitmap bitmap = GetOEMObject(name) as System.Drawing.Bitmap;
            if (bitmap == null)
            {
                return null;
            }
            // The bitmap is re-encoded as PNG in memory. The stream is rewound because Save leaves
            // its position at the end. OnLoad makes BitmapFrame read every pixel during Create, so
            // the frame stays usable after the stream is disposed.
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }
}
