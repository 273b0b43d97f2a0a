using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.ToothWorkSelection.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;


namespace SylaNex.ToothWorkSelection
{
    public static class Helper
    {
        /// <summary>
        /// Converts a <see cref="TextualWorkTypeParameter"/> to a <see cref="TextualToothWorkParameter"/>, allowing overwriting for dependent parameters
        /// </summary>
        /// <param name="textParam">The TextualWorkTypeParameter from defintions</param>
        /// <param name="wd">The workdefinition container of it, for index mapping purposes</param>
        /// <param name="defaultValue">The <see cref="ParamTextValue"/> to be used</param>
        /// <param name="paramOverwriteFunc">A function taking two strings, a parameter unique id and the String value, to use to overwrite the dependent parameters.</param>
        /// <param name="workParamsInfo">An info about the indexes / dependent params.</param>
        public static TextualToothWorkParameter ConvertTextualWorkTypeParameter(TextualWorkTypeParameter textParam,
            WorkDefinition wd, ParamTextValue defaultValue, Func<string, string, string> paramOverwriteFunc,
            WorkParamsInfo workParamsInfo)
        {
            //create default group viewmodel
            var collection = InputToViewModelTransformer.CreateParameterPresentersFromTextualParam(textParam, wd, defaultValue,
                new Dictionary<string, string>(), new FakeListener(), workParamsInfo);

            // Flattening and filtering to text view models discards any non-text presenters, so
            // only textual parameters reach the conversion.
            var textViewModel = collection.Flatten(false).OfType<TextParamViewModel>().ToList();
            
            // Only the first converted parameter is returned; the flattened collection is expected
            // to yield the parameter built from textParam first.
            var returnParam = ViewModelToToothWorkTransformer.ConvertToToothWorkParameters(textViewModel)[0];
            foreach (TextualDependentToothWorkParameter param in returnParam.DependentParameterList)
            {
                // The override function receives the dependent parameter's unique id and its
                // current value, and whatever it returns replaces that value unchanged.
                param.DependentParamValueString = paramOverwriteFunc(param.DependentParameterString, param.DependentParamValueString);
            }
            return returnParam;
        }

        /// <summary>
        /// Listener with empty handlers, passed when presenters are built only to be converted, so
        /// value changes during construction trigger no side effects.
        /// </summary>
        public class FakeListener : IParamValueListener
        {
            public void OnTextualValueChanged(TextualParameter textParam, ParamTextValue newValue) { }

            public void OnDependentValueChanged(string depParamUniqueId, string newValueString) { }

            public void OnNumericValueChanged(string numParamShortName, double newValue) { }

            public void OnNumericEnumValueChanged(NumericParameterEnumerative param,ParameterValueOption<double> newValue) { }
        }
    }
}
