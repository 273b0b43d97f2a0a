/*
 * Exposes a wrapped Practice's id, name and email as XML elements for serialization. All setters
 * are empty, so reading XML back sets nothing. Whether the email is written depends only on an
 * application setting.
 */
using SylaNex.DataAccess.Model;

using DentalConfig;

using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML;

/// <summary>
/// A .NET object wrapper around a SylaNex XML project file which implements {@link Practice}
/// </summary>
[XmlRoot("Practice")]
public class PracticeXMLWrapper
{
    [XmlElement(ElementName = "PracticeId")]
    public int? PracticeId
    {
        get
        {
            // Unlike the patient wrapper, an id of 0 is still written. Only a missing practice
            // yields null, which makes PracticeIdSpecified false and drops the element.
            if (PracticeInstance == null)
            {
                return null;
            }
            return PracticeInstance.PracticeId;
        }
        set { }
    }

    [XmlIgnore]
    public bool PracticeIdSpecified
    {
        get { return PracticeId != null; }
        set { }
    }

    [XmlElement(ElementName = "PracticeName")]
    public string PracticeName
    {
        get
        {
            if (PracticeInstance == null)
                return "";
            return PracticeInstance.PracticeName;
        }
        set { }
    }

    [XmlElement(ElementName = "PracticeEmail")]
    public string PracticeEmail
    {
        get
        {
            // A missing practice gives an empty string, so the element can still appear, empty.
            if (PracticeInstance == null)
                return "";
            return PracticeInstance.EMail;
        }
        set { }
    }

    [XmlIgnore]
    public bool PracticeEmailSpecified
    {
        get
        {
            // This checks only the setting, not the practice. With the setting on and no practice,
            // an empty PracticeEmail element is written.
            return Config.ApplicationSettings.PracticeEmailStoreToProjectFile;
        }
    }

    /// <summary>
    /// the wrapped DentalPractice instance
    /// </summary>
    Practice PracticeInstance { get; set; }

    /// <summary>
    /// Empty constructor
    /// </summary>
    public PracticeXMLWrapper()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="practice"></param>
    public PracticeXMLWrapper(Practice practice)
    {
        // A null practice is accepted and acts like the empty constructor.
        PracticeInstance = practice;
    }
}
