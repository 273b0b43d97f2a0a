/*
 * Defines the abstract base for work-type parameters: a non-generic base exposing ShortName and an
 * advanced flag, and a generic layer that binds a parameter definition of type T to a current
 * Value and a SpecificValue. The advanced flag is read from the bound Parameter and is false when
 * none is bound. Extension methods read the hidden and advanced flags for the numeric,
 * numeric-enum and textual work-type parameter types. Two small serializable holders describe a
 * textual dependency and a named list of materials.
 */
using System;
using System.Collections.Generic;
using SylaNex.DentalObjects.Model.Treatment;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
	[Serializable]
	public abstract class WorkTypeParameterBase {
		protected WorkTypeParameterBase() { }

		public abstract bool IsAdvancedParameter { get; }
		public abstract string ShortName { get; }
	}

	[Serializable]
	public abstract class AWorkTypeParameter<T, ValueType, NullableValueType> : WorkTypeParameterBase where T : AParameter
	{
		public abstract T Parameter { get; set; }

		public override String ToString()
		{
			// string.Format prints a null Value as empty text, e.g. "name: X, value: ".
			return string.Format("name: {0}, value: {1}", ShortName, Value);
		}

		public abstract String Description { get; }
		public abstract ValueType Value { get; set; }
		public abstract NullableValueType SpecificValue { get; set; }

		public override bool IsAdvancedParameter
		{
			get
			{
				// Null-guarded here, unlike the extension helpers below, which dereference
				// Parameter unconditionally.
				return Parameter != null && Parameter.AdvancedParameter;
			}
		}
	}

	/// <summary>
	/// Extension methods that read the flags straight from Parameter; a work-type parameter without
	/// Parameter throws.
	/// </summary>
	public static class WorkTypeParameterHelperClass {
		public static bool IsHiddenFromUser(this NumericWorkTypeParameter aParam) {
			return aParam.Parameter.HiddenFromUser;
		}
		public static bool IsHiddenFromUser(this NumericEnumWorkTypeParameter aParam) {
			return aParam.Parameter.HiddenFromUser;
		}
		public static bool IsHiddenFromUser(this TextualWorkTypeParameter aParam) {
			return aParam.Parameter.HiddenFromUser;
		}

		public static bool IsAdvancedParameter(this NumericWorkTypeParameter aParam) {
			return aParam.Parameter.AdvancedParameter;
		}
		public static bool IsAdvancedParameter(this NumericEnumWorkTypeParameter aParam) {
			return aParam.Parameter.AdvancedParameter;
		}
		public static bool IsAdvancedParameter(this TextualWorkTypeParameter aParam) {
			return aParam.Parameter.AdvancedParameter;
		}

	}

	[Serializable]
	public class DependentTextualWorkTypeParameter {

		public TextualWorkTypeParameter Parent { get; set; }
		public string ShortName { get; set; }
	}

	[Serializable]
	public class MaterialRestriction
	{
		public string Name { get; set; }
		/// <summary>
		/// Not initialized, so it is null until assigned.
		/// </summary>
		public List<string> MaterialList { get; set; }
	}
}
