/*
 * Declares lookups that return a ParamValueHighlightColorResolver for a parameter in a given
 * context. There are five parameter kinds: numeric, numeric-enum and tooth-work numeric parameters
 * carry a double default, and the two textual kinds carry a ParamTextValue default. Each kind has
 * two overloads: one takes a work type plus a material, the other a work definition, and both also
 * take a practice.
 */
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.ToothWorkSelection.Views;

namespace SylaNex.ToothWorkSelection.Controllers
{
    public interface IColorResolverProvider
    {
        /// <summary>
        /// The default is passed by ref, so an implementation can read the caller's value and write
        /// a different one back along with the resolver it returns.
        /// </summary>
        ParamValueHighlightColorResolver GetColorResolver(NumericWorkTypeParameter param, WorkType wt, Material mat, Practice p, ref double defaultValue);
        ParamValueHighlightColorResolver GetColorResolver(NumericWorkTypeParameter param, WorkDefinition wd, Practice p, ref double defaultValue);

        ParamValueHighlightColorResolver GetColorResolver(NumericEnumWorkTypeParameter param, WorkType wt, Material mat, Practice p, ref double defaultValue);
        ParamValueHighlightColorResolver GetColorResolver(NumericEnumWorkTypeParameter param, WorkDefinition wd, Practice p, ref double defaultValue);

        ParamValueHighlightColorResolver GetColorResolver(NumericToothWorkParameter param, WorkType wt, Material mat, Practice p, ref double defaultValue);
        ParamValueHighlightColorResolver GetColorResolver(NumericToothWorkParameter param, WorkDefinition wd, Practice p, ref double defaultValue);

        /// <summary>
        /// Textual overloads take the default as a ParamTextValue rather than a double, with the
        /// same ref read-and-write semantics.
        /// </summary>
        ParamValueHighlightColorResolver GetColorResolver(TextualWorkTypeParameter param, WorkType wt, Material mat, Practice p, ref ParamTextValue defValue);
        ParamValueHighlightColorResolver GetColorResolver(TextualWorkTypeParameter param, WorkDefinition wd, Practice p, ref ParamTextValue defValue);

        ParamValueHighlightColorResolver GetColorResolver(TextualToothWorkParameter param, WorkType wt, Material mat, Practice p, ref ParamTextValue defValue);
        ParamValueHighlightColorResolver GetColorResolver(TextualToothWorkParameter param, WorkDefinition wd, Practice p, ref ParamTextValue defValue);
    }
}
