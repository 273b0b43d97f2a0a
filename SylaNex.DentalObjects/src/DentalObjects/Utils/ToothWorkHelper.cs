/*
 * Static helpers that build a tooth work's hover tooltip and choose a default material or work
 * definition. CreateToolTip lazily loads a parameter filter from the config directory and keeps it
 * in a static field shared by all calls. It lists only the textual, enumerative numeric and color
 * values that this filter admits. The Find methods narrow candidates by material class. When more
 * than one is left, they hand the candidates to the material filter definition together with a
 * callback that sorts them by the configured MaterialSortOrder and returns the first.
 */
using System.Collections.Generic;
using System.Windows;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using System.Linq;
using System;
using DentalConfig;
using SylaNex.DentalObjects.UI.ToolTip;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.DataAccess.Model;

namespace SylaNex.DentalObjects.Utils
{
    public class ToothWorkHelper
    {
        /// <summary>
        /// Cached filter definition. It stays null until a load succeeds, so a missing or
        /// unreadable file is tried again on each tooltip request.
        /// </summary>
        static private WorkTypeParameterFilterDefinition _wtpfd = null;
        static private void LoadWorkTypeParameterFilterDefiniton()
        {
            var filePath = Config.ApplicationSettings.ConfigDir + "\\filterToolTip.xml";       
            if (_wtpfd == null && System.IO.File.Exists(filePath))
            {
                var res = filePath.DeserializeFromXml<WorkTypeParameterFilterDefinition>();
                if (res.Success)
                {
                    // Checked again before assigning, so a definition that is already stored is
                    // never replaced.
                    if (_wtpfd == null)
                        _wtpfd = res.Result;
                }
            }
        }

        static public object CreateToolTip(ToothWork tw)
        {
            string fullName = "" + ToolTipToothWorkFullName(tw);

            var textualParameters = new List<AToothWorkParameter>(tw.Items.Where(param => param is TextualToothWorkParameter));

            if (_wtpfd == null)
                LoadWorkTypeParameterFilterDefiniton();
            // Without a filter definition no tooltip is produced at all, not even the work type
            // and material names.
            if (_wtpfd == null)
                return null;

            var dic = new Dictionary<String,String>();
            foreach(TextualToothWorkParameter param in tw.TextualParameters)
            {
                // A parameter is shown only if the filter names its ShortName. The first matching
                // filter entry decides.
                WorkTypeParameterFilter wtpf = _wtpfd.WorkTypeParameterFilterList.FirstOrDefault(el => {
                    return el.ParameterName.Equals(param.ShortName);
                });
                if (wtpf != null)
                {
                    var textualParameter = param.TreatmentParameter;
                    // Parameters without a treatment definition are always shown. Otherwise hidden
                    // ones need ShowHidden and advanced ones need ShowAdvanced. Example: a
                    // parameter that is hidden but not advanced, with ShowHidden false, is
                    // skipped.
                    if (textualParameter == null || (!textualParameter.HiddenFromUser || wtpf.ShowHidden) && (!textualParameter.AdvancedParameter || wtpf.ShowAdvanced))
                    {
                        // Label and value prefer the treatment definition's descriptions and fall
                        // back to the raw strings stored on the work.
                        var key = param.TreatmentParameter == null ? param.ParameterString : param.Description;
                        var val = param.Value == null ? param.ValueString : ((ParamTextValue)param.Value).Description;
                        // Dictionary.Add throws when two shown parameters produce the same label.
                        // The same holds for the numeric and color rows below.
                        dic.Add(key, val);
                    }
                }
            }


            foreach(NumericToothWorkParameter twNumParam in tw.NumericParameters)
            {

                WorkTypeParameterFilter wtpf = _wtpfd.WorkTypeParameterFilterList.FirstOrDefault(el => {
                    return el.ParameterName.Equals(twNumParam.ShortName);
                });
                if (wtpf != null)
                {
                    // Only enumerative numeric parameters can appear. Any other numeric parameter
                    // is left out, even when the filter lists it.
                    var enumerativeParameter = twNumParam.TreatmentParameter as NumericParameterEnumerative;
                    if (enumerativeParameter != null)
                    {
                        if (enumerativeParameter.HiddenFromUser && !wtpf.ShowHidden || enumerativeParameter.AdvancedParameter && !wtpf.ShowAdvanced)
                            continue;

                        double? numericValue = twNumParam.Value as double?;
                        if (numericValue != null)
                        {
                            // The stored number is mapped back to its enumeration entry, and that
                            // entry's description is shown instead of the number. A value that is
                            // not a double, or has no matching entry, adds nothing.
                            var enumValue = enumerativeParameter.FindByValue(numericValue.Value);

                            if (enumValue != null)
                                dic.Add(enumerativeParameter.Description, enumValue.Description);
                        }
                    }
                }
            }


            var colorName = "";

            if (tw.MaterialParameterList != null)
            {
                // Color comes from the first material parameter named Color, in any letter case,
                // and only if that parameter is a valued textual parameter.
                var colorParam = tw.MaterialParameterList.FirstOrDefault(mp => "Color".Equals(mp.ShortName, StringComparison.InvariantCultureIgnoreCase)) as DataAccess.Model.Treatment.MaterialParameters.ValuedTextualMaterialParameter;
                
                if (colorParam != null)
                {
                    // Uses the value's description when there is one, otherwise the raw value
                    // string. An empty result adds no row.
                    var colorVal = colorParam.Value as TextualMaterialParameterValue;
                    if (colorVal != null)
                        colorName = colorVal.Description;
                    else if (!String.IsNullOrEmpty(colorParam.ValueString))
                        colorName = colorParam.ValueString;
                }
            }

            if (!String.IsNullOrEmpty(colorName))
                dic.Add(DentalConfig.ConfigBase.Translation["ToothWork.ToolTip.ToothColor"], colorName);




            var toolTip = new ToothWorkToolTipControl();

            // Names fall back to the stored strings when the work type or material object is not
            // resolved.
            var workTypeName = tw.WorkType == null ? tw.WorkTypeString : tw.WorkType.WorkName;

            toolTip.WorkTypeName = workTypeName;

            var matName = tw.Material == null ? tw.MaterialString : tw.Material.FullName;
            toolTip.MaterialName = matName;

            toolTip.ParameterNameValueList = dic;

            return toolTip;
        }

        /// <summary>
        /// Returns the work type name and the material name on two lines, with the same fallbacks
        /// as the tooltip fields.
        /// </summary>
        static private string ToolTipToothWorkFullName(ToothWork tw)
        {
            var matName = tw.Material == null ? tw.MaterialString : tw.Material.FullName;
            var workTypeName = tw.WorkType == null ? tw.WorkTypeString : tw.WorkType.WorkName;

            return workTypeName + Environment.NewLine + matName;
        }

        /// <summary>
        /// Returns null for an empty list and the only entry for a single-item list. Otherwise it
        /// returns the filter's pick, which is null when several candidates exist and no filter
        /// definition is available.
        /// </summary>
        static public string FindMaterialFromMaterialClassMatchingDefaultFilterOrIfNoMatchThenFirstAvail(WorkParamsInfo wpInfo, List<string> materials)
        {
            var materialFilterRes = wpInfo.GetMaterialFilter();
            MaterialFilterDefinition filter = materialFilterRes.Result;

            string material = null;

            var head = materials;
            var nHead = head.Count;
            switch (nHead)
            {
                case 0:
                    break;
                case 1:
                    material = head.First();
                    break;
                default:

                    new MultiDictionary<MaterialFilter, string>();

                    // The filter prefers its default match. When no default filter is defined, the
                    // callback decides by sorting and taking the first entry.
                    material = filter?.GetFirstMatchingWorkDefinitionForDefaultFilterOrFirstIfNoDefaultFilterDefined(head, (list2Sort) =>
                    {
                        return SortAndGetFirstMaterial(list2Sort, wpInfo);
                    });
                    break;
            }

            return material;

        }

        /// <summary>
        /// Sorts the list it receives in place. Name uses a case-insensitive compare, Custom uses
        /// the sorter from wpInfo, and any other order leaves the list as given. First throws on an
        /// empty list.
        /// </summary>
        static private string SortAndGetFirstMaterial(List<string> materials, WorkParamsInfo wpInfo)
        {
            switch (Config.ApplicationSettings.MaterialSortOrder)
            {
                case MaterialSortOrder.Name:
                    materials.Sort((x, y) => string.Compare(x, y, true));
                    break;
                case MaterialSortOrder.Custom:
                    materials.Sort(wpInfo.GetCustomMaterialSorterString());
                    break;
            }

            return materials.First();
        }

        /// <summary>
        /// Same selection as above, but for work definitions compatible with materialClass. When
        /// that yields nothing, the choice is repeated over all materials the work type uses.
        /// </summary>
        static public WorkDefinition FindWorkDefinitionFromMaterialClassMatchingDefaultFilterOrIfNoMatchThenFirstAvail(WorkParamsInfo wpInfo, WorkType wt, string materialClass)
        {
            var materialFilterRes = wpInfo.GetMaterialFilter();
            MaterialFilterDefinition filter = materialFilterRes.Result;



            WorkDefinition workdefinition = null;

            var head = wt.GetWorkDefinitionsByCompatibleMaterialId(materialClass);
            var nHead = head.Count;
            switch (nHead)
            {
                case 0:
                    break;
                case 1:
                    workdefinition = head.First();
                    break;
                default:

                    workdefinition = filter?.GetFirstMatchingWorkDefinitionForDefaultFilterOrFirstIfNoDefaultFilterDefined(head, (list2Sort) =>
                    {
                        return SortAndGetFirstMaterialDefiniton(list2Sort, wpInfo);
                    });
                    break;
            }

            // Reached when there was no compatible definition, or several with no filter
            // definition. Without a filter this stays null.
            if (workdefinition == null)
            {
                workdefinition = filter?.GetFirstMatchingWorkDefinitionForDefaultFilterOrFirstIfNoDefaultFilterDefined(wt.UsedMaterials.ToList(), (list2Sort) =>
                {
                    return SortAndGetFirstMaterialDefiniton(list2Sort, wpInfo);
                });
            }

            return workdefinition;

        }

        /// <summary>
        /// Works like SortAndGetFirstMaterial, but orders by each definition's Material.ShortName.
        /// </summary>
        static private WorkDefinition SortAndGetFirstMaterialDefiniton(List<WorkDefinition> workdefinitions, WorkParamsInfo wpInfo)
        {
            switch (Config.ApplicationSettings.MaterialSortOrder)
            {
                case MaterialSortOrder.Name:
                    workdefinitions.Sort((x, y) => string.Compare(x.Material.ShortName, y.Material.ShortName, true));
                    break;
                case MaterialSortOrder.Custom:
                    workdefinitions.Sort(wpInfo.GetCustomMaterialSorter());
                    break;
            }

            return workdefinitions.First();
        }

        /// <summary>
        /// Collects the compatible definitions for each listed class, in list order. A preferred
        /// filter name then narrows them. If no filter definition is loaded at that point, the
        /// result is null instead of a list.
        /// </summary>
        static public List<WorkDefinition> FindWorkDefinitionFromMaterialClass(WorkType wt, List<string> materialClassList, string preferredMaterialFilter, WorkParamsInfo wpInfo)
        {
            var res = new List<WorkDefinition>();
            foreach (var materialClass in materialClassList)
                res.AddRange(wt.GetWorkDefinitionsByCompatibleMaterialId(materialClass));

            if (preferredMaterialFilter != null)
            {
                var materialFilterRes = wpInfo.GetMaterialFilter();
                MaterialFilterDefinition filter = materialFilterRes.Result;

                res = filter?.GetWorkDefinitionsMatchingFilter(res, preferredMaterialFilter);
            }

            return res;
        }

    }
}
