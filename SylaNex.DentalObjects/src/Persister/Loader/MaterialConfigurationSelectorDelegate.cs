/*
 * Parameterless callback that supplies a WorkParamsInfo as the material configuration.
 */
using SylaNex.DataAccess.Model;
namespace SylaNex.Persister.Loader
{
    public delegate WorkParamsInfo MaterialConfigurationSelectorDelegate();
}
