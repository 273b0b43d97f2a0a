using System;
using System.Collections.Generic;
using System.Linq;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration;

/// <summary>
/// Collect teeth with Add, call PrepareGetWorkDefinitionForMaterialAndWorkType, then query. Queries
/// before preparing throw.
/// </summary>
public class MaterialResolutionHelper(
    WorkParamsInfo materialConfiguration,
    IWorkTypeDAO workTypeDao)
{
    public void Add(string toothId, string workType, string materialKey, string materialName)
    {
        // Dictionary.Add throws on a duplicate tooth id, so each tooth has exactly one item.
        _items.Add(toothId, new Item(workType, materialKey, materialName));
    }

    public void PrepareGetWorkDefinitionForMaterialAndWorkType(MaterialResolver? materialResolver = null)
    {
        // The flag is set before any work, so it stays set even if the resolver throws.
        _prepareGetWorkDefinitionForMaterialAndWorkTypeCalled = true;
        var performMaterialResolutionWithInjectedMaterialResolver = materialResolver != null;
		
		// Get all work types upfront. They are cached, so no performance issues expected are expected by calling
		// GetItem() of IWorkTypeDAO for each unique work type.
		foreach (var (_, item) in _items)
		{
			// Unknown work types are left out. Queries for them later return null.
			var workType = workTypeDao.GetItem(item.WorkTypeName);
			if (workType != null)
			{
				_workTypes[item.WorkTypeName] = workType;
			}
		}
		
		if (performMaterialResolutionWithInjectedMaterialResolver)
		{
			// Only items with a known work type and a material/work-type pair not yet mapped go to
			// the resolver.
			var mappedForMaterialResolver = _items
				.Where(x =>
					_workTypes.ContainsKey(x.Value.WorkTypeName) &&
					(!_materials.ContainsKey((EnforceMaterialStringNonNull(x.Value.MaterialKey ?? x.Value.MaterialName, x.Value.WorkTypeName), x.Value.WorkTypeName)))
				)
				.Select(x => (x.Key, x.Value.MaterialKey, x.Value.MaterialName, _workTypes[x.Value.WorkTypeName]))
				.ToList();

			var materialMapping = materialResolver!.Invoke(materialConfiguration, mappedForMaterialResolver);
			if (materialMapping == null)
			{
				throw new InvalidOperationException("Material resolver returned null instead of a material mapping.");
			}

			foreach (var (toothNo, workDef) in materialMapping)
			{
				// Throws if the resolver returns a tooth that was never added. A later mapping for
				// the same key overwrites an earlier one.
				var item = _items[toothNo];
				_materials[(EnforceMaterialStringNonNull(item.MaterialKey ?? item.MaterialName, item.WorkTypeName), item.WorkTypeName)] = workDef;
			}
		}
    }
	
	private record Item(string WorkTypeName, string MaterialKey, string MaterialName);

	private static string EnforceMaterialStringNonNull(string materialKey, string workTypeName)
	{
		// An unknown or empty material is keyed by the work type name, so all such items of one
		// work type share one mapping entry.
		if (WorkDefinition.IsUnknownMaterialShortNameOrEmpty(materialKey))
		{
			return workTypeName ?? "";
		}
		return materialKey;
	}

    public WorkType? GetWorkType(string workTypeName)
    {
        return _workTypes.GetValueOrDefault(workTypeName);
    }

    /// <summary>
    /// Lookup order: the resolver mapping if the work type uses that definition, then the same
    /// material name on the work type, then the material string, then the general class-based
    /// fallback.
    /// </summary>
    public WorkDefinition? GetWorkDefinitionForMaterialAndWorkType(string? materialKey, string? materialName, string workTypeName)
    {
        var materialString = materialKey ?? materialName;

        if (!_prepareGetWorkDefinitionForMaterialAndWorkTypeCalled)
        {
            throw new InvalidOperationException("PrepareGetWorkDefinitionForMaterialAndWorkType must be called before executing GetWorkDefinitionForMaterialAndWorkType.");
        }

		if (string.IsNullOrWhiteSpace(workTypeName))
		{
			return null;
		}
		// A blank or unknown work type yields null before any material lookup.
		if (!_workTypes.TryGetValue(workTypeName, out var workType) || workType == null)
		{
			return null;
		}

        // Obtain work definition by lookup in mapped work definitions.
		// If this fails, the mapped work definition key was not found on our work type, so it seems this work type does not use this material.
		// We try to fix this by finding the material using its name in our work type.
		if (_materials.TryGetValue((EnforceMaterialStringNonNull(materialString, workTypeName), workTypeName), out var workDef))
		{
			if (workDef != null)
			{
				if (workType.UsedMaterials.Contains(workDef))
				{
					return workDef;
				}
				else if (!WorkDefinition.IsUnknownMaterialShortNameOrEmpty(workDef.Material?.ShortName))
				{
					// Name based fallback
					// Note: Dictionaries use reference equality for the original dcx data.
					// A work type might "own" different objects of a material with the same name as material.
					// In that case the lookup above fails.
					var workTypeWorkDef = workType.GetWorkDefinition(workDef.Material!.ShortName);
					if (workTypeWorkDef != null)
					{
						return workTypeWorkDef;
					}
				}
			}
		}

		// If a materialKey was specified we can use the name based fallback, otherwise we cannot.
		if (!WorkDefinition.IsUnknownMaterialShortNameOrEmpty(materialString))
		{
			var ourWorkDef = workType.GetWorkDefinition(materialString!);
			if (ourWorkDef != null)
			{
				return ourWorkDef;
			}
		}

        // If neither material name, nor keys, yields a work definition on the specified work type,
        // we use the general name based fallback procedure that also exists in the UI.
        return ToothWorkHelper.FindWorkDefinitionFromMaterialClassMatchingDefaultFilterOrIfNoMatchThenFirstAvail(
            materialConfiguration, workType, materialString);
    }
	
	public WorkDefinition? GetWorkDefinitionForToothWorkTemplate(ToothWorkInflationService.ToothWorkTemplate toothWorkTemplate)
	{
		return GetWorkDefinitionForMaterialAndWorkType(toothWorkTemplate.MaterialString, toothWorkTemplate.MaterialDisplayName, toothWorkTemplate.WorkTypeString);
	}

	private readonly Dictionary<string, Item> _items = new();
	private readonly Dictionary<string, WorkType> _workTypes = new();
	private readonly Dictionary<(string? key, string workType), WorkDefinition?> _materials = new();
    private bool _prepareGetWorkDefinitionForMaterialAndWorkTypeCalled;
}
