/*
 * Keeps one material list layout, with Columns, RowHeight, ShowMaterialName and ShowShadow, in
 * DataBase.WorkParameterDB.Materials.MaterialListLayout rather than in a keyed collection. Save
 * copies the four fields onto that single node. GetItem and GetItems copy them back into a new
 * MaterialListLayout, and DeleteItem removes the node. Because only one layout exists, the id and
 * item arguments of the read and delete methods do not select anything.
 */
using SylaNex.Base.WorkParameters.Model.Materials;
using System.Collections.Generic;

namespace SylaNex.Base.WorkParameters.DAO
{
    public class MaterialListLayoutDAOXML : GenericXMLDAO<MaterialListLayout, string>, IMaterialListLayoutDAO
    {
        public override void Save(MaterialListLayout item)
        {
            if (DataBase.WorkParameterDB.Materials == null)
            {
                DataBase.WorkParameterDB.Materials = new MaterialsXML();
            }

            if (DataBase.WorkParameterDB.Materials.MaterialListLayout == null)
            {
                DataBase.WorkParameterDB.Materials.MaterialListLayout = new MaterialsXML.MaterialListLayoutLocalType();
            }

            // The fields are copied, and the parameterless Save() runs, only when the stored
            // node's Equals(item) returns false. Otherwise the call changes nothing.
            if (!DataBase.WorkParameterDB.Materials.MaterialListLayout.Equals(item))
            {
                DataBase.WorkParameterDB.Materials.MaterialListLayout.Columns = item.Columns;
                DataBase.WorkParameterDB.Materials.MaterialListLayout.RowHeight = item.RowHeight;
                DataBase.WorkParameterDB.Materials.MaterialListLayout.ShowMaterialName = item.ShowMaterialName;
                DataBase.WorkParameterDB.Materials.MaterialListLayout.ShowShadow = item.ShowShadow;
                Save();
            }
        }

        /// <summary>
        /// Only the first layout in the list is stored. Later items are ignored, and an empty list
        /// does nothing.
        /// </summary>
        public override void Save(IList<MaterialListLayout> items)
        {
            if (items.Count > 0)
            {
                Save(items[0]);
            }
        }

        /// <summary>
        /// id is ignored: any value returns a copy of the one stored layout, or null when none
        /// exists.
        /// </summary>
        public override MaterialListLayout GetItem(string id)
        {
            if (DataBase.WorkParameterDB.Materials == null ||
                DataBase.WorkParameterDB.Materials.MaterialListLayout == null)
            {
                return null;
            }

            var layout = DataBase.WorkParameterDB.Materials.MaterialListLayout;

            return new MaterialListLayout
            {
                Columns = layout.Columns,
                RowHeight = layout.RowHeight,
                ShowMaterialName = layout.ShowMaterialName,
                ShowShadow = layout.ShowShadow
            };
        }

        public override void DeleteItem(MaterialListLayout item)
        {
            if (DataBase.WorkParameterDB.Materials == null ||
                DataBase.WorkParameterDB.Materials.MaterialListLayout == null)
            {
                return;
            }

            // Clears the whole layout no matter which item was passed. The next Save(item) starts
            // from a new MaterialListLayoutLocalType with none of the old values.
            DataBase.WorkParameterDB.Materials.MaterialListLayout = null;
            Save();
        }

        /// <summary>
        /// Returns a list with zero or one entry, never null.
        /// </summary>
        public override IList<MaterialListLayout> GetItems()
        {
            IList<MaterialListLayout> layouts = new List<MaterialListLayout>();

            if (DataBase.WorkParameterDB.Materials != null &&
                DataBase.WorkParameterDB.Materials.MaterialListLayout != null)
            {
                var layout = DataBase.WorkParameterDB.Materials.MaterialListLayout;
                layouts.Add(new MaterialListLayout
                {
                    Columns = layout.Columns,
                    RowHeight = layout.RowHeight,
                    ShowMaterialName = layout.ShowMaterialName,
                    ShowShadow = layout.ShowShadow
                });
            }

            return layouts;
        }
    }
}
