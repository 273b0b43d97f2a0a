/*
 * Material parameter sort orders: global short name, or type then short name.
 */
namespace SylaNex
{
    public enum MaterialParamSortOrder
    {
        GlobalShortName, ParamTypeThenShortName
    };
}
