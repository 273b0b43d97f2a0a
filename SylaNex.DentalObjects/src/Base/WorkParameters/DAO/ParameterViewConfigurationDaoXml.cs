/*
 * Maps work-parameter view settings between the in-memory XML model under
 * DataBase.WorkParameterDB.ParameterViewConfiguration and the domain items ParameterDisplayOptions
 * and ParameterDisplayOptionsGroup, keyed by name. Reads walk the top-level parameters and the
 * groups with their nested parameters, converting each XML node into a new domain object. Writes
 * and deletes pick an overload from the item's runtime type, change the shared XML tree in place,
 * then call Save() once to persist it. Save paths create missing container levels first, while
 * DeleteItem requires them to exist.
 */
using System.Linq;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using System.Collections;
using SylaNex.Utils;
using System.Collections.Generic;
using System;


namespace SylaNex.Base.WorkParameters.DAO
{
    public class ParameterViewConfigurationDaoXml : GenericXMLDAO<ParameterViewConfigurationItem, string>, IParameterViewConfigurationDao
    {
        /// <summary>
        /// Throws InvalidOperationException when either container level is null; Save() runs only
        /// if a matching entry was removed, so deleting an unknown name writes nothing.
        /// </summary>
        public override void DeleteItem(ParameterViewConfigurationItem item)
        {
            if (DataBase.WorkParameterDB.ParameterViewConfiguration == null || DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration == null)
            {
                throw new InvalidOperationException("DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration is null. Delete failed");
            }

            // The dynamic cast picks the DeleteCore overload by the item's runtime type, parameter
            // or group, at run time.
            if (DeleteCore((dynamic)item))
            {
                Save();
            }
        }

        /// <summary>
        /// Search order is top-level parameters, then each group in turn, testing the group's own
        /// name before its parameters, and returning the first hit. Returns null when nothing
        /// matches or the configuration is absent; SingleOrDefault throws if two parameters in one
        /// collection share the name.
        /// </summary>
        public override ParameterViewConfigurationItem GetItem(string id)
        {
            if (DataBase.WorkParameterDB.ParameterViewConfiguration != null && DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration != null)
            {
                var par = DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.Parameter.SingleOrDefault(x => x.Name == id);
                if (par != null)
                {
                    return ToParameterDisplayOptions(par);
                }

                foreach (var parGroup in DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.ParameterGroup)
                {
                    if (parGroup.Name == id)
                    {
                        return ToParameterDisplayOptionsGroup(parGroup);
                    }

                    par = parGroup.Parameter.SingleOrDefault(x => x.Name == id);
                    if (par != null)
                    {
                        return ToParameterDisplayOptions(par);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Groups come first, then top-level parameters; parameters inside a group appear only
        /// within their group item, not as separate entries. Returns an empty list when the
        /// configuration is absent.
        /// </summary>
        public override IList<ParameterViewConfigurationItem> GetItems()
        {
            var result = new List<ParameterViewConfigurationItem>();
            if (DataBase.WorkParameterDB.ParameterViewConfiguration != null && DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration != null)
            {
                result.AddRange(DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.ParameterGroup.Select(ToParameterDisplayOptionsGroup));
                result.AddRange(DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.Parameter.Select(ToParameterDisplayOptions));
            }

            return result;
        }

        public override void Save(ParameterViewConfigurationItem item)
        {
            // Containers must exist before SaveCore dereferences them.
            EnsureWorkTypeParameterViewConfigurationInitialized();
            SaveCore((dynamic)item);
            Save();
        }

        /// <summary>
        /// Every item in the batch is applied to the tree before a single Save() persists the
        /// result.
        /// </summary>
        public override void Save(IList<ParameterViewConfigurationItem> items)
        {
            EnsureWorkTypeParameterViewConfigurationInitialized();
            foreach (var item in items)
            {
                SaveCore((dynamic)item);
            }

            Save();
        }

        /// <summary>
        /// Looks for the name among top-level parameters and every group's parameters together, so
        /// an existing entry is updated wherever it lives; only a new name is added at top level.
        /// SingleOrDefault throws if the name occurs more than once across these collections.
        /// </summary>
        private void SaveCore(ParameterDisplayOptions options)
        {
            var par = DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.Parameter.Union(
                DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.ParameterGroup.SelectMany(x => x.Parameter)).SingleOrDefault(x => x.Name == options.Name);
            if (par != null)
            {
                UpdateParameterViewConfiguration(par, options);
            }
            else
            {
                CreateParameterViewConfiguration(options, DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.Parameter);
            }
        }

        /// <summary>
        /// Makes the stored group match the given one: updates or adds each option, then drops
        /// stored parameters it no longer lists. Example: stored {A, B}, incoming {B, C} gives B
        /// updated, C added, A removed, leaving {B, C}.
        /// </summary>
        private void SaveCore(ParameterDisplayOptionsGroup group)
        {
            var configurationGroup = DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.ParameterGroup.SingleOrDefault(x => x.Name == group.Name);            
            if (configurationGroup != null)
            {
                configurationGroup.Ordinal = group.Ordinal;
                foreach (var options in group)
                {
                    var par = configurationGroup.Parameter.SingleOrDefault(x => x.Name == options.Name);
                    if (par != null)
                    {
                        UpdateParameterViewConfiguration(par, options);
                    }
                    else
                    {
                        CreateParameterViewConfiguration(options, configurationGroup.Parameter);
                    }
                }

                // ToList takes a snapshot first, so removing entries does not disturb the
                // enumeration that selected them.
                configurationGroup.Parameter.Where(x => !group.Any(o => o.Name == x.Name)).ToList().ForEach(x => configurationGroup.Parameter.Remove(x));
            }
            else
            {
                // A new group is filled with all its options before being attached to the
                // configuration.
                configurationGroup = new ParameterGroupViewConfiguration()
                {
                    Name = group.Name,
                    Ordinal = group.Ordinal
                };         

                foreach (var option in group)
                {
                    CreateParameterViewConfiguration(option, configurationGroup.Parameter);
                }

                DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.ParameterGroup.Add(configurationGroup);
            }
        }

        /// <summary>
        /// Checks top-level parameters first, then groups in order, and removes only the first
        /// match found; the result tells DeleteItem whether anything changed.
        /// </summary>
        private bool DeleteCore(ParameterDisplayOptions options)
        {
            var par = DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.Parameter.SingleOrDefault(x => x.Name == options.Name);
            if (par != null)
            {
                DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.Parameter.Remove(par);
                return true;
            }
            else
            {
                foreach (var parGroup in DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.ParameterGroup)
                {
                    par = parGroup.Parameter.SingleOrDefault(x => x.Name == options.Name);
                    if (par != null)
                    {
                        parGroup.Parameter.Remove(par);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Removing the group also removes every parameter nested in it.
        /// </summary>
        private bool DeleteCore(ParameterDisplayOptionsGroup group)
        {
            var configurationGroup = DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.ParameterGroup.SingleOrDefault(x => x.Name == group.Name);
            if (configurationGroup != null)
            {
                DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration.ParameterGroup.Remove(configurationGroup);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates each missing level, outer before inner, so later code can dereference
        /// WorkTypeParameterViewConfiguration without null checks.
        /// </summary>
        private void EnsureWorkTypeParameterViewConfigurationInitialized()
        {
            if (DataBase.WorkParameterDB.ParameterViewConfiguration == null)
            {
                DataBase.WorkParameterDB.ParameterViewConfiguration = new ParameterViewConfigurationXML();
            }

            if (DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration == null)
            {
                DataBase.WorkParameterDB.ParameterViewConfiguration.WorkTypeParameterViewConfiguration = new ParameterViewConfigurationXML.WorkTypeParameterViewConfigurationLocalType();
            }
        }

        /// <summary>
        /// Copies every field, including the name; DisplayMode is stored as its enum name, which
        /// ToParameterDisplayOptions parses back.
        /// </summary>
        private void UpdateParameterViewConfiguration(ParameterViewConfiguration configuration, ParameterDisplayOptions options)
        {
            configuration.Name = options.Name;
            configuration.Ordinal = options.Ordinal;
            configuration.DisplayAs = options.DisplayMode.ToString();
            configuration.NoWrapper = options.NoWrapper;
            configuration.TrueValue = options.TrueValue;
            configuration.FalseValue = options.FalseValue;
        }

        /// <summary>
        /// The new entry is filled before being added, so the target collection holds only complete
        /// entries.
        /// </summary>
        private void CreateParameterViewConfiguration(ParameterDisplayOptions options, ICollection<ParameterViewConfiguration> targetCollection)
        {
            var par = new ParameterViewConfiguration();
            UpdateParameterViewConfiguration(par, options);
            targetCollection.Add(par);
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here and throws if DisplayAs is null or names no
        /// ParameterDisplayMode member, so a bad stored value makes GetItem and GetItems fail.
        /// </summary>
        private ParameterDisplayOptions ToParameterDisplayOptions(ParameterViewConfiguration configuration)
        {
            return new ParameterDisplayOptions(configuration.Name)
            {
                Ordinal = configuration.Ordinal,
                DisplayMode = (ParameterDisplayMode)Enum.Parse(typeof(ParameterDisplayMode), configuration.DisplayAs),
                NoWrapper = configuration.NoWrapper,
                TrueValue = configuration.TrueValue,
                FalseValue = configuration.FalseValue
            };
        }

        /// <summary>
        /// Nested parameters are converted with the same mapping as top-level ones, and the group's
        /// Ordinal is copied after construction.
        /// </summary>
        private ParameterDisplayOptionsGroup ToParameterDisplayOptionsGroup(ParameterGroupViewConfiguration configuration)
        {
            return new ParameterDisplayOptionsGroup(configuration.Name, configuration.Parameter.Select(ToParameterDisplayOptions))
            {
                Ordinal = configuration.Ordinal
            };
        }
    }
}
