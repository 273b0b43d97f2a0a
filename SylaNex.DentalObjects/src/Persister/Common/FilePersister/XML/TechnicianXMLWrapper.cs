/*
 * Exposes a wrapped Technician's id and names as XML elements for serialization. Setters discard
 * their values, so the technician is never filled from XML.
 */
using SylaNex.DataAccess.Model;

using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML;

/// <summary>
/// A .NET object wrapper around a SylaNex XML project file which implements {@link Technician}
/// </summary>
[XmlRoot("Technician")]
public class TechnicianXMLWrapper
{
    /// <summary>
    /// This property is private, so the XML serializer does not write it; only the public
    /// properties below appear in the output.
    /// </summary>
    Technician TechnicianInstance { get; set; }

    [XmlElement(ElementName = "TechnicianId")]
    public int? TechnicianId
    {
        get
        {
            // Null here makes TechnicianIdSpecified false, so the TechnicianId element is omitted.
            // An id of 0 is still written.
            if (TechnicianInstance == null)
            {
                return null;
            }
            return TechnicianInstance.TechnicianId;
        }
        set { }
    }

    [XmlIgnore]
    public bool TechnicianIdSpecified
    {
        get { return TechnicianId != null; }
        set { }
    }

    [XmlElement(ElementName = "TechnicianName")]
    public string TechnicianName
    {
        get
        {
            // A missing technician gives empty strings, so both name elements are still written,
            // empty.
            if (TechnicianInstance == null)
                return "";
            return TechnicianInstance.LastName;
        }
        set { }
    }

    [XmlElement(ElementName = "TechnicianFirstName")]
    public string TechnicianFirstName
    {
        get
        {
            if (TechnicianInstance == null)
                return "";
            return TechnicianInstance.FirstName;
        }
        set { }
    }

    /// <summary>
    /// Empty constructor
    /// </summary>
    public TechnicianXMLWrapper()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="technician">the DentalTechnician to wrap</param>
    public TechnicianXMLWrapper(Technician technician)
    {
        // Stored without a null check.
        TechnicianInstance = technician;
    }
}
