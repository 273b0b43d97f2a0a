/*
 * Parameter sort orders: global short name, type then short name, or type then DB.
 */
namespace SylaNex {
    public enum TothWorkParamSortOrder {
        GlobalShortName,
        ParamTypeThenShortName,
        ParamTypeThenDB
    }
}
