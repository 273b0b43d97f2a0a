using DentalConfig;

using SylaNex.DataAccess.Model.Treatment.Parameters;

using System;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML;

/// <summary>
/// XML wrapper for <see cref="NumericToothWorkParameter"/>
/// </summary>
public class NumericToothWorkParameterXMLWrapper
{
    NumericToothWorkParameter _param;

    /// <summary>
    /// Order fixes the sequence Type, Value, MinValue, MaxValue, StepSize. Once one element has an
    /// Order, XmlSerializer requires it on every serialized element.
    /// </summary>
    [XmlElement(ElementName = "Value", Order = 1)]
    public Double Value
    {
        get { return (double)_param.Value; }
        // A value read from a file is discarded.
        set { }
    }

    [XmlElement(ElementName = "Type", Order = 0)]
    public String Type
    {
        get { return _param.ParameterString; }
        set { _param.ParameterString = value; }
    }

    [XmlElement(ElementName = "MinValue", Order = 2)]
    public Double MinValue { get; set; }

    [XmlElement(ElementName = "MaxValue", Order = 3)]
    public Double MaxValue { get; set; }

    [XmlElement(ElementName = "StepSize", Order = 4)]
    public Double StepSize { get; set; }

    [XmlAttribute]
    public string ParentParamRef { get; set; }

    #region XMLSpecified

    public bool StepSizeSpecified
    {
        get
        {
            // NaN means "no step size", so the element needs both the setting and a real number.
            return (Config.ApplicationSettings.StoreParamStepSizeToProjectFile && !Double.IsNaN(StepSize));
        }
    }

    #endregion


    /// <summary>
    /// Do not call this method! It is needed for serializers
    /// </summary>
    private NumericToothWorkParameterXMLWrapper() : base()
    {
        // Gives the serializer a parameter object to write Type into.
        _param = new NumericToothWorkParameter();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="param">the tooth work parameter to be wrapped</param>
    public NumericToothWorkParameterXMLWrapper(NumericToothWorkParameter param)
    {
        _param = param;
        // Without an explicit range the range collapses to the value. For example, value 0.5 gives
        // MinValue 0.5 and MaxValue 0.5.
        MinValue = Value;
        MaxValue = Value;
        StepSize = Double.NaN;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="param">the tooth work parameter to be wrapped</param>
    public NumericToothWorkParameterXMLWrapper(NumericToothWorkParameter param, double minValue, double maxValue, double stepSize)
    {
        _param = param;
        MinValue = minValue;
        MaxValue = maxValue;
        StepSize = stepSize;
    }
}
