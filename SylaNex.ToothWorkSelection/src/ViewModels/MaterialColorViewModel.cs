/*
 * View model for choosing a color value of a textual material parameter. The constructor turns
 * each configured value into a MaterialColorValueViewModel. It then selects the entry matching the
 * initial value, or else the parameter's current value, or else its default. A null written back
 * by the view is undone asynchronously rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using GalaSoft.MvvmLight;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    class MaterialColorViewModel : ViewModelBase
    {
        public MaterialColorViewModel(ValuedTextualMaterialParameter param, TextualMaterialParameterValue initialValue)
        {
            this.Param = param;


            Values = param.ParameterValueList.Select(v => new MaterialColorValueViewModel() { Description = v.Description, ToolTip = v.ToolTip, DisplayShortName = v.ShortName, Category = v.CategoryString, Background = v.Metadata != null && v.Metadata.DisplayOptions != null ? v.Metadata.DisplayOptions.Background : null }).ToList();

            // Single throws when no item, or more than one item, has the chosen short name. The
            // value list must therefore contain that name exactly once.
            Value = Values.Single(v => v.DisplayShortName == (initialValue ?? (TextualMaterialParameterValue)param.Value ?? param.DefaultValue).ShortName);
        }

        public ValuedTextualMaterialParameter Param { get; private set; }

        public IList<MaterialColorValueViewModel> Values
        {
            get => _values;
            set
            {
                _values = value;
            }
        }

        MaterialColorValueViewModel _value;
        public MaterialColorValueViewModel Value
        {
            get => _value;
            set
            {
                // check if the set is done from the view
                if (value == null)
                {
                    // Deferring the restore to the dispatcher re-raises Value after the view's own
                    // update has finished. The control then shows the previous item again.
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => //straight call would result in infinite loop
                    {
                        Value = _value; // restore previous state
                    }));
                }
                else
                {
                    _value = value;

                    this.RaisePropertyChanged(() => Value);
                    this.RaisePropertyChanged(() => CurrentValueString);
                }
            }
        }

        public string CurrentValueString => Value.DisplayShortName;

        public string DisplayType { get; set; } 

        private IList<MaterialColorValueViewModel> _values;
    }
}
