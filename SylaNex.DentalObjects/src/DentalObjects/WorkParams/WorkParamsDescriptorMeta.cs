namespace SylaNex.DentalObjects.WorkParams
{
    /// <summary>
    /// What a work-parameters uri tells about its definition set: the history id that names it
    /// over its versions, and where it comes from.
    /// </summary>
    public abstract class WorkParamsDescriptorMeta
    {
        public string HistoryId { get; set; }
    }

    /// <summary>A definition set from a local file.</summary>
    public class WorkPamsDescriptorLocalMeta : WorkParamsDescriptorMeta
    {
        public string Description { get; set; }
    }

    /// <summary>A definition set shared by a DentalShare user.</summary>
    public class WorkParamsDescriptorDentalShareMeta : WorkParamsDescriptorMeta
    {
        public string Username { get; set; }
        public string Description { get; set; }
    }
}
