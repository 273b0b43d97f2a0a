/*
 * Where work parameters come from: local or DentalShare.
 */
namespace SylaNex.DataAccess.Model.Treatment
{
    public enum WorkParamsSource
    {
        Local,
        DentalShare
    }
}
