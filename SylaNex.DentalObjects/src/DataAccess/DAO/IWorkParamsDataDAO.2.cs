/*
 * Integer-keyed WorkParamsData data access with an extra lookup by hash string.
 */
using System;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DataAccess.DAO
{
    public interface IWorkParamsDataDAO : IGenericDAO<WorkParamsData,Int32>
    {
        WorkParamsData FindByHash(string hash);

    }
}
