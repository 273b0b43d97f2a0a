/*
 * Extends the string-keyed parameter store with a way to enumerate every parameter name.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System.Collections.Generic;

namespace SylaNex.Base.WorkParameters.DAO.Parameters
{
    public interface IWorkParameterDAO : IGenericDAO<AParameter, string>
    {
        IEnumerable<string> GetAllParameterNames();
    }
}
