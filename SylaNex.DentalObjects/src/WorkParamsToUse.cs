/*
 * Pairs a work-parameter source with an optional hash string that may be null.
 */
namespace SylaNex
{
    public class WorkParamsToUse
    {
        public WorkParamsSource Source { get; set; }
        public string? Hash { get; set; }
    }
}
