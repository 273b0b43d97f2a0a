/*
 * Holds the two-part key of a practice and gives it value equality, so Practice.Equals and
 * GetHashCode compare practices by laboratory and practice id together.
 */
namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// Composite key of a practice: practice ids are numbered per laboratory.
    /// </summary>
    public class PracticeIdentifier
    {
        public PracticeIdentifier() { }

        public PracticeIdentifier(int laboratoryId, int practiceId)
        {
            LaboratoryId = laboratoryId;
            PracticeId = practiceId;
        }

        public int LaboratoryId { get; set; }

        public int PracticeId { get; set; }

        public override bool Equals(object obj)
        {
            // Both parts must match: (1, 5) and (2, 5) differ, since practice 5 can exist in each
            // laboratory.
            return obj is PracticeIdentifier other && other.LaboratoryId == LaboratoryId && other.PracticeId == PracticeId;
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(LaboratoryId, PracticeId);
        }
    }
}
