/*
 * Converts work-parameter data between its XML form and its business objects, in both directions.
 * Dependent parameters sit in two lists by kind: Add picks the list from the kind, and ForEach
 * walks them and hands back the kind, so the two calls mirror each other. Value metadata carries
 * module restrictions, either one module or nested compositions handled recursively, and display
 * options whose background is a linear gradient. Each metadata conversion returns null when it
 * finds neither restrictions nor display options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.Base.WorkParameters.DAO.Parameters
{
    static class WorkTypesExtentions
    {
        /// <summary>
        /// Only Textual and Numeric are accepted. Any other kind throws ArgumentException before
        /// anything is added.
        /// </summary>
        public static void Add(this DependentParameterCollection collection, DependentParameterXML parameter, DependentParameterKind parameterKind)
        {
            if (parameterKind == DependentParameterKind.Textual)
            {
                collection.DependentTextualParameter.Add(parameter);
            }
            else if (parameterKind == DependentParameterKind.Numeric)
            {
                collection.DependentNumericEnumParameter.Add(parameter);
            }
            else
            {
                throw new ArgumentException("Unsupported DependentParameterKind", nameof(parameterKind));
            }
        }

        /// <summary>
        /// Visits every textual item before any numeric one and tags each item with the kind of its
        /// list. Passing the callback's arguments to Add therefore rebuilds the same split.
        /// </summary>
        public static void ForEach(this DependentParameterCollection collection, Action<DependentParameterXML, DependentParameterKind> action)
        {
            foreach (DependentParameterXML item in collection.DependentTextualParameter)
            {
                action(item, DependentParameterKind.Textual);
            }
            foreach (DependentParameterXML item in collection.DependentNumericEnumParameter)
            {
                action(item, DependentParameterKind.Numeric);
            }
        }

        /// <summary>
        /// metadataXml must not be null, because its ValueRestrictions is read at once. When both
        /// RequiredModule and RequiredModules are set, the single module wins.
        /// </summary>
        public static ParameterValueMetadata ToParameterValueMetadataBO(this ParameterValueMetadataXml metadataXml)
        {
            ModuleRestriction moduleRestriction = null;
            // Casting to object makes each null check a plain reference comparison that bypasses
            // any overloaded == operator.
            if ((object)metadataXml.ValueRestrictions != null)
            {
                if ((object)metadataXml.ValueRestrictions.ModuleRestriction != null)
                {
                    if ((object)metadataXml.ValueRestrictions.ModuleRestriction.RequiredModule != null)
                    {
                        moduleRestriction = new SingleModuleRestriction(metadataXml.ValueRestrictions.ModuleRestriction.RequiredModule);
                    }
                    else if ((object)metadataXml.ValueRestrictions.ModuleRestriction.RequiredModules != null)
                    {
                        moduleRestriction = metadataXml.ValueRestrictions.ModuleRestriction.RequiredModules.ToCompositeModuleRestriction();
                    }
                }
            }
            // A null DisplayOptions is fine here, because the extension method returns null for
            // it.
            ValueDisplayOptions displayOptions = metadataXml.DisplayOptions.ToValueDisplayOptionsBO();
            if ((object)moduleRestriction == null && (object)displayOptions == null)
            {
                return null;
            }

            // The restriction group is built even when moduleRestriction is null, so the result
            // can have a group with no module restriction.
            return new ParameterValueMetadata
                (
                    new ValueRestrictionGroup(moduleRestriction),
                    displayOptions
                );
        }

        /// <summary>
        /// affectedValue only goes into the XML object. A null metadataBO gives null.
        /// </summary>
        public static ParameterValueMetadataXml ToParameterValueMetadataXml(this ParameterValueMetadata metadataBO, string affectedValue)
        {
            if (metadataBO == null)
            {
                return null;
            }

            ValueRestrictionGroupXml restrictionGroup = null;
            if (metadataBO.Restrictions != null)
            {
                // An empty group is still created when Restrictions exists without a module
                // restriction, so the XML is not null even if display options are missing.
                restrictionGroup = new ValueRestrictionGroupXml();
                if (metadataBO.Restrictions.ModuleRestriction != null)
                {
                    restrictionGroup.ModuleRestriction = new ValueRestrictionGroupXml.ModuleRestrictionLocalType();
                    SingleModuleRestriction singleModuleRestriction = metadataBO.Restrictions.ModuleRestriction as SingleModuleRestriction;
                    if ((object)singleModuleRestriction != null)
                    {
                        restrictionGroup.ModuleRestriction.RequiredModule = singleModuleRestriction.ModuleName;
                    }
                    else
                    {
                        // Any module restriction that is not a SingleModuleRestriction is cast to
                        // CompositeModuleRestriction, so any other subclass throws
                        // InvalidCastException here.
                        restrictionGroup.ModuleRestriction.RequiredModules = ((CompositeModuleRestriction)metadataBO.Restrictions.ModuleRestriction).ToModuleComposition();
                    }
                }
            }
            ParameterValueDisplayOptionsXml displayOptionsXml = metadataBO.DisplayOptions.ToValueDisplayOptionsXml();

            if ((object)restrictionGroup == null && (object)displayOptionsXml == null)
            {
                return null;
            }

            return new ParameterValueMetadataXml()
            {
                AffectedValue = affectedValue,
                ValueRestrictions = restrictionGroup,
                DisplayOptions = displayOptionsXml,
            };
        }

        /// <summary>
        /// Builds the restriction from the composition's single module names first and then its
        /// nested compositions, each converted recursively.
        /// </summary>
        public static CompositeModuleRestriction ToCompositeModuleRestriction(this ModuleComposition composition)
        {
            var singleModules = composition.Module.Select(x => new SingleModuleRestriction(x));
            IEnumerable<ModuleRestriction> compositeModules = composition.Modules.Select(x => ToCompositeModuleRestriction(x));
            // Test is parsed without regard to case, so a lower-case member name parses the same.
            // A name that matches no member makes Enum.Parse throw.
            var compType = (CompositeModuleRestriction.CompositionType)Enum.Parse(typeof(CompositeModuleRestriction.CompositionType), composition.Test, true);
            return new CompositeModuleRestriction
                (
                    singleModules
                        .Concat(compositeModules),
                    compType,
                    composition.Invert
                );
        }

        /// <summary>
        /// Reverses ToCompositeModuleRestriction. Test is written with the enum's ToString so it
        /// parses back. Children are grouped by type, so interleaved singles and composites come
        /// back singles first, and children of any other type are not written.
        /// </summary>
        private static ModuleComposition ToModuleComposition(this CompositeModuleRestriction cmr)
        {           
            var composition = new ModuleComposition()
            {
                Invert = cmr.IsInverted,
                Test = cmr.Composition.ToString(),
            };

            foreach (var innerRestriction in cmr.OfType<SingleModuleRestriction>())
            {
                composition.Module.Add(innerRestriction.ModuleName);
            }
            foreach (var innerRestriction in cmr.OfType<CompositeModuleRestriction>())
            {
                composition.Modules.Add(ToModuleComposition(innerRestriction));
            }

            return composition;
        }

        /// <summary>
        /// Start and end points are set only when present; otherwise the brush keeps its defaults.
        /// </summary>
        private static System.Windows.Media.LinearGradientBrush ToBrush(this LinearGradientColor color)
        {
            System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush();
            if ((object)color.StartPoint != null)
            {
                brush.StartPoint = new Point(color.StartPoint.X, color.StartPoint.Y);
            }
            if ((object)color.EndPoint != null)
            {
                brush.EndPoint = new Point(color.EndPoint.X, color.EndPoint.Y);
            }

            foreach (LinearGradientColor.StopLocalType item in color.Stop)
            {
                System.Windows.Media.GradientStop gradient = new System.Windows.Media.GradientStop()
                {
                    Color = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(item.Color)),
                };
                if (item.Offset != null)
                {
                    // A stop without an offset keeps the GradientStop default of 0.
                    gradient.Offset = item.Offset.Value;
                }
                brush.GradientStops.Add(gradient);
            }
            return brush;
        }

        private static LinearGradientColor ToLinearGradientColor(this System.Windows.Media.LinearGradientBrush brush)
        {
            // Both points are always written, even default ones, so reading back sets them
            // explicitly.
            LinearGradientColor color = new LinearGradientColor()
            {
                StartPoint = new PointXml()
                {
                    X = brush.StartPoint.X,
                    Y = brush.StartPoint.Y
                },
                EndPoint = new PointXml()
                {
                    X = brush.EndPoint.X,
                    Y = brush.EndPoint.Y
                },
            };

            foreach (System.Windows.Media.GradientStop stop in brush.GradientStops)
            {
                color.Stop.Add(new LinearGradientColor.StopLocalType()
                {
                    Color = stop.Color.ToString(),
                    Offset = stop.Offset
                });
            }

            return color;
        }

        public static ValueDisplayOptions? ToValueDisplayOptionsBO(this ParameterValueDisplayOptionsXml options)
        {
            if ((object)options == null)
            {
                return null;
            }

            // Only the background is carried over. Options without a BackgroundColor become
            // options with a null Background.
            return new ValueDisplayOptions()
            {
                Background = options.BackgroundColor != null ? options.BackgroundColor.ToBrush() : null,
            };
        }

        public static ParameterValueDisplayOptionsXml? ToValueDisplayOptionsXml(this ValueDisplayOptions? options)
        {
            if (options == null)
            {
                return null;
            }

            return new ParameterValueDisplayOptionsXml() 
            {
                BackgroundColor = options.Background != null && options.Background is System.Windows.Media.LinearGradientBrush ? ((System.Windows.Media.LinearGradientBrush)options.Background).ToLinearGradientColor() : null
            };
        }
    }
}
