/*
 * Keeps a process-wide cache of the material images embedded in the executing assembly whose
 * resource names match the configured fallback pattern, ignoring case. GetResource fills the cache
 * on first use under a lock on the list itself. It then returns the first cached image equal to a
 * probe built from the requested name, or null. GetAllGenericImages returns the live list without
 * loading it, so the list stays empty until GetResource has run.
 */
namespace SylaNex.Base.WorkParameters.Model.Materials
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;

    public class GenericMaterialImages
    {
        #region Static Fields

        static private List<MaterialImage> genericImages = new List<MaterialImage>();

        #endregion

        #region Static Methods

        public static MaterialImage GetResource(string resourceName)
        {
            InitGenericImages();
            var matImg = new MaterialImage(resourceName, false);
            MaterialImage result = null;
            foreach (MaterialImage genImg in genericImages)
            {
                if (matImg.Equals(genImg))
                {
                    result = genImg;
                    break;
                }
            }
            return result;
        }

        public static List<MaterialImage> GetAllGenericImages()
        {
            return genericImages;
        }

        static private void InitGenericImages()
        {
            try
            {
                Monitor.Enter(genericImages);
                // Loading runs only while the list is empty; if an exception stops it before
                // anything is added, the next call retries, but a partly filled list is kept as it
                // is.
                if (genericImages.Count == 0)
                {
                    var regex = new System.Text.RegularExpressions.Regex(Config.ApplicationSettings.DBFallbackMaterialImagesPathPattern,
                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    var images = DentalConfig.ImageHelper.GetAllAssemblyImages(
                        System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, true, regex);
                    foreach (var image in images)
                    {
                        genericImages.Add(new MaterialImage(image.Key, image.Value as System.Windows.Media.Imaging.BitmapImage));
                    }

                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            finally
            {
                Monitor.Exit(genericImages);
            }
        }

        #endregion
    }
}
