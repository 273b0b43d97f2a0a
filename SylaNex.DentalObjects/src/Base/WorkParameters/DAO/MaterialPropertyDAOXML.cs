/*
 * Stores material properties in DataBase.WorkParameterDB.Materials.MaterialProperties, keyed by
 * ShortName, with an optional DisplayHint string that holds the name of a ParameterDisplayMode
 * value. Save writes that mapping and ParseDisplayHint reads it back. Reads also translate each
 * returned property's TranslatableDescription through WorkParamsData. CanRemove searches
 * Materials.MaterialList for materials that still reference a property through MatPropId and
 * reports them. DeleteItem itself makes no such check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DentalObjects.Model.Treatment.Parameters;

namespace SylaNex.Base.WorkParameters.DAO
{
    public class MaterialPropertyDAOXML : GenericXMLDAO<MaterialProperty, string>, IMaterialPropertyDAO
    {
        public override void Save(MaterialProperty item)
        {
            if (DataBase.WorkParameterDB.Materials == null)
            {
                DataBase.WorkParameterDB.Materials = new MaterialsXML();
            }

            if (DataBase.WorkParameterDB.Materials.MaterialProperties == null)
            {
                DataBase.WorkParameterDB.Materials.MaterialProperties = new MaterialsXML.MaterialPropertiesLocalType();
            }

            // SingleOrDefault throws if more than one stored property has this ShortName, so
            // ShortName must stay unique. A name that is not stored yet adds a new node.
            MaterialPropertyXML propXML = DataBase.WorkParameterDB.Materials.MaterialProperties.MaterialProperty.SingleOrDefault(x => x.ShortName == item.ShortName);

            if (propXML == null)
            {
                propXML = new MaterialPropertyXML
                {
                    ShortName = item.ShortName
                };

                DataBase.WorkParameterDB.Materials.MaterialProperties.MaterialProperty.Add(propXML);
            }

            // Default is written as null and any other mode as its enum name, so a property left
            // at Default has no DisplayHint. ParseDisplayHint turns that null back into Default.
            propXML.DisplayHint = item.ParameterDisplayMode == ParameterDisplayMode.Default ? null : item.ParameterDisplayMode.ToString();

            Save();
        }

        public override void Save(IList<MaterialProperty> items)
        {
            foreach (MaterialProperty item in items)
            {
                Save(item);
            }
        }

        public override MaterialProperty GetItem(string id)
        {
            MaterialProperty retVal = null;
            if (DataBase.WorkParameterDB.Materials == null ||
                DataBase.WorkParameterDB.Materials.MaterialProperties == null)
            {
                return retVal;
            }

            MaterialPropertyXML matPropertyXML = DataBase.WorkParameterDB.Materials.MaterialProperties.MaterialProperty.
                Where(matProp => matProp.ShortName.Equals(id)).FirstOrDefault();

            if (matPropertyXML != null)
            {
                retVal = new MaterialProperty { ShortName = matPropertyXML.ShortName, ParameterDisplayMode = ParseDisplayHint(matPropertyXML.DisplayHint) };
                // Only the new copy is translated, using WorkParamsData. When no property matches,
                // GetItem returns null and nothing is translated.
                retVal.TranslatableDescription.Translate(WorkParamsData);
            }

            return retVal;
        }

        public override void DeleteItem(MaterialProperty item)
        {
            if (DataBase.WorkParameterDB.Materials == null ||
                DataBase.WorkParameterDB.Materials.MaterialProperties == null)
            {
                return;
            }

            MaterialPropertyXML matPropXML = DataBase.WorkParameterDB.Materials.MaterialProperties.MaterialProperty.
                Where(matProp => matProp.ShortName.Equals(item.ShortName)).FirstOrDefault();

            if (matPropXML != null)
            {
                DataBase.WorkParameterDB.Materials.MaterialProperties.MaterialProperty.Remove(matPropXML);
            }

            // Save() runs even when no property with that ShortName was found. An emptied
            // MaterialProperties container is kept, not set to null.
            Save();
        }

        public override IList<MaterialProperty> GetItems()
        {
            IList<MaterialProperty> retVal = new List<MaterialProperty>();

            if (DataBase.WorkParameterDB.Materials != null &&
                DataBase.WorkParameterDB.Materials.MaterialProperties != null)
            {
                foreach (MaterialPropertyXML matProp in DataBase.WorkParameterDB.Materials.MaterialProperties.MaterialProperty.Select(matProp => matProp))
                {
                    retVal.Add(new MaterialProperty { ShortName = matProp.ShortName, ParameterDisplayMode = ParseDisplayHint(matProp.DisplayHint) });
                }
            }

            // ToList makes a new list that holds the same MaterialProperty references, so the
            // translations apply to the objects returned in retVal.
            retVal.ToList().ForEach(x => x.TranslatableDescription.Translate(WorkParamsData));
            return retVal;
        }

        /// <summary>
        /// Returns true with message "OK" when there is no material list or no material has a
        /// parameter whose MatPropId equals item.ShortName. Otherwise it returns false, and message
        /// holds a two-line heading and a blank line, then one line per using material with its
        /// ShortName and translated name separated by tabs.
        /// </summary>
        public bool CanRemove(MaterialProperty item, out string message)
        {
            var canRemove = true;
            message = "OK";

            if (DataBase.WorkParameterDB.Materials == null ||
                DataBase.WorkParameterDB.Materials.MaterialList == null)
            {
                return canRemove;
            }

            // This query is deferred, so it runs twice: once for Count and again in the foreach
            // below. Materials whose MaterialParameters is null are skipped.
            var materialsWithProperty = DataBase.WorkParameterDB.Materials.MaterialList.Material.Where(mat => mat.MaterialParameters != null && mat.MaterialParameters.MaterialParameter.Where(matParam => matParam.MatPropId.Equals(item.ShortName)).Count() > 0);

            if (materialsWithProperty.Count() > 0)
            {
                var sb = new StringBuilder();

                sb.AppendLine("Material property in use - cannot remove it.");
                sb.AppendLine("The following materials use this property: ");
                sb.AppendLine();

                foreach (var mat in materialsWithProperty)
                {
                    sb.AppendLine($"{mat.ShortName}\t\t{Material.Translate(mat.ShortName)}");
                }

                message = sb.ToString();

                canRemove = false;
            }

            return canRemove;
        }

        private ParameterDisplayMode ParseDisplayHint(string displayHint)
        {
            // A null or empty hint gives Default. Enum.Parse throws an ArgumentException for a
            // stored hint that is not a ParameterDisplayMode name.
            return string.IsNullOrEmpty(displayHint) ? ParameterDisplayMode.Default : (ParameterDisplayMode)Enum.Parse(typeof(ParameterDisplayMode), displayHint);
        }
    }
}
