/*
 * Exposes a tooth work to XmlSerializer as tooth number, reconstruction type, connector flag, a
 * list of numeric parameters with their allowed ranges, and material names, all read live from the
 * wrapped ToothWork. Only Number has a working setter; the other setters discard their value, so
 * reading XML back restores just the tooth id into the ToothWork made by the parameterless
 * constructor. Runtime subclasses built by TextualToothWorkXMLWrapper add the textual parameters
 * on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Xml.Serialization;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class ToothWorkXMLWrapper
    {
        /// <summary>
        /// Internal so that TextualToothWorkXMLWrapper.Create can replace the placeholder with the
        /// real tooth work after creating a generated subclass.
        /// </summary>
        internal ToothWork _toothWork;

        [XmlElement("Number")]
        public string Number
        {
            get { return _toothWork.ToothId; }
            set { _toothWork.ToothId = value; }
        }

        [XmlElement("ReconstructionType")]
        public string ReconstructionType
        {
            get { return _toothWork.WorkTypeString; }
            set { }
        }

        [XmlElement("MesialConnector")]
        public bool MesialConnector
        {
            get { return _toothWork.MesialConnector; }
            set { }
        }

        [XmlArray("Parameters"), XmlArrayItem("Parameter", typeof (NumericToothWorkParameterXMLWrapper))]
        public List<NumericToothWorkParameterXMLWrapper> ArrayOfParameter
        {
            // Builds a new list on every read: each numeric parameter becomes one entry, and each
            // item's numeric-kind dependents become extra entries after it.
            get
            {
                List<NumericToothWorkParameterXMLWrapper> retVal = new List<NumericToothWorkParameterXMLWrapper>();
                foreach (AToothWorkParameter atp in _toothWork.Items)
                {
                    if (atp is NumericToothWorkParameter)
                    {
                        NumericToothWorkParameter ntp = atp as NumericToothWorkParameter;
                        NumericToothWorkParameterXMLWrapper ntpxml = new NumericToothWorkParameterXMLWrapper(ntp);
                        if (atp is NumericToothWorkParameter)
                        {
                            if(_toothWork.WorkType != null)
                            {
                                // Range data comes from the work type's material definition whose
                                // material ShortName equals MaterialString; with no work type, no
                                // match or no parameter definition, MinValue, MaxValue and
                                // StepSize keep whatever the wrapper constructor set.
                                WorkDefinition wd = _toothWork.WorkType.UsedMaterials.FirstOrDefault(wd1 => wd1.Material.ShortName == _toothWork.MaterialString);
                                if (wd != null)
                                {
                                    NumericWorkTypeParameter nwtp = wd.FindNumericParameter(ntp.TreatmentParameter);
                                    if (nwtp != null)
                                    {
                                        ntpxml.MinValue = nwtp.MinValue;
                                        ntpxml.MaxValue = nwtp.MaxValue;
                                        ntpxml.StepSize = nwtp.StepSize;
                                    }
                                }
                            }

                            retVal.Add(
                                ntpxml);
                        }
                    }
                    // Runs for every item, numeric or not; textual-kind dependents are left out
                    // here because the generated subclasses carry them as separate properties.
                    foreach (
                        TextualDependentToothWorkParameter dtp in
                            atp.DependentParameterList.Where(
                                x => x.DependentParameterKind == DependentParameterKind.Numeric)
                        )
                    {
                        retVal.Add(new NumericToothWorkParameterXMLWrapper(new NumericToothWorkParameter
                                                                               {
                                                                                   ParameterString =  dtp.ShortName,
                                                                                   Value =
                                                                                       Convert.ToDouble(
                                                                                           dtp.DependentParamValueString)
                                                                               })
                                       {
                                           ParentParamRef = dtp.ParentParamReference
                                       });
                    }
                }

                return retVal;
            }
            set { }
        }

        [XmlElement("MaterialName")]
        public string MaterialName
        {
            get
            {
                // Prefers the material object's full name and falls back to translating
                // MaterialString when no material object is set.
                if (_toothWork.Material != null)
                {
                    return _toothWork.Material.FullName;
                }
                else
                {
                    return SylaNex.Base.WorkParameters.Model.Materials.Material.Translate(_toothWork.MaterialString);
                }
            }
            set { }
        }

        [XmlElement("Material")]
        public string Material
        {
            get { return _toothWork.MaterialString; }
            set { }
        }

        /// <summary>
        /// Kept out of the XML so that the domain object is not serialized a second time next to
        /// the wrapped fields.
        /// </summary>
        [XmlIgnore]
        public ToothWork ToothWork
        {
            get { return _toothWork; }
        }

        /// <summary>
        /// XmlSerializer and the default constructor of each generated subclass use this; the fresh
        /// ToothWork gives the Number setter something to write into.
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
