/*
 * Settings for one custom job info field, identified by ShortName: whether it is required, whether
 * entries are kept as history and how many, and whether the last entry becomes the default.
 * Description comes from a TranslatableProperty whose key is built from ShortName.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SylaNex.DentalObjects.Model;

namespace SylaNex.Base.WorkParameters.Model.Treatment
{
    public class JobCustomInfoField
    {
        public JobCustomInfoField()
        {
            // The lambdas read ShortName when invoked, not here, so a ShortName set after
            // construction is used. For "Shade" the key is "Shade.JobCustomInfoField", and the
            // second lambda supplies "Shade" itself.
            TranslatableDescription = new TranslatableProperty<JobCustomInfoField>(this,
                                                                                   (x) => x.ShortName +
                                                                                          ".JobCustomInfoField",
                                                                                   (x) => x.ShortName
                                          );
        }

        [XmlElement("ShortName")]
        public string ShortName
        {
            get;
            set;
        }

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated backing field. The
        /// property is get-only, so the constructor is its only source.
        /// </summary>
        [field: NonSerialized]
        public TranslatableProperty<JobCustomInfoField> TranslatableDescription
        {
            get;
        }

        public bool IsRequired
        {
            get;
            set;
        }

        public bool KeepHistory
        {
            get;
            set;
        }

        public bool UseLastEnteredAsDefaultValue
        {
            get;
            set;
        }

        public UInt32 HistorySize
        {
            get;
            set;
        }

        public virtual string Description
        {
            get { return TranslatableDescription.Value; }
        }
    }
}
