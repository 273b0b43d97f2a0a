using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DentalConfig.RxForm.JsonSerialization.Model
{
    /// <summary>
    /// An orthodontic prescription (Rx form) as JSON, and the text it was read from.
    /// </summary>
    public class RxFormRoot
    {
        public ExoArtRx ExoArtRx { get; set; }

        [JsonIgnore]
        public string OriginalJsonString { get; set; }

        /// <summary> Reads the prescription; enum values are given by name (any case). </summary>
        public static RxFormRoot Parse(string json)
        {
            var root = JsonConvert.DeserializeObject<RxFormRoot>(json, new StringEnumConverter());
            root.OriginalJsonString = json;
            return root;
        }
    }

    public class ExoArtRx
    {
        public DateTime? Created { get; set; }

        public RxGeneral General { get; set; }

        public RxJaw Jaw { get; set; } = new RxJaw();

        public RxPatient Patient { get; set; } = new RxPatient();
    }

    public class RxGeneral
    {
        public ArchType Arch { get; set; }

        public VideoSelection Video { get; set; }

        public string ToothShade { get; set; }

        public string PlannedRestorativeMaterial { get; set; }
    }

    /// <summary> The teeth of each jaw by FDI number. </summary>
    public class RxJaw
    {
        public Dictionary<int, RxTooth> Upper { get; set; } = new Dictionary<int, RxTooth>();

        public Dictionary<int, RxTooth> Lower { get; set; } = new Dictionary<int, RxTooth>();
    }

    public class RxPatient
    {
        public DateTime? DateOfBirth { get; set; }
    }

    public class RxTooth
    {
        public ToothIntegrity ToothIntegrity { get; set; }

        public bool Extracted { get; set; }

        public bool Unmovable { get; set; }

        public bool Attachment { get; set; }

        public bool Crown { get; set; }

        public bool Veneer { get; set; }
    }

    /// <summary> The state of a tooth; a temporary is a planned tooth, a pontic a planned pontic. </summary>
    public enum ToothIntegrity
    {
        HealthyTooth,
        PreviouslyReconstructedTooth,
        SmilePlanningPontic,
        MissingTooth,
        SmilePlanningTooth,
        Temporary = SmilePlanningTooth,
        Pontic = SmilePlanningPontic,
        Missing = MissingTooth
    }

    public enum ArchType
    {
        None,
        Complete,
        UpperOnly,
        LowerOnly
    }

    public enum VideoSelection
    {
        none,
        request_initial_plan,
        request_alignment_plan,
        request_initial_plan_and_alignment_plan
    }
}
