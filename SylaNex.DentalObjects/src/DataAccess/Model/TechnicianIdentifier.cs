/*
 * Holds the two-part key of a technician with value equality, which Technician.Equals and
 * GetHashCode rely on.
 */
namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// Composite key of a technician: technician ids are numbered per laboratory.
    /// </summary>
    public class TechnicianIdentifier
    {
        public TechnicianIdentifier() { }

        public TechnicianIdentifier(int laboratoryId, int technicianId)
        {
            LaboratoryId = laboratoryId;
            TechnicianId = technicianId;
        }

        public int LaboratoryId { get; set; }

        public int TechnicianId { get; set; }

        public override bool Equals(object obj)
        {
            return obj is TechnicianIdentifier other && other.LaboratoryId == LaboratoryId && other.TechnicianId == TechnicianId;
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, so equal keys hash alike; changing
            // a field of a key already held in a hash set changes its hash.
            return System.HashCode.Combine(LaboratoryId, TechnicianId);
        }
    }
}
