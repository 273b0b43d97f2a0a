using System.Collections.Generic;
using SylaNex.Utils.BitMasking;

namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// A client practice of a laboratory (table clients). PracticeId 0 asks PracticeDAO.Save for
    /// the next free id in the laboratory.
    /// </summary>
    public class Practice
    {
        private readonly Bitmask _flags = new PracticeBitmask();

        public Practice() { }

        /// <summary>
        /// Builds a practice from one row of the SQL form of "From Practice p left join fetch
        /// p.AllowedImportedIds" (PracticeResultTransformer): the clients columns, the join table
        /// key and one allowed imported id.
        /// </summary>
        public Practice(int laboratoryId, int practiceId, string name, string language, string country, string city,
                        string zip, string street, string email, long flags, int? importedIdsLaboratoryId,
                        int? importedIdsPracticeId, string allowedImportedId)
        {
            Id = new PracticeIdentifier(laboratoryId, practiceId);
            PracticeId = practiceId;
            PracticeName = name;
            PracticeLanguage = language;
            PracticeAddress = new Address(country, city, zip, street);
            EMail = email;
            Flags = flags;
            if (allowedImportedId != null)
            {
                AllowedImportedIds.Add(allowedImportedId);
            }
        }

        public PracticeIdentifier Id { get; set; }

        public int PracticeId { get; set; }

        public string PracticeName { get; set; }

        public string PracticeLanguage { get; set; }

        public Address PracticeAddress { get; set; } = new Address();

        public string EMail { get; set; }

        public Laboratory Laboratory { get; set; }

        private long Flags
        {
            get { return _flags.Value; }
            set { _flags.Value = value; }
        }

        public bool IsDataCompletionRequired
        {
            get { return _flags.IsOn(PracticeBitmask.DataCompletionRequired); }
            set
            {
                if (value) _flags.SetOn(PracticeBitmask.DataCompletionRequired);
                else _flags.SetOff(PracticeBitmask.DataCompletionRequired);
            }
        }

        /// <summary>
        /// Ids of imports (e.g. a scanner's practice id) that are tied to this practice.
        /// </summary>
        public IList<string> AllowedImportedIds { get; set; } = new List<string>();

        public IList<Patient> PatientList { get; set; } = new List<Patient>();

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is Practice other && Id != null && Id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            return Id == null ? base.GetHashCode() : Id.GetHashCode();
        }

        public override string ToString()
        {
            return PracticeName;
        }
    }
}
