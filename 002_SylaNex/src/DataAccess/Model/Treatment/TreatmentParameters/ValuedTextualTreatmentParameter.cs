using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model.Treatment;

namespace SylaNex.DataAccess.Model.Treatment.TreatmentParameters
{
    /// <summary>
    /// A textual treatment parameter of a job with its chosen value, e.g. AntagonistType = "Default".
    /// The definition is looked up lazily in the work params the job was made with.
    /// </summary>
    public class ValuedTextualTreatmentParameter
    {
        private DAOFactory _daoFactory;
        private TextualTreatmentParameter _param;

        private int Id { get; set; }

        /// <summary>
        /// The short name of the parameter definition.
        /// </summary>
        public string ParameterString { get; set; }

        /// <summary>
        /// The short name of the chosen value.
        /// </summary>
        public string ValueString { get; set; }

        public string ShortName
        {
            get { return ParameterString; }
        }

        /// <summary>
        /// The translated description of the parameter, or the short name when it is unknown.
        /// </summary>
        public string FullName
        {
            get { return Parameter == null ? ParameterString : Parameter.Description; }
        }

        public TextualTreatmentParameter Parameter
        {
            get
            {
                if (_param == null && ParameterString != null && _daoFactory != null)
                {
                    _param = _daoFactory.TreatmentParameterDAO.GetItem(ParameterString);
                }
                return _param;
            }
        }

        /// <summary>
        /// Until this is called, the definition cannot be looked up.
        /// </summary>
        public void UpdateWorkParams(DAOFactory daoFactory)
        {
            _daoFactory = daoFactory;
            _param = null;
        }

        public ValuedTextualTreatmentParameter CreateCopy()
        {
            var copy = new ValuedTextualTreatmentParameter { ParameterString = ParameterString, ValueString = ValueString };
            copy._daoFactory = _daoFactory;
            return copy;
        }

        public override string ToString()
        {
            return ParameterString + "=" + ValueString;
        }
    }
}
