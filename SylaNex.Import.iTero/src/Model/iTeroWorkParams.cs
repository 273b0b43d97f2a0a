/*
 * Holds the prescription catalogs read from the work-parameter XML, one list per kind, each in an
 * XmlArray whose items are named Type. Materials and ImplantTypes also accept an older item name
 * through alias subtypes. The lookup methods turn numeric ids found elsewhere in a prescription
 * into catalog entries. An id of zero or below returns null without touching the list, a null list
 * returns null, and an id absent from the list returns null. Materials are the exception: -1 maps
 * to a shared not-specified entry, and an unknown id gets a new placeholder entry flagged as
 * missing from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace SylaNex.Import.iTero.Model
{
    public class iTeroWorkParams
    {
        /// <summary>
        /// No list is initialized here, so any of them can be null; the lookups guard with the
        /// null-conditional operator.
        /// </summary>
        [XmlArray("RestorationTypes")]
        [XmlArrayItem("Type")]
        
        public List<RestorationType> RestorationTypes { get; set; }

        [XmlArray("BridgeTypes")]
        [XmlArrayItem("Type")]
        public List<BridgeType> BridgeTypes { get; set; }
        
        [XmlArray("ToothInBridgeTypes")]
        [XmlArrayItem("Type")]
        public List<ToothInBridgeType> ToothInBridgeTypes { get; set; }
        
        /// <summary>
        /// Two item names feed one list: Type gives Material and Material gives
        /// MaterialLegacyAliasForXml, so older files still load. Alias entries compare unequal to
        /// Material instances under the base equality.
        /// </summary>
        [XmlArray("Materials")]
        [XmlArrayItem("Type")]
        [XmlArrayItem("Material", Type= typeof(MaterialLegacyAliasForXml))]
        public List<Material> Materials { get; set; }
        
         /// <summary>
         /// Same scheme as Materials: items named ImplantType become the legacy alias subtype.
         /// </summary>
         [XmlArray("ImplantTypes")]
        [XmlArrayItem("Type")]
        [XmlArrayItem("ImplantType", Type= typeof(ImplantTypeLegacyAliasForXml))]
        public List<ImplantType> ImplantTypes { get; set; }
        
        [XmlArray("Specification")]
        [XmlArrayItem("Type")]
        public List<Specification> Specifications { get; set; }


        [XmlArray("PonticDesign")]
        [XmlArrayItem("Type")]
        public List<PonticDesign> PonticDesigns { get; set; }

        [XmlArray("Procedure")]
        [XmlArrayItem("Type")]
        public List<Procedure> Procedures { get; set; }

        [XmlArray("ProcedureType")]
        [XmlArrayItem("Type")]
        public List<ProcedureType> ProcedureTypes { get; set; }

        [XmlArray("AbutmentType")]
        [XmlArrayItem("Type")]
        public List<AbutmentType> AbutmentTypes { get; set; }

        [XmlArray("ImplantBasedRestoration")]
        [XmlArrayItem("Type")]
        public List<ImplantBasedRestorationType> ImplantBasedRestorationTypes { get; set; }

        // RX: Dentures Specification
        [XmlArray("DentureShadeSystem")]
        [XmlArrayItem("Type")]
        public List<DentureShadeSystem> DentureShadeSystems { get; set; }

        [XmlArray("DentureGingivalShade")]
        [XmlArrayItem("Type")]
        public List<DentureGingivalShade> DentureGingivalShades { get; set; }
        
        [XmlArray("DentureMould")]
        [XmlArrayItem("Type")]
        public List<DentureMould> DentureMoulds { get; set; }

        [XmlArray("DentureStage")]
        [XmlArrayItem("Type")]
        public List<DentureStage> DentureStages { get; set; }

        /// <summary>
        /// Order matters: a null list returns null even for -1, and -1 is checked before the
        /// search. For id 42 absent from the list, the result is a Material named from the
        /// translated missing-name text formatted with 42 and flagged IsMissingInRXMaterialList. Id
        /// 0 also takes that path.
        /// </summary>
        public Material? GetMaterialForMatId(int id)
        {
            if (Materials == null)
                return null;

            if (id == -1)
                return Material.NotSpecifiedMaterial;

            // If ids repeat, the first match wins.
            var matching = Materials.FirstOrDefault(m => m.Id == id);
            if (matching == null)
            {
                matching = new Material(id, DentalConfig.ConfigBase.Translation.StringFormat("ScanImport01.SourceMaterialNameMissing", id))
                {
                    IsMissingInRXMaterialList = true,
                };
            }

            return matching;
        }

        /// <summary>
        /// Zero and negative ids, with -1 meaning not specified, return null before the list is
        /// touched.
        /// </summary>
        public ImplantType? GetImplantTypeForImplantId(int id)
        {
            if (id > 0)
            {
                return ImplantTypes?.FirstOrDefault(r => r.Id == id);
            }
            
            return null;
        }

        public RestorationType? GetRestorationForId(int id)
        {
            // -1 is not specified,
            if (id > 0)
            {
                return RestorationTypes?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public Specification? GetSpecificationForId(int id)
        {
            if (id > 0) {
                return Specifications?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public PonticDesign? GetPonticDesignForId(int id)
        {
            if (id > 0) {
                return PonticDesigns?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public Procedure? GetProcedureForId(int id)
        {
            if (id > 0) {
                return Procedures?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public ProcedureType? GetProcedureTypeForId(int id)
        {
            if (id > 0) {
                return ProcedureTypes?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        /// <summary>
        /// Follows the same guard-then-search pattern as the other lookups: id 0 or -1 gives null,
        /// otherwise the result is the first entry with that Id, or null.
        /// </summary>
        public DentureShadeSystem? GetDentureShadeSystemForId(int id)
        {
            if (id > 0) {
                return DentureShadeSystems?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public DentureMould? GetDentureMouldForId(int id)
        {
            if (id > 0) {
                return DentureMoulds?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public AbutmentType? GetAbutmentTypeForId(int id)
        {
            if (id > 0) {
                return AbutmentTypes?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public ImplantBasedRestorationType? GetImplantBasedRestorationTypeForId(int id)
        {
            if (id > 0) {
                return ImplantBasedRestorationTypes?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public ToothInBridgeType? GetToothInBridgeTypeForId(int id)
        {
            if (id > 0) {
                return ToothInBridgeTypes?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public DentureGingivalShade? GetDentureGingivalShadeForId(int id)
        {
            if (id > 0) {
                return DentureGingivalShades?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }

        public DentureStage? GetDentureStageForId(int id)
        {
            if (id > 0) {
                return DentureStages?.FirstOrDefault(r => r.Id == id);
            }

            return null;
        }
    }
}
