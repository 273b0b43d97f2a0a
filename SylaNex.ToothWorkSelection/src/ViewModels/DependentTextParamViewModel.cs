/*
 * A text parameter that depends on another one is held here as one node in a parent/child tree.
 * Each node keeps its parent and a list of dependants, and it is handed its parent when it is
 * added as a dependant. When its value changes, it broadcasts ParamValueChanged on the default
 * Messenger with its value group's reference and a dotted path (root short name + "." + UniqueId).
 * Only while active does it also notify the listener. The same path decides which broadcasts make
 * this node recheck its visibility.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;

namespace SylaNex.ToothWorkSelection.ViewModels
{
	public class DependentTextParamViewModel : TextParamViewModel, IDependentTextParamParent
	{
		private readonly DependentTextualParameter _parameter;

		private IParameterPresenter _parent;

		private List<DependentTextParamViewModel> _dependants;

		private readonly IParamValueListener _paramValueListener;


		public DependentTextParamViewModel(DependentTextualParameter parameter, string description, string toolTip, IList<AbstractTextParamValue> values, AbstractTextParamValue initialValue,
			IParamValueListener paramValueListener, List<VisibleWhen> visibilityConditions, DependentTextualParameterValueGroup valueGroup,
			 ParameterDisplayMode displayAs = ParameterDisplayMode.ShowAllBlocks
			) : base(parameter.ShortName, false, parameter.HiddenFromUser, description, toolTip, values, initialValue, visibilityConditions, null, displayAs)
		{
			_parameter = parameter;
			_paramValueListener = paramValueListener;
			ValueGroup = valueGroup;
		}

		public AParameter RootParameter => _parameter.ParentIndependent;

		public string UniqueId => _parameter.UniqueId;

		public DependentTextualParameterValueGroup ValueGroup { get; private set; }

		public override IParameterPresenter Parent => _parent;

		/// <summary>
		/// The list is created only on the first AddDependant; until then an empty sequence is
		/// returned.
		/// </summary>
		public override IEnumerable<IParameterPresenter> Dependants => _dependants ?? Enumerable.Empty<IParameterPresenter>();

		public void AddDependant(DependentTextParamViewModel dependant)
		{
			// The child learns its parent before it is stored. Repeated adds of the same child are
			// appended again.
			dependant.SetParent(this);
			if (_dependants == null)
				_dependants = new List<DependentTextParamViewModel>();
			_dependants.Add(dependant);
		}

		internal void SetParent(IParameterPresenter parent)
		{
			_parent = parent;
		}

		[Obsolete("As implementing translations, there is no such thing as LogicalShortName anymore")]
		protected override void OnValueChanged()
		{
			// A null Value yields null, which is both broadcast and passed to the listener.
			var translatedValue = Value?.LogicalShortName;
			Messenger.Default.Send(new ParamValueChanged(ParameterID, translatedValue, ValueGroup.ValueReference, IsActive, ParameterPath));
			if (IsActive)
				_paramValueListener.OnDependentValueChanged(UniqueId, translatedValue);
		}

		protected override bool AffectsVisibility(ParamValueChanged args)
		{
			// This is a character prefix test, not a segment test: own path "R.ab" matches a
			// change at "R.a". An equal path is excluded, so the node's own broadcast does not
			// count.
			return ParameterPath.StartsWith(args.ParameterPath) && !ParameterPath.Equals(args.ParameterPath);
		}

		private String ParameterPath => RootParameter.ShortName + "." + UniqueId;
	}
}
