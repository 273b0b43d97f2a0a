namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// Composite key of a patient: patient ids are numbered per practice of a laboratory.
    /// </summary>
    public class PatientIdentifier
    {
        public int LaboratoryId { get; set; }

        public int PracticeId { get; set; }

        public int PatientId { get; set; }

        public override bool Equals(object obj)
        {
            return obj is PatientIdentifier other && other.LaboratoryId == LaboratoryId
                   && other.PracticeId == PracticeId && other.PatientId == PatientId;
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(LaboratoryId, PracticeId, PatientId);
        }
    }
}
