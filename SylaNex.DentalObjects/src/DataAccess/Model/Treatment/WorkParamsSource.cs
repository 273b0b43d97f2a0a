namespace SylaNex.DataAccess.Model.Treatment
{
    /// <summary>
    /// Same values as SylaNex.WorkParamsSource, but spelled DentalShare. Map between the two by
    /// value.
    /// </summary>
    public enum WorkParamsSource
    {
        Local,
        DentalShare,
    }
}
