/*
 * String-keyed data access for AParameter items, extended with a query that returns all parameter
 * names as an enumerable.
 */
using System.Collections.Generic;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.Base.WorkParameters.DAO.Parameters
{
    public interface IWorkParameterDAO : IGenericDAO<AParameter, string>
    {
        /// <summary>
        /// Returns all WorkParameterNames
        /// </summary>
        /// <returns></returns>
        IEnumerable<string> GetAllParameterNames();
    }
}
