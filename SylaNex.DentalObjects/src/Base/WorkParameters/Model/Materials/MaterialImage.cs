/*
 * Represents one selectable material picture for an image combo box. The picture is either a named
 * fallback resource or file content kept Base64-encoded in Base64Content. File-based instances
 * read the file once in the constructor, compressing .xaml files first, and the Image and ImageWPF
 * getters then decode that content on every access. The fallback path instead looks the picture up
 * from GenericMaterialImages by name. Decode failures become appended Error text and a null
 * result, which the getters replace with the DEFAULT fallback except for the dummy entry. A static
 * cache shared by all instances keeps frozen BitmapImages per content and requested size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.DentalObjects.Utils;
using static System.Console;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [Serializable]
    public class MaterialImage : IImagedComboBoxItem
    {
        /// <summary>
        /// Sentinel name of the empty combo-box entry. An instance whose Name equals it reads no
        /// file and gets no NoImage substitute.
        /// </summary>
        private static string dummyText = "-- Nothing Selected --";
        
        private bool _DrawSeparatorForItem = false;
        
        /// <summary>
        /// Resolves the WinForms picture in a fixed order. A name carrying the fallback prefix uses
        /// the looked-up resource, converted from WPF. Otherwise stored Base64 content is decoded.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                System.Drawing.Image img = null;
                if (IsFallBackImageName(this.Name))
                {
                    var fallbackImage = GetFallBackImage(this.Name);
                    if (fallbackImage != null)
                    {
                        img = ImageHelper.BitmapWPFToBitmap(fallbackImage);
                    }
                }
                else if (this.Base64Content != null)
                {
                    img = this.GetDecodedBase64ContentAsImage();
                }
                // The dummy entry is excluded so the 'nothing selected' row keeps no picture.
                // NoImage is looked up again on every read.
                if (img == null && NoImage != null && !this.IsDummyMaterialImage())
                {
                    img = ImageHelper.BitmapWPFToBitmap(NoImage);
                }
                return img;
            }
        }

        /// <summary>
        /// Same resolution order as Image, but it yields the WPF bitmap directly, without the
        /// WinForms conversion.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource ImageWPF
        {
            get 
            {
                System.Windows.Media.Imaging.BitmapSource img = null;
                if (IsFallBackImageName(this.Name))
                {
                    img = GetFallBackImage(this.Name);
                }
                else if (this.Base64Content != null)
                {
                    img = this.GetDecodedBase64ContentAsImageWPF();
                }
                if (img == null && NoImage != null && !this.IsDummyMaterialImage())
                {
                    img = NoImage;
                }
                return img;
            }
        }

        public string Text
        {
            get { return Name; }
        }

        public System.Drawing.Size DesiredImageSize
        {
            // Fixed 64 by 64 size reported through IImagedComboBoxItem. The getter only reports it
            // and does not resize the decoded picture.
            get { return new Size(64, 64); }
        }

        public bool DrawSeparatorForItem
        {
            get { return _DrawSeparatorForItem; }
            set { _DrawSeparatorForItem = value; }
        }

        public MaterialImage()
        {
        }

        /// <summary>
        /// With customMaterialImage true, filename is a path: Name keeps only its last segment, and
        /// the file is read and encoded at once, with errors landing in Error rather than being
        /// thrown. With false, no file is touched and Name becomes the prefixed fallback key.
        /// </summary>
        public MaterialImage(string filename, bool customMaterialImage = true)
        {
            if (customMaterialImage)
            {
                this.Name = System.IO.Path.GetFileName(filename);
                // DummyMaterialImage passes the sentinel text as filename. GetFileName leaves it
                // unchanged because it holds no path separator, so Name equals the sentinel and no
                // read is attempted.
                if (!IsDummyMaterialImage(filename))
                {
                    this.CalculateEncodedBase64Content(filename);
                }
            }
            else
            {
                this.Name = GetFallBackImageName(filename);
            }
        }

        /// <summary>
        /// Builds a fallback entry that carries its own picture. GetFallBackImage returns the
        /// FallBackImage of such an instance when the resource lookup hands it back.
        /// </summary>
        public MaterialImage(string fallBackImageName, System.Windows.Media.Imaging.BitmapImage bi)
        {
            this.Name = GetFallBackImageName(fallBackImageName);
            this.FallBackImage = bi;
        }
        public static MaterialImage DummyMaterialImage()
        {
            return new MaterialImage(dummyText);
        }
        public static bool IsDummyMaterialImage(string filename)
        {
            return (dummyText.Equals(filename));
        }

        public bool IsDummyMaterialImage()
        {
            return (dummyText.Equals(this.Name));
        }

        /// <summary>
        /// Decides by Name's extension whether stored content is compressed XAML. Encoding decides
        /// by the file path instead, and the two agree because the path constructor copies the file
        /// name into Name.
        /// </summary>
        public bool HasXamlImage()
        {
            return this.Name.ToLowerInvariant().EndsWith(".xaml");
        }
        
        /// <summary>
        /// will return a String that eperate the specific image file name from other specialsignValue combination
        /// 
        /// </summary>
        /// <param name="shortName"></param>
        /// <returns></returns>
        public static string GetFallBackImageName(string shortName)
        {
            // Lowercases the name, removes the prefix, trims it by the configured pattern, then
            // prepends the prefix. For example, 'Zirconia' with no pattern match becomes
            // 'exoImage|zirconia'.
            return GetFallBackSpecialSign() + GetFallBackImageNameUniquePart(GetFallBackNameWithoutSpecialSign(shortName.ToLowerInvariant()));
        }

        public static string GetFallBackSpecialSign()
        {
            return "exoImage|";
        }

        public static string GetFallBackNameWithoutSpecialSign(string name)
        {
            return name.Replace(GetFallBackSpecialSign(), "");
        }

        /// <summary>
        /// Case-sensitive substring test for the prefix. A null name counts as not fallback, so the
        /// image getters take the Base64 path.
        /// </summary>
        public static bool IsFallBackImageName(string name)
        {
            if (name == null)
            {
                return false;
            }
            return name.Contains(GetFallBackSpecialSign());
        }

        private static string GetFallBackImageNameUniquePart(string shortName)
        {
            var initValue = shortName;
            //strip the last part of the material axis name which is ribbon / bar / strips / grid.  Actually the loaded material doesn´t contain the last part, it is as default defined in the XML code of the parameter.  
            //in the design view of a imput source the data is taken from the imagelist of the parameters.  Out of this list we have to take the values which are in the last part removed, that they match.
            Regex regex = new Regex(Config.ApplicationSettings.DBMaterialAxisExtenstionPattern);
            Match match = regex.Match(initValue);
            // Everything from the first match onward is cut. A failed or zero-length match leaves
            // the name whole, only lowercased.
            if (match.Length > 0)
            {
                initValue = initValue.Substring(0, match.Index);
            }

            return initValue.ToLowerInvariant();
        }

        /// <summary>
        /// Looks the picture up under the name with the prefix removed. Any exception from the
        /// lookup is swallowed and yields null, so callers need only a null check.
        /// </summary>
        public static BitmapImage GetFallBackImage(string shortName)
        {
            MaterialImage resource = null;
            try
            {
                 resource = GenericMaterialImages.GetResource(GetFallBackNameWithoutSpecialSign(shortName));
            }
            catch
            {
                resource = null;
            }
            if (resource != null)
            {
                return resource.FallBackImage;
            }
            else
            {
                return null;
            }
        }

        public System.Windows.Media.Imaging.BitmapImage FallBackImage { get; set; }

        /// <summary>
        /// Not cached: each read performs a fresh lookup of the DEFAULT resource, and the result
        /// may be null.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage NoImage
        {
            get { return GetFallBackImage("DEFAULT"); }
        }

        /// <summary>
        /// Accumulates messages from encoding and decoding. Each failure appends with +=, starting
        /// from null, and nothing in this class clears it.
        /// </summary>
        public string Error
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Base64Content
        {
            get;
            set;
        }

        /// <summary>
        /// Equals and GetHashCode rely on Name alone, so Name must be set before instances are
        /// compared or put into hashed collections. Two images with equal names but different
        /// content count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MaterialImage)
            {
                if (this == obj)
                {
                    return true;
                }

                if (this.Name.Equals((obj as MaterialImage).Name))
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Reads the whole file and stores it Base64-encoded, compressing .xaml files first;
        /// getBinaryData must undo exactly that step. On a read failure Base64Content keeps its
        /// previous value.
        /// </summary>
        public void CalculateEncodedBase64Content(string fullFilename)
        {
            byte[] data = null;
            try
            {
                data = File.ReadAllBytes(fullFilename);

                if (fullFilename.ToLowerInvariant().EndsWith(".xaml"))
                {
                    data = StringUtils.CompressData(data, true);
                }

            }
            catch (Exception e)
            {
                this.Error += string.Format("Can't find/open/read/load file \"{0}\". {1}", fullFilename, ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e));
                return;
            }

            try
            {
                this.Base64Content = Convert.ToBase64String(data);
            }
            catch (ArgumentNullException)
            {
                this.Error += string.Format("Can't convert file \"{0}\" in binary data array.Binary data array is null.", fullFilename);
            }
        }

        /// <summary>
        /// Gets the binary data.
        /// </summary>
        /// <returns>byte[].</returns>
        private byte[] getBinaryData()
        {
            // Reverses CalculateEncodedBase64Content: Base64 decode, then decompress when Name
            // ends in .xaml. Null or malformed Base64 gives null plus an Error entry. Callers that
            // wrap that null in a MemoryStream then throw and record a second error in their own
            // catch. Other exception types, for example from decompression, propagate to the
            // caller.
            byte[] data = null;
            try
            {
                data = Convert.FromBase64String(this.Base64Content);

                if (this.HasXamlImage())
                {
                    data = StringUtils.ConvertArchiveToBytes(data, true);
                }

            }
            catch (ArgumentNullException)
            {
                this.Error += string.Format("Can't convert \"{0}\" from base 64 string to image.Base 64 string is null.", this.Name);
                WriteLine("Base 64 string is null.");
                return null;
            }
            catch (FormatException)
            {
                this.Error += string.Format("Can't convert \"{0}\" from base 64 string to image.Base 64 string length is not 4 or is not an even multiple of 4.", this.Name);
                return null;
            }

            return data;
        }

        /// <summary>
        /// Gets the decoded base64 content as image.
        /// </summary>
        /// <returns>Image.</returns>
        public System.Drawing.Image GetDecodedBase64ContentAsImage()
        {
            try
            {
                System.Drawing.Image img = null;
                // XAML content is rendered through WPF and converted back to a WinForms image.
                // Other content is read from the stream as a raster image.
                using (var msImage = new MemoryStream(this.getBinaryData()))
                {
                    if (this.HasXamlImage())
                    {
                        img = ImageHelper.BitmapWPFToBitmap(ImageHelper.BitmapWPFSourceFromXaml(msImage));
                    }
                    else
                    {
                        img = ImageHelper.GetImageFromStream(msImage);
                    }
                }
                return img;
            }
            catch (Exception ex)
            {
                this.Error += string.Format("Error while converting \"{0}\" from base 64 string to image: {1}", this.Name, ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Gets the decoded base64 content as image.
        /// </summary>
        /// <returns>Image.</returns>
        public System.Windows.Media.Imaging.BitmapSource GetDecodedBase64ContentAsImageWPF()
        {
            try
            {
                using (var msImage = new MemoryStream(this.getBinaryData()))
                {
                    return this.HasXamlImage() ? ImageHelper.BitmapWPFSourceFromXaml(msImage) : ImageHelper.ImageToWPFBitmap(ImageHelper.GetImageFromStream(msImage));
                }
            }
            catch (Exception ex)
            {
                this.Error += string.Format("Error while converting \"{0}\" from base 64 string to image: {1}", this.Name, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Writes the decoded bytes, decompressed for XAML, to the given path. Nothing is caught,
        /// so I/O errors propagate, and a decode failure leaves null data that File.WriteAllBytes
        /// rejects with an exception.
        /// </summary>
        public void SaveRaw(string name)
        {
            File.WriteAllBytes(name, this.getBinaryData());
        }


        /// <summary>
        /// Shared by all instances and keyed by content plus requested size, so identical pictures
        /// under different names reuse one bitmap. Entries are never removed.
        /// </summary>
        private static Dictionary<string, BitmapImage> _imageCache = new Dictionary<string, BitmapImage>();

        public System.Windows.Media.Imaging.BitmapImage GetDecodedBase64ContentAsBitmapImage(double? width = null, double? height = null)
        {
            // Null sizes concatenate as empty text. Content 'QUJD' with width 32 and no height
            // gives the key 'QUJDw=32h='.
            var cacheKey = this.Base64Content + "w=" + width + "h=" + height;

            lock (_imageCache)
            {
                BitmapImage cachedImage;
                if (_imageCache.TryGetValue(cacheKey, out cachedImage))
                {
                    // A cached entry with zero width is not returned; the content is decoded again
                    // and the entry is replaced below.
                    if(cachedImage.Width > 0) 
                    {
                        return cachedImage; 
                    }
                }
            }
            // Lookup and store use separate lock sections, so two threads can decode the same key
            // at once; the later store wins.
            try
            {
                var img = new BitmapImage();

                using (var msImage = new MemoryStream(this.getBinaryData()))
                {
                    if (this.HasXamlImage())
                    {
                        img = ImageHelper.BitmapSourceFromXaml(msImage, width, height) as System.Windows.Media.Imaging.BitmapImage;
                    }
                    else
                    {
                        img.BeginInit();
                        // OnLoad reads the whole stream during EndInit, which lets the using block
                        // dispose the stream right after.
                        img.CacheOption = BitmapCacheOption.OnLoad;
                        img.StreamSource = msImage;
                        img.EndInit();
                    }

                    // Freezing makes the bitmap immutable and usable from threads other than the
                    // creating one. That matters because the cache hands one instance to every
                    // caller.
                    if (img.CanFreeze) 
                    {
                        img.Freeze();
                    }
                }

                lock (_imageCache)
                {
                    _imageCache[cacheKey] = img;
                }

                return img;
            }
            catch (Exception ex)
            {
                this.Error += string.Format("Error while converting \"{0}\" from base 64 string to image: {1}", this.Name, ex.Message);
                return null;
            }
        }
    }
}
