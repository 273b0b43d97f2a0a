/*
 * Abstract base for a material parameter attached to a tooth work. It combines abstract name,
 * description and value members with a DAOFactory that subclasses use to look up their material
 * data once UpdateWorkParams has supplied it.
 */
using System.Xml.Serialization;
using SylaNex.Base.WorkParameters.DAO;

namespace SylaNex.DataAccess.Model.Treatment.MaterialParameters
{
    using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;

    public abstract class ValuedAbstractMaterialParameter
    {
        protected DAOFactory _daoFactory;

        public abstract string ShortName { get; }
        public abstract string Description { get; }
        /// <summary>
        /// Value of the material parameter. Either text (String) or number (double)
        /// </summary>
        [XmlIgnore]
        public abstract object Value { get; set; }
        public abstract bool IsLegacy { get; }
        public abstract ValuedAbstractMaterialParameter CreateCopy();

        private int Id { get; set; }

        /// <summary>
        /// Combines both names as Description(ShortName); for example, Desc and SN give Desc(SN).
        /// </summary>
        public string FullName
        {
            get { return string.Format("{0}({1})", Description, ShortName); }
        }

        [XmlIgnore]
        public virtual ToothWork ToothWork { get; set; }

        internal void UpdateWorkParams(DAOFactory daoFactory)
        {
            _daoFactory = daoFactory;
        }
    }
}
