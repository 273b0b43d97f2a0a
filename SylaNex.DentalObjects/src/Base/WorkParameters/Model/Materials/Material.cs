/*
 * Represents a material identified by its short name: Equals and GetHashCode use only ShortName,
 * so two instances with the same short name are interchangeable in sets and dictionaries. The
 * shown name is DisplayName when it is set, otherwise the translation under
 * "<ShortName>.MaterialDescription", the same key the static Translate uses. Image fields are
 * excluded from serialization. The parameter list ties the material to material properties, and
 * the lookup members match those properties by ShortName rather than by reference.
 */
namespace SylaNex.Base.WorkParameters.Model.Materials
{
    #region Using Directives

    using DentalConfig;
    using SylaNex.DentalObjects.Model;
    using DentalObjects.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    [System.Serializable]
    public class Material
    {
        #region Fields

        [System.NonSerialized]
        internal readonly TranslatableProperty<Material> TranslatableShortName;

        [System.NonSerialized]
        private System.Windows.Media.ImageSource _bitmapSource;

        [System.NonSerialized]
        private MaterialImage _materialImage;

        private IList<MaterialParameter> _matParams = new List<MaterialParameter>();

        #endregion

        #region Ctor

        public Material()
        {
            TranslatableShortName = new TranslatableProperty<Material>(this, x => TranslateKey(x.ShortName), x => x.ShortName);
        }

        #endregion

        #region Properties

        public string ShortName { get; set; }

        public string DisplayName { get; set; }

        public virtual string FullName
        {
            get
            {
                if (string.IsNullOrEmpty(this.DisplayName))
                {
                    // Example: ShortName "Zr" with no DisplayName reads the translation keyed
                    // "Zr.MaterialDescription"; an empty DisplayName counts as unset.
                    return TranslatableShortName.Value;
                }
                return this.DisplayName;
            }
        }

        public string ImageName { get; set; }

        public System.Windows.Media.ImageSource BitmapImage
        {
            get { return _bitmapSource; }
            set { _bitmapSource = value; }
        }

        public MaterialImage MaterialImage
        {
            get { return _materialImage; }
            set { _materialImage = value; }
        }

        public void RenderBitmapImageInSize(double? width = null, double? height = null)
        {
            // Renders only when the image name ends in .xaml, case-insensitively, and a
            // MaterialImage is present; otherwise BitmapImage keeps its current value. A null
            // width or height is passed through unchanged.
            if (ImageName != null && this.MaterialImage != null && ImageName.ToLowerInvariant().EndsWith(".xaml"))
            {
                this.BitmapImage = this.MaterialImage.GetDecodedBase64ContentAsBitmapImage(width, height);
            }
        }

        public string ExtendedFullName
        {
            get
            {
                // Example: FullName "Zirconia" and ShortName "Zr" give "Zirconia / Zr".
                return string.Format("{0} / {1}", FullName, ShortName);
            }
        }

        public bool NoBridgeConnectors { get; set; }

        public Uri InfoPageUrl { get; set; }

        public ISet<string> CompatibleMaterialIds { get; set; }

        #endregion

        static private String TranslateKey(String shortName)
        {
            return shortName + ".MaterialDescription";
        }

        public static String Translate(String shortName)
        {
            String translationKey = TranslateKey(shortName);
            // The short name is the fallback: TryTranslate gets it by ref, so it is returned
            // unless that call replaces it.
            String translation = shortName;
            ConfigBase.Translation.TryTranslate(translationKey, ref translation);
            return translation;
        }

        #region Methods

        public IList<MaterialParameter> MaterialParameters
        {
            get { return _matParams; }
            set { _matParams = value; }
        }


        public virtual IList<MaterialProperty> SettedProperties
        {
            get
            {
                // Builds a new list on each read, with one entry per parameter in order and
                // duplicates kept; it is empty when MaterialParameters is null.
                IList<MaterialProperty> SettedProperties = new List<MaterialProperty>();

                if (MaterialParameters != null)
                {
                    foreach (MaterialParameter param in MaterialParameters)
                    {
                        SettedProperties.Add(param.MaterialProperty);
                    }
                }
                return SettedProperties;
            }
        }

        public virtual bool IsMaterialPropertySet(MaterialProperty prop)
        {
            // Matches by ShortName, so a different MaterialProperty instance with the same short
            // name counts as set; any single match is enough.
            List<MaterialParameter> temp = new List<MaterialParameter>(from param in MaterialParameters
                                                                       where param.MaterialProperty.ShortName.Equals(prop.ShortName)
                                                                       select param);
            return (temp.Count > 0);
        }

        public virtual MaterialParameter GetMaterialParameterForProperty(MaterialProperty prop)
        {
            return GetMaterialParameterForProperty(prop.ShortName);
        }

        public virtual MaterialParameter GetMaterialParameterForProperty(string shortName)
        {
            // Returns the first parameter whose property short name matches, or null when none
            // does.
            return MaterialParameters.FirstOrDefault(param=>param.MaterialProperty.ShortName.Equals(shortName));
        }

        #endregion

        #region Overrides

        public override bool Equals(object obj)
        {
            var material = obj as Material;

            if (material == null)
            {
                return false;
            }

            if (ReferenceEquals(this, material))
            {
                return true;
            }

            // Matching short names make two materials equal whatever their other fields hold,
            // which agrees with GetHashCode below.
            if (ShortName.Equals(material.ShortName))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return ShortName.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", ShortName, FullName);
        }

        #endregion
    }
}
