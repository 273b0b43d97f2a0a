using DentalConfig;
using DentalConfig.Utils;

using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML;

/// <summary>
/// A .NET object wrapper around a SylaNex XML project file which implements {@link IJobXMLWrapper}
/// </summary>
[XmlRoot("Treatment")]
public class DefaultJobXMLWrapper : IJobXMLWrapper
{
    /// <summary>
    /// Always written, because there is no DateTimeSpecified.
    /// </summary>
    [XmlElement(ElementName = "DateTime")]
    public DateTime DateTime
    {
        get
        {
            return TreatmentInstance.Date;
        }
        set
        {
            TreatmentInstance.Date = value;
        }
    }


    [XmlElement(ElementName = "DueDate")]
    public DateTime DueDate
    {
        get
        {
            // A missing due date reads as DateTime.MinValue, but DueDateSpecified then suppresses
            // the element.
            return TreatmentInstance.DueDate.GetValueOrDefault();
        }
        set
        {
            TreatmentInstance.DueDate = value;
        }
    }

    /// <summary>
    /// XmlSerializer writes DueDate only while this is true. It is read-only, so the property is
    /// not itself serialized and reading a file never sets it.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool DueDateSpecified
    {
        get
        {
            return TreatmentInstance.DueDate.HasValue;
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="IJobXMLWrapper.DueDateResolution"/> field.
    /// </summary>
    [XmlElement(ElementName = "DueDateResolution")]
    public DueDateResolution DueDateResolution
    {
        get
        {
            return TreatmentInstance.DueDateResolution;
        }
        set
        {
            TreatmentInstance.DueDateResolution = value;
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool DueDateResolutionSpecified
    {
        get
        {
            // Tied to DueDate rather than to the resolution, so the resolution is written only
            // together with a due date.
            return TreatmentInstance.DueDate.HasValue;
        }
    }

    [XmlElement(ElementName = "TrayNo")]
    public long TrayNo
    {
        get
        {
            return TreatmentInstance.TrayNo;
        }
        set
        {
            TreatmentInstance.TrayNo = value;
        }
    }

    /// <summary>
    /// only described trayNo index if requested, trayNo could be -1 but if there,
    /// dont write it, otherwise Jobview will not recoginze tray ATTENTION also
    /// dont write if not requested.
    /// </summary>
    [XmlIgnore]
    public bool TrayNoSpecified
    {
        get
        {
            // Only 0 is suppressed. For example, 3 and -1 are both written, while 0 is written
            // only when ForceWriteDefaultTrayNo is set.
            return TreatmentInstance.TrayNo != 0 || ForceWriteDefaultTrayNo;
        }
    }

    /// <summary>
    /// A per-write switch that never appears in the file.
    /// </summary>
    [XmlIgnore]
    public bool ForceWriteDefaultTrayNo { get; set; }

    /// <summary>
    /// Gets and sets the <see cref="IJobXMLWrapper.Notes"/> field.
    /// </summary>
    [XmlElement(ElementName = "Notes")]
    public string Notes
    {
        get
        {
            return TreatmentInstance.Notes;
        }
        set
        {
            TreatmentInstance.Notes = value;
        }
    }

    [XmlElement(ElementName = "WorkParamsSHA")]
    public string WorkParamsSHA
    {
        get
        {
            return TreatmentInstance.WorkParamsSHA;
        }
        set
        {
            TreatmentInstance.WorkParamsSHA = value;
        }
    }

    [XmlElement(ElementName = "WorkParamsSignature")]
    public string WorkParamsSignature
    {
        get
        {
            // A null signature becomes "", so this element is always present, possibly empty.
            return TreatmentInstance.WorkParamsSignature ?? "";
        }
        set
        {
            TreatmentInstance.WorkParamsSignature = value;
        }
    }

    [XmlElement(ElementName = "WorkParams")]
    public string WorkParams
    {
        get
        {
            // Null when any link in the chain is missing; XmlSerializer then omits the element.
            // Otherwise every 3 bytes become 4 Base64 characters.
            if (TreatmentInstance.WorkParamsInfo?.WorkParamsData?.ContentRaw is null)
            {
                return null;
            }

            return Convert.ToBase64String(TreatmentInstance.WorkParamsInfo.WorkParamsData.ContentRaw);
        }

        set
        {
            // accessor is required for serialization, but WorkParams in base64 format are never read back
        }
    }

    [XmlElement(ElementName = "OrthoRxData")]
    public byte[] OrthoRxData
    {
        get
        {
            return TreatmentInstance.OrthoRxData;
        }
        set
        {
            TreatmentInstance.OrthoRxData = value;
        }
    }

    [XmlIgnore]
    public bool OrthoRxDataSpecified
    {
        get
        {
            // XmlSerializer writes byte[] as Base64. Both a null and a zero-length array omit the
            // element.
            return TreatmentInstance.OrthoRxData != null && (TreatmentInstance.OrthoRxData.Length > 0);
        }
    }

    [XmlElement("ProjectGUID")]
    public Guid? ProjectGUID
    {
        get
        {
            return TreatmentInstance.ProjectGUID;
        }
        set
        {
            TreatmentInstance.ProjectGUID = value;
        }
    }

    [XmlIgnore]
    public bool ProjectGUIDSpecified
    {
        get
        {
            return TreatmentInstance.ProjectGUID.HasValue;
        }
    }

    [XmlElement("ProjectGUIDHistory")]
    public string ProjectGUIDHistory
    {
        get
        {
            return TreatmentInstance.ProjectGuidHistory;
        }
        set
        {
            TreatmentInstance.ProjectGuidHistory = value;
        }
    }

    [XmlIgnore]
    public bool ProjectGUIDHistorySpecified
    {
        get
        {
            return !string.IsNullOrEmpty(TreatmentInstance.ProjectGuidHistory);
        }
    }

    /// <summary>
    /// Gets the Base32 encoded GUID for this project.  Note that this is a read-only field (i.e. setter methods are ignored).
    /// </summary>
    [XmlElement("ProjectUniqueId")]
    public string ProjectUniqueId
    {
        get
        {
            // Derived from the 16 GUID bytes on every read. It is null when there is no GUID, in
            // which case nothing is written.
            return TreatmentInstance.ProjectGUID?.ToByteArray().ToBase32String();
        }

        set
        {
            // dummy setter to allow serialization, value should be stored in ProjectGUID instead
        }
    }

    /// <summary>
    /// Without XmlElement the element is named after the property.
    /// </summary>
    public string ImportedOrderId
    {
        get
        {
            return TreatmentInstance.ImportedOrderId;
        }

        set
        {
            // dummy setter to allow serialization
        }
    }

    [XmlIgnore]
    public bool ImportedOrderIdSpecified
    {
        get
        {
            return !string.IsNullOrEmpty(TreatmentInstance.ImportedOrderId);
        }
    }

    public string ImportedCompanyId
    {
        get
        {
            return TreatmentInstance.ImportedCompanyId;
        }

        set
        {
            // dummy setter to allow serialization
        }
    }

    [XmlIgnore]
    public bool ImportedCompanyIdSpecified
    {
        get
        {
            return !string.IsNullOrEmpty(TreatmentInstance.ImportedCompanyId);
        }
    }

    public string ImportedFromDevice
    {
        get
        {
            if (string.IsNullOrEmpty(TreatmentInstance.ImportedOrderId))
            {
                return null;
            }

            // Only the text before the first separator is used. An id without a separator passes
            // through whole as items[0].
            var items = TreatmentInstance.ImportedOrderId.Split(new[] { ImportHelper.InternalOrderIdSeparator }, StringSplitOptions.None);
            return items.Length >= 1 ? ImportHelper.GetDeviceNameFromImportId(items[0]) : null;
        }

        set
        {
            // dummy setter to allow serialization, value is always derived from ImportedOrderId
        }
    }

    [XmlIgnore]
    public bool ImportedFromDeviceSpecified
    {
        get
        {
            // Repeats the split and lookup of the getter on every check.
            return ImportedFromDevice != null;
        }
    }

    [XmlArray("Teeth"), XmlArrayItem("Tooth")]
    public List<ToothWorkXMLWrapper> ToothListArray
    {
        get
        {
            // Built fresh on every get, so changes to the returned list never reach the treatment.
            // ToothList must not be null here.
            var wrapperList = new List<ToothWorkXMLWrapper>();
            if (TreatmentInstance != null)
            {
                foreach (var toothWork in TreatmentInstance.ToothList)
                {
                    var wrapper = TextualToothWorkXMLWrapper.GetWrapper(toothWork);
                    wrapperList.Add(wrapper);
                }
            }
            return wrapperList;
        }
        set
        {  // accessor is required for serialization, but ToothListArray should never be read from
            // .dentalproject files
        }
    }

    /// <summary>
    /// Each field becomes a repeated CustomInfoField element directly under Treatment, with no
    /// wrapping element. A null list writes nothing.
    /// </summary>
    [XmlElement("CustomInfoField")]
    public List<ValuedJobCustomInfoField> JobCustomInfoField
    {
        get
        {
            if (TreatmentInstance == null || TreatmentInstance.CustomInfoFieldList == null)
            {
                return null;
            }
            return new List<ValuedJobCustomInfoField>(TreatmentInstance.CustomInfoFieldList);
        }
        set
        {
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="IJobXMLWrapper.LoggedInUserHashWhoCreatedTheCase"/>
    /// </summary>
    /// <value>
    /// Dependent on the Config.ApplicationSettings.StoreUserHashesToDentalProject
    ///  property returns null or the hash of the users name at project creation time.
    /// </value>
    public string LoggedInUserHashWhoCreatedTheCase
    {
        get
        {
            // The setting gates writing only. The setter always stores, so hashes read from a file
            // are kept even while the setting is off.
            if (Config.ApplicationSettings.StoreUserHashesToDentalProject)
                return TreatmentInstance.LoggedInUserHashWhoCreatedTheCase;
            else
                return null;
        }
        set
        {
            TreatmentInstance.LoggedInUserHashWhoCreatedTheCase = value;
        }
    }

    [XmlIgnore]
    public bool LoggedInUserHashWhoCreatedTheCaseSpecified
    {
        get
        {
            // Requires both the setting and a non-empty hash.
            return Config.ApplicationSettings.StoreUserHashesToDentalProject && !string.IsNullOrEmpty(TreatmentInstance.LoggedInUserHashWhoCreatedTheCase);
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="IJobXMLWrapper.LoggedInUserHashWhoLastSavedTheCase"/>
    /// </summary>
    /// <value>
    /// Dependent on the Config.ApplicationSettings.StoreUserHashesToDentalProject
    ///  property returns null or the hash of the users name at project last save time.
    /// </value>
    public string LoggedInUserHashWhoLastSavedTheCase
    {
        get
        {
            if (Config.ApplicationSettings.StoreUserHashesToDentalProject)
                return TreatmentInstance.LoggedInUserHashWhoLastSavedTheCase;
            else
                return null;
        }
        set
        {
            TreatmentInstance.LoggedInUserHashWhoLastSavedTheCase = value;
        }
    }

    [XmlIgnore]
    public bool LoggedInUserHashWhoLastSavedTheCaseSpecified
    {
        get
        {
            return Config.ApplicationSettings.StoreUserHashesToDentalProject && !string.IsNullOrEmpty(TreatmentInstance.LoggedInUserHashWhoLastSavedTheCase);
        }
    }

    /// <summary>
    /// the wrapped treatment instance
    /// </summary>
    [XmlIgnore]
    public Treatment TreatmentInstance { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="treatment"></param>
    public DefaultJobXMLWrapper(Treatment treatment)
    {
        TreatmentInstance = treatment;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public DefaultJobXMLWrapper()
    {
        // The serializer uses this constructor; the fresh Treatment gives the property setters a
        // target while a file is read.
        TreatmentInstance = new Treatment();
    }
}
