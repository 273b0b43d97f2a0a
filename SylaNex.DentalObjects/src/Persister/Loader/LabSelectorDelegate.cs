/*
 * Callback that chooses a Laboratory from a project's import information.
 */
using SylaNex.DataAccess.Model;
namespace SylaNex.Persister.Loader
{
    public delegate Laboratory LabSelectorDelegate(IDentalProjectImportInfos importInfos);
}
