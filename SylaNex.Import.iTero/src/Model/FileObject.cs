using DentalConfig;
using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using WPFToothSelectionControlv2.Utils.ToothNumbering;

namespace SylaNex.Import.iTero.Model
{
    /// <summary>
    /// One exported file entry. FileNameSylaNex decides from ObjectType, SubType and JawType what
    /// the file is called in the project.
    /// </summary>
    [XmlRoot("Object")]
    public class FileObject
    {
        [XmlAttribute]
        public string? ObjectType
        {
            get;
            set;
        }
        
        [XmlAttribute]
        public string? SubType 
        {
            get;
            set;
        }

        [XmlAttribute("JawId")]
        public string? JawType
        {
            get;
            set;
        }
        
        [XmlAttribute]
        public int AdaId
        {
            get;
            set;
        }

        [XmlAttribute]
        public string? FileName
        {
            get;
            set;
        }

        [XmlAttribute]
        public string? IndexString
        {
            get;
            set;
        }

        /// <summary>
        /// Null when IndexString is empty or not an integer.
        /// </summary>
        [XmlIgnore]
        public int? Index
        {
            get
            {
                if (string.IsNullOrEmpty(IndexString))
                    return null;

                var parsedIndex = 0;
                if (int.TryParse(IndexString, out parsedIndex))
                    return parsedIndex;

                return null;
            }
        }

        // zur Erklärung:
        // "_bite1" im Namen ist das, was man als "Default", "bite1" ( = Kauflaeche) bzw. im GUI immer so angezeigt bekommt.
        // d.h. im GUI für eine Krone zeigt er: [Deckellaeche]   und im Modus Brücke bzw.  [Deckellaeche1] [Deckellaeche2]
        //
        // legt man z.B. in einer .Brücke noch ganz manuell einen Wrap - Hals ab, dann wird dieser mit "_bite2" im Namen 
        // gespeichert. D.h. es kann prinzipiell ein "_bite2", ..3...4, bis 9 geben.
        // Im GUI ist dann entsprechend die nächste Schaltfläche [Deckellaeche2] frei zum Aufspielen.)
        // 
        // _bite1  ist somit der Normalfall, alles _bitex ist der Sonderfall!!
        //
        // dementsprechend muss man den Postfix generieren.
        //
        private static readonly Regex _fileBiteRegex = new Regex("_bite(\\d+)\\.(.*)$", RegexOptions.IgnoreCase);


        /// <summary>
        /// calculates the SylaNex File name based on the iTero filename and some other properties.
        /// </summary>
        /// <param name="projectName"></param>
        /// <param name="iTeroProject"></param>
        /// <param name="copyUnknownExportedObjectsToDestDir"> copies the FileName to the project data if the FileName is chaotic</param>
        /// <returns></returns>
        public FileMapping? FileNameSylaNex(string projectName, iTeroProject iTeroProject, bool copyUnknownExportedObjectsToDestDir)
        {
            // An entry without a file name is never mapped.
            if (FileName == null)
                return null;

            // handle surface
            if ("Surface".Equals(ObjectType, StringComparison.InvariantCultureIgnoreCase))
            {
                var postfix = "";
                // Surface files without a subtype are not mapped.
                if (SubType == null)
                    return null;


                // Stays null when a project name can be derived. Any branch that sets it keeps the
                // exported file name unchanged.
                string? rename = null;
                switch (SubType.ToLowerInvariant())
                {
                    case "jaw":
                        postfix = "";

                        // Example: project "P1", upper jaw, "x_bite2.ply" gives
                        // "P1-upperjaw-bite2-visualization.ply". With "_bite1" it gives
                        // "P1-upperjaw.ply".
                        if ("Upper".Equals(JawType, StringComparison.InvariantCultureIgnoreCase))
                            postfix = "-upperjaw";
                        else if ("Lower".Equals(JawType, StringComparison.InvariantCultureIgnoreCase))
                            postfix = "-lowerjaw";
                        else
                        {
                            rename = FileName;
                        }
                        // Bite 1 is the normal scan and adds no suffix. Any other bite number adds
                        // "-bite<n>-visualization". When the jaw is unknown, the exported name is
                        // kept anyway.
                        var match = _fileBiteRegex.Match(FileName);
                        if (match.Success && match.Groups[1].Value != "1")
                        {
                            postfix = postfix + "-bite" + match.Groups[1].Value + "-visualization";
                        }


                        break;

                    // Dies are named by "-" plus the FDI number of AdaId, e.g. "P1-<FDI>.stl".
                    case "die":
                        // process Implants and preps
                        var tooth = iTeroProject?.TreatmentData?.GetToothByADAId(this.AdaId);
                        if (tooth?.ImplantType != -1)
                        {
                            postfix = "-" + ADAToothNumbering.ADA2FDI(this.AdaId.ToString());
                        }
                        else
                        {
                            postfix = "-" + ADAToothNumbering.ADA2FDI(this.AdaId.ToString());
                        }



                        break;

                    case "pretreatment_jaw":
                        postfix = "";
                        // Upper gives "-upperjaw-situ" and lower "-lowerjaw-situ". Any other jaw
                        // keeps the exported name.
                        if (!GenerateScanFilePostfix(JawType, "situ", out postfix)) {
                            rename = FileName;
                        }
                        break;

                    case "emergenceprofile_jaw":
                        postfix = "";
                        if (!GenerateScanFilePostfix(JawType, "gingiva", out postfix)) {
                           rename = FileName;
                        }
                        break;

                    case "scanabutment_jaw":
                        postfix = "";
                        if (!GenerateScanFilePostfix(JawType, "marker", out postfix)) {
                            rename = FileName;
                        }
                        break;

                    default:
                        rename = FileName;
                        break;
                }

                // The extension comes from the exported name, e.g. "P1" + "-lowerjaw-gingiva" +
                // ".stl".
                if (rename == null)
                    rename = projectName + postfix + new System.IO.FileInfo(FileName ?? "").Extension;

                return new FileMapping()
                {
                    FileNameITero = FileName,
                    FileNameSylaNex = rename
                };
            }
            // handle measurement lines
            else if ("Line".Equals(ObjectType, StringComparison.InvariantCultureIgnoreCase)
                && "Margin".Equals(SubType, StringComparison.InvariantCultureIgnoreCase))
            {
                // Example: project "P1" gives "P1-<FDI>-margin.xyz". The extension is always .xyz,
                // whatever the exported one was.
                var rename = $"{projectName}-{ADAToothNumbering.ADA2FDI(this.AdaId.ToString())}-margin.xyz";

                bool? upperJaw = null;
                // ADA 1 to 16 are upper teeth and 17 to 32 lower. Any other number leaves the jaw
                // null.
                if (this.AdaId >= 1 && this.AdaId <= 16)
                    upperJaw = true;
                else if (this.AdaId >= 17 && this.AdaId <= 32)
                    upperJaw = false;

                return new FileMapping()
                {
                    FileNameITero = FileName,
                    FileNameSylaNex = rename,
                    IsMarginLine = true,
                    ReferToUpperJaw = upperJaw
                };
            }
            else
            {
                // Other object types keep their own name, and only when copying is requested.
                // Otherwise they are not mapped.
                if (copyUnknownExportedObjectsToDestDir)
                    return new FileMapping() { FileNameITero = FileName, FileNameSylaNex = FileName };
                else
                    return null;
            }
        }

        /// <summary>
        /// Matches "Upper" and "Lower" ignoring case. Any other value, including null, returns
        /// false with an empty postfix.
        /// </summary>
        private static bool GenerateScanFilePostfix(string? jawType, string desiredTag, out string postfix)
        {
            if ("Upper".Equals(jawType, StringComparison.InvariantCultureIgnoreCase))
                postfix = $"-{"upperjaw"}-{desiredTag}";
            else if ("Lower".Equals(jawType, StringComparison.InvariantCultureIgnoreCase))
                postfix = $"-{"lowerjaw"}-{desiredTag}";
            else {
                postfix = "";
                return false;
            }
            return true;
        }
       
    }
}
