/*
 * Gives scanner families and plug-ins a Picture property that loads the image at PicturePath,
 * resolved against the application's base directory, or gives null when the path is null or empty
 * or no file is there.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace NGSolutionGlobals
{
    // The WPF half of the catalogue classes: their pictures, null when the file is missing.
    public partial class ScannerFamily
    {
        public BitmapSource Picture
        {
            // Each read builds a new BitmapImage; nothing is cached between reads.
            get { return CataloguePicture.Load(PicturePath); }
        }
    }

    public partial class ScannerPlugIn
    {
        public ImageSource Picture
        {
            get { return CataloguePicture.Load(PicturePath); }
        }
    }

    static class CataloguePicture
    {
        public static BitmapSource Load(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            string full = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            return File.Exists(full) ? new BitmapImage(new Uri(full)) : null;
        }
    }
}
