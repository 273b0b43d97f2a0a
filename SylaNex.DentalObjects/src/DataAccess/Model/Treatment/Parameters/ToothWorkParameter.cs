using System.Collections.Generic;
using System.Xml.Serialization;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;

    /// <summary>
    /// A parameter value chosen for a tooth work, kept by the parameter's short name
    /// (ParameterString), with the sub-settings that depend on it.
    /// </summary>
    public abstract class AToothWorkParameter
    {
        private IList<TextualDependentToothWorkParameter> _dependentParameters = new List<TextualDependentToothWorkParameter>();

        /// <summary>
        /// Private so only the persistence layer sets it.
        /// </summary>
        private int Id { get; set; }

        [XmlIgnore]
        public abstract object Value { get; set; }

        public abstract string ShortName { get; }

        public abstract string Description { get; }

        public string ParameterString { get; set; }

        public IList<TextualDependentToothWorkParameter> DependentParameterList
        {
            get { return _dependentParameters; }
            set { _dependentParameters = value; }
        }

        public abstract AToothWorkParameter CreateCopy();

        public abstract bool IsTheSame(AToothWorkParameter param);

        /// <summary>
        /// Adds a sub-setting and makes this parameter its parent.
        /// </summary>
        public void AddDependentParameter(TextualDependentToothWorkParameter parameter)
        {
            if (_dependentParameters == null)
            {
                _dependentParameters = new List<TextualDependentToothWorkParameter>();
            }
            parameter.ParentParameter = this;
            _dependentParameters.Add(parameter);
        }

        /// <summary>
        /// Must be called after loading or copying, so the parameter definition is looked up by
        /// short name in the given work parameters.
        /// </summary>
        public abstract void UpdateWorkParams(DAOFactory daoFactory);

        public override string ToString()
        {
            return ParameterString;
        }
    }

    /// <summary>
    /// A tooth work parameter whose definition is a T of the work parameters.
    /// </summary>
    public abstract class ToothWorkParameter<T> : AToothWorkParameter where T : AParameter
    {
        private T _treatmentParameter;

        /// <summary>
        /// The parameter definition; setting it also sets ParameterString.
        /// </summary>
        [XmlIgnore]
        public T TreatmentParameter
        {
            get { return _treatmentParameter; }
            set
            {
                _treatmentParameter = value;
                if (value != null)
                {
                    ParameterString = value.ShortName;
                }
            }
        }

        public override string Description
        {
            get { return TreatmentParameter == null ? ShortName : TreatmentParameter.Description; }
        }

        /// <summary>
        /// A definition the work parameters do not know keeps the one set before.
        /// </summary>
        public override void UpdateWorkParams(DAOFactory daoFactory)
        {
            if (daoFactory != null && ParameterString != null && daoFactory.WorkParameterDAO.GetItem(ParameterString) is T parameter)
            {
                _treatmentParameter = parameter;
            }
        }
    }
}
