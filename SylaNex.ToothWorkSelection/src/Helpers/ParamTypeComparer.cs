/*
 * Orders parameter presenters by kind: the text, group and read-only text presenters share index
 * 0, enum presenters get 1 and numeric presenters get 2. The result is the difference of the two
 * indices, so presenters of the same kind compare as 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SylaNex.ToothWorkSelection.ViewModels;

namespace SylaNex.ToothWorkSelection.Helpers
{
    /// <summary>
    /// Used to group params by type (Text, Enum, Numeric)
    /// </summary>
    internal class ParamTypeComparer :
        IComparer<IParameterPresenter>
    {
        public int Compare(
            IParameterPresenter x,
            IParameterPresenter y)
        {
            var groupsOfTypes = new List<List<Type>>
            {
                new List<Type>
                {
                    typeof(TextParamViewModel),
                    typeof(ParamGroupViewModel),
                    typeof(ReadOnlyTextParamViewModel),
                },

                new List<Type>
                {
                    typeof(EnumParamViewModel),
                },

                new List<Type>
                {
                    typeof(NumericParamViewModel),
                },
            };

            // IsAssignableFrom lets subclasses count as their listed type, and the first matching
            // group wins. A null presenter fails at GetType, and an unlisted kind throws
            // NotSupportedException.
            int x_Index = groupsOfTypes.FindIndex(types => types.Any(t => t.IsAssignableFrom(x.GetType())));
            int y_Index = groupsOfTypes.FindIndex(types => types.Any(t => t.IsAssignableFrom(y.GetType())));

            if (x_Index == -1 || y_Index == -1)
            {
                throw new NotSupportedException("Unhandled parameter view model type");
            }

            return x_Index - y_Index;
        }
    }
}
