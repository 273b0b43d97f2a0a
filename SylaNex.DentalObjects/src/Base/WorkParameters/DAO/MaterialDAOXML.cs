/*
 * Materials are stored in and rebuilt from the shared XML work-parameter store reached through
 * DataBase.WorkParameterDB, keyed by case-sensitive ShortName. Save and DeleteItem change the
 * in-memory XML tree and then call the inherited Save() to write the whole store. GetItem and
 * GetItems pass each XML node through ConvertXML2BO, which resolves the image via
 * MaterialImageDAOXML and properties via MaterialPropertyDAOXML. It then rebuilds parameters with
 * a default category and named categories, and finally runs ApplyTranslations. WorkParamsData
 * serves both as the translator and as the data source handed to those helper DAOs. ConvertBO2XML
 * writes a business object back, rebuilding its parameters from scratch.
 */
namespace SylaNex.Base.WorkParameters.DAO;

using System;
using System.Collections.Generic;
using System.Linq;
using SylaNex.Base.WorkParameters.DAO.Parameters;
using Model.Materials;

/// <summary>
/// Materials are keyed by ShortName; parameters, values, categories and images are rebuilt from XML
/// on every read.
/// </summary>
public class MaterialDAOXML : GenericXMLDAO<Material, string>, IMaterialDAO
{

    public bool DeleteItem(Material m, out string errorMessage)
    {
        throw new NotImplementedException();
    }

    #region methods
    /// <summary>
    /// Works as an upsert by ShortName. A match is overwritten field by field through
    /// ConvertBO2XML(item, existing), so it keeps its place in the list; with no match, a new node
    /// is built and appended at the end.
    /// </summary>
    public override void Save(Material item)
    {
        if (DataBase.WorkParameterDB.Materials == null)
            DataBase.WorkParameterDB.Materials = new MaterialsXML();

        if (DataBase.WorkParameterDB.Materials.MaterialList == null)
            DataBase.WorkParameterDB.Materials.MaterialList = new MaterialsXML.MaterialListLocalType();

        // Material list is not null-checked here, unlike the container nodes above.
        MaterialXML existingXmlItem = DataBase.WorkParameterDB.Materials.MaterialList.Material
            .Where(mat => mat.ShortName.Equals(item.ShortName)).FirstOrDefault();

        MaterialXML xmlItem = null;
        if (existingXmlItem != null)
        {
            xmlItem = ConvertBO2XML(item, existingXmlItem);
        }
        else
        {
            xmlItem = ConvertBO2XML(item);
            DataBase.WorkParameterDB.Materials.MaterialList.Material.Add(xmlItem);
        }

        // Every call writes the full store, so saving through the list overload writes it once per
        // item.
        Save();
    }

    /// <summary>
    /// Items are saved in list order, so if two items share a ShortName, the later one overwrites
    /// the node the earlier one created.
    /// </summary>
    public override void Save(IList<Material> items)
    {
        foreach (Material item in items)
        {
            Save(item);
        }
    }

    /// <summary>
    /// Removes every node with this ShortName, not just the first one, and writes the store even
    /// when nothing matched.
    /// </summary>
    public override void DeleteItem(Material item)
    {
        // Matches are copied into a separate list first, so removing them does not modify the
        // enumerated collection.
        foreach (MaterialXML mat in DataBase.WorkParameterDB.Materials.MaterialList.Material
            .Where(mat => mat.ShortName.Equals(item.ShortName)).ToList())
        {
            DataBase.WorkParameterDB.Materials.MaterialList.Material.Remove(mat);
        }
        Save();
    }

    /// <summary>
    /// Returns null when any level of the tree is missing or no name matches. Matching is exact, so
    /// "Zirconia" does not find "zirconia".
    /// </summary>
    public override Material GetItem(string id)
    {
        if (DataBase.WorkParameterDB == null || DataBase.WorkParameterDB.Materials == null
            || DataBase.WorkParameterDB.Materials.MaterialList == null 
            || DataBase.WorkParameterDB.Materials.MaterialList.Material == null)
            return null;

        // First material with this ShortName wins; duplicates are ignored.
        foreach (var mat in DataBase.WorkParameterDB.Materials.MaterialList.Material
            .Where(mat => mat.ShortName.Equals(id)))
        {
            return ConvertXML2BO(mat);
        }
        return null;
    }

    /// <summary>
    /// Never returns null; with no store nodes the result is an empty list. Order follows the XML
    /// list, and each material is fully rebuilt, image lookup included.
    /// </summary>
    public override IList<Material> GetItems()
    {
        IList<Material> materials = new List<Material>();

        if (DataBase.WorkParameterDB.Materials != null && DataBase.WorkParameterDB.Materials.MaterialList != null)
        {
            // ReSharper disable once SimplifyLinqExpression
            foreach (var mat in DataBase.WorkParameterDB.Materials.MaterialList.Material.Select(mat => mat))
            {
                materials.Add(ConvertXML2BO(mat));
            }
        }

        return materials;
    }

    /// <summary>
    /// Wraps the single class in a one-element list, so both overloads follow the same rules.
    /// </summary>
    public List<string> FindMaterialsByMaterialClass(string materialClass)
    {
        return FindMaterialsByMaterialClass(new List<string> {materialClass});
    }

    /// <summary>
    /// A material compatible with several requested classes is added once per class, so the result
    /// can hold duplicate ids.
    /// </summary>
    public List<string> FindMaterialsByMaterialClass(List<string> materialClassList)
    {
        var foundMaterialIds = new List<string>();

        if (DataBase.WorkParameterDB.Materials != null && DataBase.WorkParameterDB.Materials.MaterialList != null)
            foreach (var materialClass in materialClassList)
            {
                // Results are grouped by requested class in request order, and class matching is
                // an exact string match against each compatible id. Example: material "A" with ids
                // {"X","Y"} and request ["X","Y"] yields ["A","A"].
                foreach (var mat in DataBase.WorkParameterDB.Materials.MaterialList.Material
                    .Where(mat =>
                        mat.CompatibleMaterialNames != null
                        && mat.CompatibleMaterialNames.MaterialId != null
                        && mat.CompatibleMaterialNames.MaterialId.Contains(materialClass)))
                {
                    foundMaterialIds.Add(mat.ShortName);
                }
            }

        return foundMaterialIds;
    }
    #endregion

    #region static methods
    /// <summary>
    /// Builds in a fixed order: image, scalar fields, compatible ids, then parameters, with
    /// translation last. Each call creates new objects, so callers never share instances with the
    /// XML tree.
    /// </summary>
    private Material ConvertXML2BO(MaterialXML matXML)
    {
        var material = new Material();

        #region ImageName and BitmapImage
        material.ImageName = matXML.ImageName;
        // A fallback image name resolves to a built-in image; any other name is looked up in the
        // image store and decoded.
        if (material.ImageName != null)
        {
            if (MaterialImage.IsFallBackImageName(material.ImageName))
            {
                material.BitmapImage = MaterialImage.GetFallBackImage(material.ImageName);
            }
            else
            {
                // The helper DAO gets the same WorkParamsData, so images come from the same
                // work-parameter data as the material.
                MaterialImageDAOXML dao = new MaterialImageDAOXML() { WorkParamsData = WorkParamsData };
                var matImg = dao.GetItem(material.ImageName);
                // A missing image record leaves matImg null, which leaves BitmapImage null and
                // lets the fallback block below pick an image. MaterialImage stays null in that
                // case.
                material.BitmapImage = matImg?.GetDecodedBase64ContentAsBitmapImage();

                material.MaterialImage = matImg;
            }
        }
        // When no image resolved, tries a built-in image named after the material, then the
        // generic placeholder, so BitmapImage is never left null.
        if (material.BitmapImage == null)
        {
            if (MaterialImage.GetFallBackImage(matXML.ShortName) is { } fallbackImage)
            {
                material.BitmapImage = fallbackImage;
                // ImageName is replaced with the fallback name so a later save persists the
                // built-in reference.
                material.ImageName = MaterialImage.GetFallBackImageName(matXML.ShortName);
            }
            else
            {
                material.BitmapImage = MaterialImage.NoImage;
            }
        }
        #endregion

        material.ShortName = matXML.ShortName;

        material.DisplayName = matXML.DisplayName;
        // An absent attribute reads as false, which mirrors ConvertBO2XML writing null for false.
        material.NoBridgeConnectors = matXML.NoBridgeConnectors.GetValueOrDefault();
        material.InfoPageUrl = matXML.InfoPageUrl;
        material.MaterialParameters = new List<MaterialParameter>();

        // One property DAO is reused for every parameter of this material.
        MaterialPropertyDAOXML matPropDao = new MaterialPropertyDAOXML();
        matPropDao.WorkParamsData = WorkParamsData;

        // A HashSet collapses duplicate compatible ids from the XML.
        material.CompatibleMaterialIds = new HashSet<string>();
        if (matXML.CompatibleMaterialNames != null && matXML.CompatibleMaterialNames.MaterialId != null)
        {
            foreach (string id in matXML.CompatibleMaterialNames.MaterialId)
                material.CompatibleMaterialIds.Add(id);
        }

        if (matXML.MaterialParameters != null)
        {
            foreach (MaterialParameterXML matParamXML in matXML.MaterialParameters.MaterialParameter)
            {
                var matParam = new MaterialParameter();
                // The property is looked up by MatPropId, which ConvertBO2XML fills from
                // MaterialProperty.ShortName, so the key survives a round trip.
                matParam.MaterialProperty = matPropDao.GetItem(matParamXML.MatPropId);

                matParam.Values = new List<TextualMaterialParameterValue>();
                matParam.CategoryList = new List<Category>();
                // Back-references make the graph cyclic: values point to their parameter and
                // category, and the parameter points to the material.
                matParam.Material = material;

                if (matParamXML.MaterialParameterValues != null)
                {
                    // Values for the Default-Category
                    if (matParamXML.MaterialParameterValues.Values != null)
                    {
                        // A default category exists only when the bare Values node is present.
                        // Saving compares category names with Category.DefaultCategory.ShortName,
                        // so the round trip relies on that name matching "Default".
                        var defaultCategory = new Category
                        {
                            ShortName = "Default",
                            Values = new List<TextualMaterialParameterValue>()
                        };
                        defaultCategory.Parameter = matParam;
                        matParam.CategoryList.Add(defaultCategory);
                        foreach (var valueXML in matParamXML.MaterialParameterValues.Values.Value)
                        {
                            // Metadata is found by AffectedValue equal to the value text; if two
                            // entries share that text, SingleOrDefault throws.
                            var value = new TextualMaterialParameterValue
                            {
                                ShortName = valueXML,
                                Parameter = matParam,
                                Category = defaultCategory
                            };

                            // check for Metadata
                            var valueMetadataXML = matParamXML.MaterialParameterValues.Values.ValueMetadata
                                .SingleOrDefault(x => x.AffectedValue == valueXML);
                            if (valueMetadataXML != null)
                            {
                                value.Metadata =
                                    valueMetadataXML.ToParameterValueMetadataBO();
                            }

                            // The same object goes into both lists. Values holds default-category
                            // values first, then each named category in XML order. Example:
                            // default {A,B} and category C {D} give Values A,B,D.
                            matParam.Values.Add(value);
                            defaultCategory.Values.Add(value);
                        }
                    }

                    // Values for every other category
                    foreach (var categoryXML in matParamXML.MaterialParameterValues.MaterialParameterCategory)
                    {
                        var category = new Category();
                        category.ShortName = categoryXML.ShortName;
                        category.Parameter = matParam;
                        matParam.CategoryList.Add(category);
                        foreach (var valueXML in categoryXML.Values.Value)
                        {
                            var textValue = new TextualMaterialParameterValue
                            {
                                ShortName = valueXML,
                                Parameter = matParam,
                                Category = category
                            };

                            // check for Metadata
                            var valueMetadataXML =
                                categoryXML.Values.ValueMetadata.SingleOrDefault(x => x.AffectedValue == valueXML);
                            if (valueMetadataXML != null)
                            {
                                textValue.Metadata = valueMetadataXML.ToParameterValueMetadataBO();
                            }

                            category.Values.Add(textValue);
                            // Added in the same order as the category's own list, so
                            // matParam.Values stays grouped by category.
                            matParam.Values.Add(textValue);
                        }
                    }

                    // Falls back to the first value (default category first) when the stored
                    // default is absent or unknown; stays null only when there are no values.
                    var defaultValue =
                        matParam.Values.FirstOrDefault(val => val.ShortName.Equals(matParamXML.DefaultValue));
                    if (defaultValue == null && matParam.Values.Count > 0)
                    {
                        defaultValue = matParam.Values[0];
                    }

                    // Example: stored default "X" with Values A,B,D gives A. If the parameter had
                    // no MaterialParameterValues node, this block is skipped and DefaultValue
                    // stays null.
                    matParam.DefaultValue = defaultValue;
                }
                material.MaterialParameters.Add(matParam);
            }
        }

        // Translation runs after the full object graph is built so every value and category gets
        // its description.
        ApplyTranslations(material, WorkParamsData);

        return material;
    }

    /// <summary>
    /// Translates the material name, the description of each entry in SettedProperties, and then
    /// each parameter's values and categories. Because values are shared between Values and
    /// category lists, a value is translated more than once.
    /// </summary>
    private static void ApplyTranslations(Material material, DentalObjects.Utils.ITranslator translator)
    {
        material.TranslatableShortName.Translate(translator);

        foreach (var materialProperty in material.SettedProperties)
        {
            materialProperty.TranslatableDescription.Translate(translator);
        }

        foreach (var parameter in material.MaterialParameters)
        {
            if (parameter.DefaultValue != null)
            {
                // The default value is one of Values, so it is translated again in the loop below;
                // categories also hold the same value objects.
                parameter.DefaultValue.TranslatableDescription.Translate(translator);
            }
            foreach (var value in parameter.Values)
            {
                value.TranslatableDescription.Translate(translator);
            }
            foreach (var category in parameter.CategoryList)
            {
                category.TranslatableDescription.Translate(translator);
                foreach (var value in category.Values)
                {
                    value.TranslatableDescription.Translate(translator);
                }
            }
        }
    }

    private static MaterialXML ConvertBO2XML(Material item)
    {
        return ConvertBO2XML(item, new MaterialXML());
    }

    /// <summary>
    /// Overwrites every field of the passed node, which is how Save updates an existing record in
    /// place. ImageName is written as held, including a fallback name set during reading.
    /// </summary>
    private static MaterialXML ConvertBO2XML(Material item, MaterialXML xmlMat)
    {
        xmlMat.ImageName = item.ImageName;
        xmlMat.ShortName = item.ShortName;
        // An empty display name is stored as absent.
        xmlMat.DisplayName = item.DisplayName != "" ? item.DisplayName : null;
        // False is stored as absent, and ConvertXML2BO reads absent back as false.
        xmlMat.NoBridgeConnectors = !item.NoBridgeConnectors ? null : true;
        xmlMat.InfoPageUrl = item.InfoPageUrl;
        // Both a null set and an empty set remove the compatibility node entirely.
        if ((item.CompatibleMaterialIds != null) && (item.CompatibleMaterialIds.Any()))
        {
            if (xmlMat.CompatibleMaterialNames == null)
            {
                xmlMat.CompatibleMaterialNames = new MaterialXML.CompatibleMaterialNamesLocalType();
            }
            // Replaces the id list so removed compatibilities disappear from the existing record.
            xmlMat.CompatibleMaterialNames.MaterialId = new List<string>(item.CompatibleMaterialIds);
        }
        else
        {
            xmlMat.CompatibleMaterialNames = null;
        }

        // Parameters are rebuilt from scratch on every save; nothing from the old XML parameters
        // survives.
        xmlMat.MaterialParameters = null;
        // A parameter with no values is still written with its MatPropId and DefaultValue but no
        // values node, so after reload its DefaultValue is null.
        if (item.MaterialParameters != null && item.MaterialParameters.Count > 0)
        {
            xmlMat.MaterialParameters = new MaterialXML.MaterialParametersLocalType();
            foreach (MaterialParameter mp in item.MaterialParameters)
            {
                // A parameter without a MaterialProperty would fail here, since the property's
                // ShortName is the stored key.
                var matParameterXml = new MaterialParameterXML
                {
                    MatPropId = mp.MaterialProperty.ShortName,
                    DefaultValue = mp.DefaultValue != null ? mp.DefaultValue.ShortName : null
                };

                if (mp.Values != null && mp.Values.Count > 0)
                {
                    matParameterXml.MaterialParameterValues = new MaterialParameterXML.MaterialParameterValuesLocalType();

                    // Values are grouped by category name in first-seen order; a category with no
                    // values is not written, so it is gone after reload.
                    foreach (var cat in mp.Values.Select(x => x.Category.ShortName).Distinct())
                    {
                        // Default-category values go to the bare Values node, matching how
                        // ConvertXML2BO reads them.
                        if (cat == Category.DefaultCategory.ShortName)
                        {
                            // Distinct yields the default name at most once, so this node is
                            // created only once per parameter.
                            matParameterXml.MaterialParameterValues.Values =
                                new MaterialParameterXML.MaterialParameterValuesLocalType.ValuesLocalType();
                            foreach (var mpv in
                                     mp.Values.Where(x => x.Category.ShortName == cat))
                            {
                                matParameterXml.MaterialParameterValues.Values.Value.Add(mpv.ShortName);

                                // Values can have metadata
                                if (mpv.Metadata != null)
                                {
                                    // Metadata is tagged with the value's ShortName, so reading
                                    // can match it back by AffectedValue.
                                    var xmlObj = mpv.Metadata.ToParameterValueMetadataXml(mpv.ShortName);
                                    matParameterXml.MaterialParameterValues.Values.ValueMetadata.Add(xmlObj);
                                }
                            }
                        }
                        else
                        {
                            // One category node is written per distinct non-default name. Example:
                            // values A(Default), D(C), B(Default) write Values A,B and category C
                            // with D. On reload the order becomes A,B,D instead of the saved
                            // A,D,B.
                            MaterialParameterCategoryXML mpCategoryXml = new MaterialParameterCategoryXML
                            {
                                ShortName = cat,
                                Values = new MaterialParameterCategoryXML.ValuesLocalType()
                            };
                            foreach (var mpv in
                                     mp.Values.Where(x => x.Category.ShortName == cat))
                            {
                                mpCategoryXml.Values.Value.Add(mpv.ShortName);
                                if (mpv.Metadata != null)
                                {
                                    var xmlObj = mpv.Metadata.ToParameterValueMetadataXml(mpv.ShortName);
                                    mpCategoryXml.Values.ValueMetadata.Add(xmlObj);
                                }
                            }
                            matParameterXml.MaterialParameterValues.MaterialParameterCategory.Add(mpCategoryXml);
                        }
                    }
                }
                // XML parameters follow the order of item.MaterialParameters, and reading keeps
                // that order.
                xmlMat.MaterialParameters.MaterialParameter.Add(matParameterXml);
            }
        }

        // Returns the same node that was passed in, so when Save updates an existing record the
        // list entry is already changed before the store is written.
        return xmlMat;
    }
    #endregion
}
