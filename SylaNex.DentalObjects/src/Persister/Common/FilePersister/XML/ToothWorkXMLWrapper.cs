/*
 * Base class for the XML form of one tooth work: its properties read from a wrapped ToothWork and
 * map to fixed elements such as Number, ReconstructionType, Parameters and Material. Only Number
 * writes back; the other setters are empty. Subclasses generated at run time inherit these
 * properties and add the parameter-specific ones.
 */
using System;
using System.Collections.Generic;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using System.Xml.Serialization;
using System.Linq;
using SylaNex.Persister.Common.FilePersister.XML;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class ToothWorkXMLWrapper
    {


        /// <summary>
        /// Internal so TextualToothWorkXMLWrapper.Create can assign the real ToothWork directly
        /// after construction.
        /// </summary>
        internal ToothWork _toothWork;
        [XmlElement("Number")]
        public string Number
        {
            get
            {
                return _toothWork.ToothId;
            }
            // The only setter that reaches the tooth work, so a deserialized Number updates
            // ToothId.
            set
            {
                _toothWork.ToothId = value;
            }
        }

        [XmlElement("ReconstructionType")]
        public string ReconstructionType
        {
            get
            {
                return _toothWork.WorkTypeString;
            }
            // Empty setter: XmlSerializer writes only public read/write properties, collections
            // aside, so this keeps the value in the output while any value read back is discarded.
            set
            {
            }
        }
        [XmlElement("MesialConnector")]
        public bool MesialConnector
        {
            get
            {
                return _toothWork.MesialConnector;
            }
            set
            {
            }
        }

        [XmlArray("Parameters")]
        [XmlArrayItem("Parameter",typeof(NumericToothWorkParameterXMLWrapper))]
        public List<NumericToothWorkParameterXMLWrapper> ArrayOfParameter
        {
            // Built fresh on each read, so changes to the returned list never reach the tooth
            // work.
            get
            {
                List<NumericToothWorkParameterXMLWrapper> lResult = new List<NumericToothWorkParameterXMLWrapper>();
                foreach (AToothWorkParameter param in _toothWork.Items)
                {
                    if (param is NumericToothWorkParameter)
                    {
                        NumericToothWorkParameter lParam = param as NumericToothWorkParameter;
                        NumericToothWorkParameterXMLWrapper lWrapper = new NumericToothWorkParameterXMLWrapper(lParam);
                        if (param is NumericToothWorkParameter)
                        {
                            // Range and step come from the work type's material entry whose
                            // ShortName matches the tooth's material string; with no work type, no
                            // match or no matching parameter, they are not set.
                            if (_toothWork.WorkType != null)
                            {
                                WorkDefinition lWorkDefinition = _toothWork.WorkType.UsedMaterials.FirstOrDefault(wd => wd.Material.ShortName == _toothWork.MaterialString);
                                if (lWorkDefinition != null)
                                {
                                    SylaNex.Base.WorkParameters.Model.Treatment.Parameters.NumericWorkTypeParameter lWorkTypeParam = lWorkDefinition.FindNumericParameter(lParam.TreatmentParameter);
                                    if (lWorkTypeParam != null)
                                    {
                                        lWrapper.MinValue = lWorkTypeParam.MinValue;
                                        lWrapper.MaxValue = lWorkTypeParam.MaxValue;
                                        lWrapper.StepSize = lWorkTypeParam.StepSize;
                                    }

                                }
                            }
                            lResult.Add(lWrapper);
                        }
                    }
                    // Runs for every item, numeric or not: each Numeric-kind dependent becomes its
                    // own Parameter entry carrying the dependent's ShortName and a ParentParamRef
                    // to its parent.
                    foreach (TextualDependentToothWorkParameter depParam in param.DependentParameterList.Where(x => x.DependentParameterKind == SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParameterKind.Numeric))
                    {
                        lResult.Add(new NumericToothWorkParameterXMLWrapper(new NumericToothWorkParameter()
                        { ParameterString = depParam.ShortName, Value = Convert.ToDouble(depParam.DependentParamValueString) }) { ParentParamRef = depParam.ParentParamReference });
                    }
                    
                }
                return lResult;
            }
            set
            {
            }
        }


        [XmlElement("MaterialName")]
        public string MaterialName
        {
            get
            {
                // Prefers the material object's full name and falls back to Material.Translate of
                // the material string.
                if (_toothWork.Material != null)
                    return _toothWork.Material.FullName;
                else
                    return SylaNex.Base.WorkParameters.Model.Materials.Material.Translate(_toothWork.MaterialString);

            }
            set
            {
            }
        }

        [XmlElement("Material")]
        public string Material
        {
            get
            {
                return _toothWork.MaterialString;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gives code access to the wrapped object without serializing it.
        /// </summary>
        [XmlIgnore]
        public ToothWork ToothWork
        {
            get
            {
                return _toothWork;
            }
        }
        /// <summary>
        /// A placeholder ToothWork keeps the getters from failing on an instance made without one,
        /// as by XmlSerializer or Activator.
        /// </summary>
        public ToothWorkXMLWrapper()
        {
            _toothWork = new ToothWork();
        }
        public ToothWorkXMLWrapper(ToothWork toothWork)
        {
            _toothWork = toothWork;
        }


    }
}
