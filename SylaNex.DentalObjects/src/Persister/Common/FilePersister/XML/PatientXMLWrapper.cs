/*
 * Exposes a wrapped Patient's id, GUID, names and birth date as XML elements when the wrapper is
 * serialized. Every setter discards its value, so deserializing does not fill the wrapped patient.
 * Each Specified property returns false when its value is null, and the XML serializer then omits
 * that element.
 */
using SylaNex.DataAccess.Model;

using System;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML;

/// <summary>
/// A .NET object wrapper around a SylaNex XML project file which implements <see cref="Patient"/>
/// </summary>
[XmlRoot("Patient")]
public class PatientXMLWrapper
{
    [XmlElement(ElementName = "PatientId")]
    public int? PatientId
    {
        get
        {
            // An id of 0 is treated like a missing patient. Returning null makes
            // PatientIdSpecified false, so a patient with PatientId 0 writes no PatientId element
            // at all.
            if ((PatientInstance == null) || (PatientInstance.PatientId == 0))
            {
                return null;
            }
            return PatientInstance.PatientId;
        }
        set { }
    }

    [XmlIgnore]
    public bool PatientIdSpecified
    {
        get { return PatientId != null; }
        set { }
    }

    /// <summary>
    /// Without an XmlElement attribute, the element takes the property's own name, PatientGuid.
    /// </summary>
    public Guid? PatientGuid
    {
        get
        {
            if (PatientInstance == null)
            {
                return null;
            }
            return PatientInstance.PatientGuid;
        }
        set { }
    }

    [XmlIgnore]
    public bool PatientGuidSpecified
    {
        get { return PatientGuid != null; }
        set { }
    }

    [XmlElement(ElementName = "PatientName")]
    public string PatientName
    {
        get
        {
            // A missing patient gives an empty string rather than null, so an empty PatientName
            // element is still written; PatientFirstName behaves the same way.
            if (PatientInstance == null)
                return "";
            return PatientInstance.LastName;
        }
        set { }
    }

    [XmlElement(ElementName = "PatientFirstName")]
    public string PatientFirstName
    {
        get
        {
            if (PatientInstance == null)
                return "";
            return PatientInstance.FirstName;
        }
        set { }
    }

    [XmlElement(ElementName = "PatientDateOfBirth")]
    public DateTime? PatientDateOfBirth
    {
        get
        {
            // Null here makes PatientDateOfBirthSpecified false, so the element is dropped when
            // there is no patient.
            if (PatientInstance == null)
                return null;
            return PatientInstance.DateOfBirth;
        }
        set { }
    }

    [XmlIgnore]
    public bool PatientDateOfBirthSpecified
    {
        get { return PatientDateOfBirth != null; }
        set { }
    }

    /// <summary>
    /// the wrapped Patient instance
    /// </summary>
    Patient PatientInstance { get; set; }

    /// <summary>
    /// Empty constructor
    /// </summary>
    public PatientXMLWrapper()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="patient"></param>
    public PatientXMLWrapper(Patient patient)
    {
        // The patient is stored without a null check; null gives the same output as the empty
        // constructor.
        PatientInstance = patient;
    }
}
