using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using solverenScanManager;
using SylaNex.DentalObjects.Utils.Math;
using WPFToothSelectionControlv2.Utils.ToothNumbering;

namespace SylaNex.Import.iTero.Model
{
    /// <summary>
    /// An RX file read into memory: the order (TreatmentData), the id tables it uses
    /// (WorkParams), the exported files, scan bodies and the transforms between the scans.
    /// </summary>
    [XmlRoot("iTeroProject")]
    public class iTeroProject
    {
        [XmlAttribute]
        public string ExportFormatVersion { get; set; }

        public TreatmentData TreatmentData { get; set; }

        [XmlElement("WorkParams")]
        public iTeroWorkParams WorkParamsDB { get; set; }

        [XmlArray("Files")]
        [XmlArrayItem("Object")]
        public List<FileObject> Files { get; set; } = new List<FileObject>();

        [XmlArray("ScanBodyInfos")]
        [XmlArrayItem("ScanBodyInfo")]
        public List<ScanBodyInfo> ScanBodyInfos { get; set; }

        [XmlArray("Transforms")]
        [XmlArrayItem("Transform")]
        public List<string> ActualUsedTransformsString { get; set; }

        [XmlIgnore]
        public List<Matrix4> ActualUsedTransforms { get; set; }

        /// <summary>Full name of the RX file.</summary>
        [XmlIgnore]
        public string ProjectFullName { get; set; }

        [XmlIgnore]
        public string ProjectPath => Path.GetDirectoryName(ProjectFullName);

        [XmlIgnore]
        public string ProjectFileName => Path.GetFileName(ProjectFullName);

        /// <summary>Lowest index among the indexed files; null when no file has one.</summary>
        public int? GetMinIndex()
        {
            return Files.Where(f => f.Index.HasValue).Select(f => f.Index).Min();
        }

        public IList<FileObject> GetFilesWithIndexOrWithout(int index)
        {
            return Files.Where(f => !f.Index.HasValue || f.Index == index).ToList();
        }

        /// <summary>Both jaws are scanned, so the opposing teeth are antagonists.</summary>
        [XmlIgnore]
        public bool AntagonistsRequired => HasFile("Jaw", Jaws.Upper) && HasFile("Jaw", Jaws.Lower);

        /// <summary>
        /// True when the jaw holds no tooth with work, only missing or skipped ones (or none).
        /// </summary>
        public bool OnlyMissingOrSkippedRecoInJaw(Jaws jaw)
        {
            return (TreatmentData?.Teeth ?? new List<Tooth>())
                .Where(t => ToothNumberingUtil.GetJawForTooth(ADAToothNumbering.ADA2FDI(t.AdaId.ToString())) == jaw)
                .All(t => t.RestorationType == RestorationType.Missing.Id || t.RestorationType == RestorationType.MissingEdentulousSpace.Id || t.RestorationType == RestorationType.MissingNoSpace.Id
                          || t.TypeInBridge == ToothInBridgeType.Skipped.Id);
        }

        public bool IsPreopRequired(Jaws jaw) => IsPreopScanAvail(jaw);

        public bool IsPreopScanAvail(Jaws jaw) => HasFile("PreTreatment_Jaw", jaw);

        public bool IsScanAbutmentScanAvail(Jaws jaw) => HasFile("ScanAbutment_Jaw", jaw);

        public bool IsEmergenceProfileScanAvail(Jaws jaw) => HasFile("EmergenceProfile_Jaw", jaw);

        public bool IsImplantBased(int adaId)
        {
            Tooth tooth = TreatmentData?.GetToothByADAId(adaId);
            return tooth != null && (tooth.RestorationType == RestorationType.ImplantBased.Id || tooth.ImplantType > 0);
        }

        private bool HasFile(string subType, Jaws jaw)
        {
            return Files.Any(f => "Surface".Equals(f.ObjectType, StringComparison.InvariantCultureIgnoreCase)
                                  && subType.Equals(f.SubType, StringComparison.InvariantCultureIgnoreCase)
                                  && jaw.ToString().Equals(f.JawType, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
