/*
 * A user control that shows one numeric enumerated work-type parameter and tracks the
 * DoubleEnumValue currently chosen. Its XAML binds to the parameter through DataContext. Setting
 * CurrentValue first raises PropertyChanged for bindings and then CurrentValueChanged with the old
 * and new values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System.ComponentModel;

namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// Interaction logic for NumericParamEnumView.xaml
    /// </summary>
    public partial class NumericParamEnumView : UserControl, INotifyPropertyChanged
    {
        DoubleEnumValue _currValue;
        public DoubleEnumValue CurrentValue
        {
            get
            {
                return this._currValue;
            }
            set
            {
                // Every assignment raises both events, even when the new value equals the old one.
                DoubleEnumValue oldValue = this._currValue;
                this._currValue = value;
                OnPropertyChanged("CurrentValue");
                OnCurrentValueChanged(oldValue, this._currValue);
            }
        }

        public NumericEnumWorkTypeParameter Parameter
        {
            get;
            private set;
        }

        public NumericParamEnumView()
        {
            this.InitializeComponent();
        }

        public NumericParamEnumView(NumericEnumWorkTypeParameter param)
            :this()
        {
            this.Parameter = param;
            this.DataContext = param;
            // This seeds the selection from the parameter's stored value, so the setter raises
            // both events during construction.
            this.CurrentValue = param.Value;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        protected void OnCurrentValueChanged(DoubleEnumValue oldValue, DoubleEnumValue newValue)
        {
            Action<NumericParamEnumView, DoubleEnumValue, DoubleEnumValue> handler = CurrentValueChanged;
            if (handler != null)
            {
                handler(this, oldValue, newValue);
            }
        }

        /// <summary>
        /// Handlers receive the view, then the old value, then the new value.
        /// </summary>
        public event Action<NumericParamEnumView, DoubleEnumValue, DoubleEnumValue> CurrentValueChanged;

        #endregion
    }
}
