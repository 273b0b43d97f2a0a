using System;

namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// A patient of a practice (table patients). PatientId -1 asks PatientDAO.Save for the next
    /// free id in the practice.
    /// </summary>
    public class Patient
    {
        public PatientIdentifier Id { get; set; }

        public int PatientId { get; set; } = -1;

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Carried by the project files only; the database has no column for it.
        /// </summary>
        public Guid? PatientGuid { get; set; }

        public Practice Practice { get; set; }

        /// <summary>
        /// Display name, "Last, First".
        /// </summary>
        public string Name
        {
            get { return (LastName + ", " + FirstName).Trim().Trim(',').Trim(); }
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is Patient other && Id != null && Id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            return Id == null ? base.GetHashCode() : Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
