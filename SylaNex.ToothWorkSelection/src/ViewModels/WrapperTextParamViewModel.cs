using SylaNex.ToothWorkSelection.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;


namespace SylaNex.ToothWorkSelection.ViewModels
{
    public class WrapperTextParamViewModel : TextParamViewModel, IGroupableParameter, IParameterPresenter
    {
        /// <summary>
        /// Shows the original parameter under another name and values; the original is hidden so
        /// only the wrapper shows.
        /// </summary>
        public WrapperTextParamViewModel(TextParamViewModel originalParam, string parameterID, string description, string toolTip, IList<AbstractTextParamValue> values,
            AbstractTextParamValue initialValue, List<VisibleWhen> visibilityConditions, AbstractTextParamValue deselectValue, DentalObjects.Model.Treatment.Parameters.ParameterDisplayMode displayAs)
            : base(parameterID, originalParam.IsAdvancedParameter, false, description, toolTip, values, initialValue, visibilityConditions, deselectValue, displayAs)
        {
            OriginalParam = originalParam;
            originalParam.IsHiddenFromUser = true;
        }

        public TextParamViewModel OriginalParam { get; private set; }

        public IParameterPresenter OriginalParamPresenter => OriginalParam;

        public override IParameterPresenter Parent => OriginalParam.Parent;

        public override IEnumerable<IParameterPresenter> Dependants => OriginalParam.Dependants;

        protected override void OnValueChanged()
        {
            // A NO_SET choice leaves the wrapped option untouched and sends nothing.
            if (Value is not null && Value.Represents(SimpleTextParamValueViewModel.NO_SET))
            {
                //IGNORE NO_SET
                return;
            }

            // The wrapped value is matched by LogicalShortName; more than one match makes
            // SingleOrDefault throw, and no match clears the value.
            OriginalParam.Value = Value == null ? null : OriginalParam.Values.SingleOrDefault(v => Value.Represents(v.LogicalShortName));

            //This notification is useless in this case besides informing the parent, since the original parameter itself is the one that will send the notif. through original OnValueChanged

            [Obsolete("As implementing translations, there is no such thing as LogicalShortName anymore")]
            void SendDeprecated()
            {
                // The path is always null; the value group reference is sent only when the wrapped
                // option is a dependent one.
                Messenger.Default.Send(new ParamValueChanged(ParameterID, Value?.LogicalShortName, (OriginalParam as DependentTextParamViewModel)?.ValueGroup.ValueReference, IsActive, null));
            }

            SendDeprecated();
        }
    }
}
