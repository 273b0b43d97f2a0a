/*
 * Internal contract through which a parent accepts a DependentTextParamViewModel child as a
 * dependant.
 */
namespace SylaNex.ToothWorkSelection.ViewModels
{
    internal interface IDependentTextParamParent 
    {
        void AddDependant(DependentTextParamViewModel child);
    }
}
