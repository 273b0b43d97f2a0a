namespace SylaNex.DataAccess.Model.Treatment
{
    /// <summary>
    /// The value of a job custom info field (JobCustomInfoField short name) of a treatment.
    /// </summary>
    public class ValuedJobCustomInfoField
    {
        public string FieldId { get; set; }

        public string Value { get; set; }
    }
}
