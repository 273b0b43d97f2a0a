/*
 * Selects between the two tabs, Preview and Fileview.
 */
namespace SylaNex
{
    public enum DataAndStatusTabs { Preview, Fileview }
}
