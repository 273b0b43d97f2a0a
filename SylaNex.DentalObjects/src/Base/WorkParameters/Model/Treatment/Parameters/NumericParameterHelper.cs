/*
 * Maps a work-parameter type to a highlight color, in both WPF and WinForms forms. The static
 * constructor fills the WPF table and then converts each entry into the WinForms table, so both
 * tables always hold the same keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    public sealed class NumericParameterHelper
    {
		private static readonly Dictionary<Type, Color> paramColorByTypeCache;
		private static readonly Dictionary<Type, System.Drawing.Color> paramWinColorByTypeCache;

		static NumericParameterHelper()
		{
			paramColorByTypeCache = new Dictionary<Type, Color>()
													{
														{typeof (NumericWorkTypeParameter), Colors.Red},
														{typeof(Materials.NumericWorkDefinitionParameter),Colors.Yellow}
													};
			paramWinColorByTypeCache = new Dictionary<Type, System.Drawing.Color>();
			foreach (var kv in paramColorByTypeCache)
			{
				paramWinColorByTypeCache.Add(kv.Key, DentalConfig.Utils.ColorUtil.ToWinformsColor(kv.Value));
			}
		}

		/// <summary>
		/// The lookup uses the exact Type, so a subclass does not inherit its base type's color.
		/// </summary>
		public static Color GetColorWPF(Type t)
		{
			Color c = Colors.White;
			paramColorByTypeCache.TryGetValue(t, out c);
			return c;
		}

		public static System.Drawing.Color GetColorWinForms(Type t)
		{
			System.Drawing.Color c = System.Drawing.Color.White;
			paramWinColorByTypeCache.TryGetValue(t, out c);
			return c;
		}
    }
}
