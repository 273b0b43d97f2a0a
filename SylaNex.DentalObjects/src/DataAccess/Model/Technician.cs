/*
 * Describes a technician whose identity is its composite Id, with a name display that drops the
 * separator when one part is missing.
 */
namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// A technician of a laboratory (table technicians). TechnicianId 0 asks TechnicianDAO.Save
    /// for the next free id.
    /// </summary>
    public class Technician
    {
        public Technician() { }

        public Technician(string firstName, string lastName)
        {
            FirstName = firstName;
            LastName = lastName;
        }

        public TechnicianIdentifier Id { get; set; }

        public int TechnicianId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public Laboratory Laboratory { get; set; }

        public override bool Equals(object obj)
        {
            // Without an Id a technician equals only itself, even when another has the same names.
            return ReferenceEquals(this, obj) || obj is Technician other && Id != null && Id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            return Id == null ? base.GetHashCode() : Id.GetHashCode();
        }

        public override string ToString()
        {
            // With LastName "Smith" and no FirstName, "Smith, " trims to "Smith"; with only
            // FirstName "Ann", ", Ann" becomes "Ann".
            return (LastName + ", " + FirstName).Trim().Trim(',').Trim();
        }
    }
}
