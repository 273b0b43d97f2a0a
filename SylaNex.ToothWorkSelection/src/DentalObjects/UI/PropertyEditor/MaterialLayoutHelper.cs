using System.Linq;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model;

namespace SylaNex.DentalObjects.UI.PropertyEditor
{
    /// <summary>
    /// The tile layout of the material list: the user's layout for this material configuration
    /// (ApplicationSettings.MaterialConfigLayoutInfos, by the configuration's HistoryId) unless
    /// ignored, else the one the configuration carries, else the defaults of MaterialListLayout.
    /// A zero column count or row height counts as unset.
    /// </summary>
    public class MaterialLayoutHelper
    {
        private readonly MaterialConfigLayoutInfo _userLayout;
        private readonly MaterialConfigLayoutInfo _configLayout;

        public MaterialLayoutHelper(WorkParamsInfo wpInfo)
        {
            if (wpInfo != null)
            {
                _userLayout = Config.ApplicationSettings.MaterialConfigLayoutInfos?.FirstOrDefault(l => l.Id == wpInfo.HistoryId);
                _configLayout = wpInfo.GetMaterialConfigLayoutInfo();
            }
        }

        /// <summary>
        /// True when a layout sets the show-name flag, which then is to be followed even where the
        /// material tiles get narrow.
        /// </summary>
        public bool EnforceShowMaterialNameFlagUsage => _userLayout != null || _configLayout != null;

        private MaterialConfigLayoutInfo Layout(bool ignoreUserLayout) => (ignoreUserLayout ? null : _userLayout) ?? _configLayout;

        public uint GetColumns(bool ignoreUserLayout)
        {
            uint columns = Layout(ignoreUserLayout)?.Columns ?? 0;
            return columns > 0 ? columns : MaterialListLayout.DefaultColumns;
        }

        public uint GetRowHeight(bool ignoreUserLayout)
        {
            uint height = Layout(ignoreUserLayout)?.RowHeight ?? 0;
            return height > 0 ? height : MaterialListLayout.DefaultRowHeight;
        }

        public bool GetShowMaterialName(bool ignoreUserLayout)
        {
            var layout = Layout(ignoreUserLayout);
            return layout == null ? MaterialListLayout.DefaultShowMaterialName : !layout.HideMaterialName;
        }

        public bool GetShowShadow(bool ignoreUserLayout)
        {
            var layout = Layout(ignoreUserLayout);
            return layout == null ? MaterialListLayout.DefaultShowShadow : layout.ShowShadow;
        }
    }
}
