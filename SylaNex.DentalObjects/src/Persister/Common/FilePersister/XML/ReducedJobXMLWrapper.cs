using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects;

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML;

/// <summary>
/// A .NET object wrapper around a SylaNex XML project file which implements {@link IJobXMLWrapper}
/// </summary>
[XmlRoot("Treatment")]
public class ReducedJobXMLWrapper : IJobXMLWrapper
{
    /// <summary>
    /// Gets and sets the <see cref="IJobXMLWrapper.Notes"/> field.
    /// </summary>
    [XmlElement(ElementName = "Notes")]
    public string Notes
    {
        // Writes the same "Treatment" root with only a subset of elements. The constructor creates
        // no Treatment, so TreatmentInstance must be set before Notes or ProjectGUID are used.
        // Only the list properties below check it for null.
        get
        {
            return TreatmentInstance.Notes;
        }
        set
        {
            TreatmentInstance.Notes = value;
        }
    }

    /// <summary>
    /// Gets and sets the <see cref="IJobXMLWrapper.ProjectGUID"/>
    /// </summary>
    [XmlElement("ProjectGUID")]
    public Guid? ProjectGUID
    {
        // There is no ProjectGUIDSpecified here, so a null GUID is written as a nil element rather
        // than omitted.
        get
        {
            return TreatmentInstance.ProjectGUID;
        }
        set
        {
            TreatmentInstance.ProjectGUID = value;
        }
    }

    [XmlArray("Teeth"), XmlArrayItem("Tooth")]
    public List<ToothWorkXMLWrapper> ToothListArray
    {
        get
        {
            List<ToothWorkXMLWrapper> wrapperList = new List<ToothWorkXMLWrapper>();
            // Built fresh on every get, so the setter is never needed to keep changes.
            if (TreatmentInstance != null)
            {
                foreach (ToothWork toothWork in TreatmentInstance.ToothList)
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

    [XmlElement("CustomInfoField")]
    public List<ValuedJobCustomInfoField> JobCustomInfoField
    {
        get
        {
            // A null list writes no CustomInfoField elements.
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
    /// the wrapped treatment instance
    /// </summary>
    [XmlIgnore]
    public Treatment TreatmentInstance { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public ReducedJobXMLWrapper()
    {
    }
}
