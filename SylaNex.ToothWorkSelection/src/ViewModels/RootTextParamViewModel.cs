/*
 * A top-level text parameter sits at the root of the dependant tree. Its description and tooltip
 * come translated through the configuration helper, and it starts with no visibility conditions.
 * On a value change it broadcasts its parameter's short name and display short name, with no value
 * reference and no path. Only while active does it pass the underlying ParamTextValue to the
 * listener.
 */
using System.Collections.Generic;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using System;
using SylaNex.ToothWorkSelection.Helpers;
using SylaNex.DentalObjects.Model;
using GalaSoft.MvvmLight.Messaging;

namespace SylaNex.ToothWorkSelection.ViewModels
{
	public class RootTextParamViewModel : TextParamViewModel, IDependentTextParamParent
	{
		/// <summary>
		/// Lazy builds the list on first use, so Dependants never returns null.
		/// </summary>
		private readonly Lazy<List<DependentTextParamViewModel>> _dependants = new Lazy<List<DependentTextParamViewModel>>(() => new List<DependentTextParamViewModel>());

		private readonly IParamValueListener _listener;
		public RootTextParamViewModel(TextualWorkTypeParameter param, IList<AbstractTextParamValue> values, AbstractTextParamValue initialValue, IParamValueListener listener, IMaterialConfigurationHelper configurationHelper) : base(param.ShortName, param.IsAdvancedParameter,
			param.IsHiddenFromUser(), 
			configurationHelper.Translate(param.Parameter), configurationHelper.TranslateToolTip(param.Parameter), values, initialValue, new List<VisibleWhen>(), null, ParameterDisplayMode.ShowAllBlocks)
		{
			Parameter = param;
			_listener = listener;
		}

		public TextualWorkTypeParameter Parameter { get; private set; }

		public override IEnumerable<IParameterPresenter> Dependants => _dependants.Value;

		public void AddDependant(DependentTextParamViewModel dependant)
		{
			dependant.SetParent(this);
			_dependants.Value.Add(dependant);
		}

		[Obsolete("As implementing translations, there is no such thing as LogicalShortName anymore")]
		protected override void OnValueChanged()
		{
			Messenger.Default.Send(new ParamValueChanged(Parameter.Parameter.ShortName, Value?.DisplayShortName, null, IsActive, null));
			if (IsActive)
				_listener.OnTextualValueChanged(Parameter.Parameter, Value == null ? null : ((SimpleTextParamValueViewModel)Value).InnerValue as ParamTextValue);
		}
	}
}
