using SylaNex.Base.WorkParameters.Model.Treatment;

namespace SylaNex.DataAccess.Model.Treatment.TreatmentParameters
{
    using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;

    /// <summary>
    /// The value (short name) chosen for a textual treatment parameter of a treatment (table
    /// treatmentvaluedparameters, PARAM_TYPE 'TEXTUAL').
    /// </summary>
    public class ValuedTextualTreatmentParameter
    {
        private TextualTreatmentParameter _parameter;
        private DAOFactory _daoFactory;

        private int Id { get; set; }

        public string ParameterString { get; set; }

        public string ValueString { get; set; }

        public string ShortName
        {
            get { return ParameterString; }
        }

        /// <summary>
        /// The parameter definition, looked up by short name once UpdateWorkParams supplied the
        /// work parameters; null until then or when they do not know it.
        /// </summary>
        public TextualTreatmentParameter Parameter
        {
            get
            {
                if (_parameter == null && ParameterString != null && _daoFactory != null)
                {
                    _parameter = _daoFactory.TreatmentParameterDAO.GetItem(ParameterString);
                }
                return _parameter;
            }
        }

        public string Description
        {
            get { return Parameter == null ? ShortName : Parameter.Description; }
        }

        public string FullName
        {
            get { return string.Format("{0}({1})", Description, ShortName); }
        }

        internal void UpdateWorkParams(DAOFactory daoFactory)
        {
            _daoFactory = daoFactory;
            _parameter = null;
        }

        public override string ToString()
        {
            return ParameterString + "/" + ValueString;
        }
    }
}
