/*
 * Extends the generic store for additional addresses keyed by a composite identifier with
 * asynchronous, cancellable update, fetch, data-check and add-or-update operations. The
 * synchronous members inherited from the generic contract sit beside these task-returning ones.
 */
using SylaNex.DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SylaNex.DataAccess.DAO
{
    public interface IAdditionalAddressDAO : IGenericDAO<AdditionalAddress, AdditionalAddressIdentifier>
    {
        Task Update(AdditionalAddress item, CancellationToken cancellationToken = default);
        Task Update(IList<AdditionalAddress> items, CancellationToken cancellationToken = default);

        /// <summary>
        /// One overload takes a plain integer, the other the composite identifier. Every
        /// asynchronous member accepts an optional cancellation token.
        /// </summary>
        Task<AdditionalAddress> Get(int id, CancellationToken cancellationToken = default);

        Task<AdditionalAddress> Get(AdditionalAddressIdentifier id, CancellationToken cancellationToken = default);

        Task<bool> HasData(AdditionalAddressIdentifier id, CancellationToken cancellationToken = default);
        Task<String> GetData(AdditionalAddressIdentifier id, CancellationToken cancellationToken = default);

        /// <summary>
        /// One overload builds the entry from an identifier and a data string; the other takes a
        /// whole address object. Both return the resulting address.
        /// </summary>
        Task<AdditionalAddress> AddOrUpdate(AdditionalAddressIdentifier id, String newData, CancellationToken cancellationToken = default);
        Task<AdditionalAddress> AddOrUpdate(AdditionalAddress addressContainer, CancellationToken cancellationToken = default);
    }
}
