/*
 * Lets exceptions of any concrete type expose a DentalProjectLoaderError code.
 */
namespace SylaNex.Persister.Loader
{
    public interface IDentalProjectLoaderException
    {
        DentalProjectLoaderError Code { get; }
    }
}
