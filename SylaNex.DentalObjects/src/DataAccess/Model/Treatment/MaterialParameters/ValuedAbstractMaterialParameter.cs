/*
 * Base for a material parameter attached to a tooth work together with a chosen value; subclasses
 * supply the short name, description, value, legacy flag and copy. FullName combines two of these
 * as Description(ShortName), for example "Glaze(G)". UpdateWorkParams stores the DAO factory that
 * subclasses use to resolve their parameter lazily, so that lookup can only succeed after it has
 * been called.
 */
using SylaNex.Base.WorkParameters.DAO;
using System;

namespace SylaNex.DataAccess.Model.Treatment.MaterialParameters
{
    public abstract class ValuedAbstractMaterialParameter
    {
        protected DAOFactory _daoFactory;

        public abstract string ShortName { get; }
        public abstract string Description { get; }

        public string FullName
        {
            get
            {
                return String.Format("{0}({1})", this.Description, this.ShortName);
            }
        }

        public abstract object Value { get; set; }

        private int Id { get; set; }

        public abstract bool IsLegacy { get; }

        public virtual ToothWork ToothWork { get; set; }

        internal void UpdateWorkParams(DAOFactory daoFactory)
        {
            _daoFactory = daoFactory;
        }

        protected ValuedAbstractMaterialParameter()
        {
            
        }

        public abstract ValuedAbstractMaterialParameter CreateCopy();
    }
}
