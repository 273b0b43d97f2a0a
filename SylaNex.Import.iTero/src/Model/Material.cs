using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
    [System.Diagnostics.DebuggerDisplay("{Id} - {Name} (dummy - {IsDummy})")]
    public class Material : iTeroRxDefine
    {
        /// <summary>
        /// Set on the placeholders GetMaterialForMatId builds for ids absent from the material
        /// list.
        /// </summary>
        [XmlIgnore]
        public bool IsMissingInRXMaterialList { get; set; }

        public Material() : base() { }

        public Material(int id, string name) : base() { 
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// Has Id 0 and no name. It equals any other Material with Id 0.
        /// </summary>
        public static Material Empty => _empty;
        private static Material _empty = new Material();
       
        // Wert "" in der Xml-Datei => nicht spezifiziert
        // Wert "-1" sollte es nie geben, wird mappen wir aber auch
        public static readonly Material NotSpecifiedMaterial = new Material(-1, DentalConfig.ConfigBase.Translation["ScanImport01.SourceMaterialNotDefined"]);
    }

    // legacy alias to support older work parameter files
    public class MaterialLegacyAliasForXml : Material
    {
        /// <summary>
        /// Lets items named "Material" deserialize into the Materials list.
        /// </summary>
        public MaterialLegacyAliasForXml() : base() { }
    }

}
