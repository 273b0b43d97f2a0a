/*
 * Persists AdditionalAddress rows through NHibernate. It reads a row by numeric id or by business
 * id plus type, updates one or many rows inside a transaction, and inserts new rows with an id
 * computed from the table's current maximum. Reads and updates run asynchronously through
 * HibernateUtil.Instance.InvokeAsync, which supplies the session and a cancellation token, while
 * Save runs synchronously through Invoke. The AddOrUpdate overloads first look the row up by
 * identifier, then either insert a new row marked with Id -1 so Save allocates its id, or change
 * only Data and call Update. Failures go through the rollback helper and are then rethrown wrapped
 * in DataException or DataAccessException.
 */
using SylaNex.DataAccess.Model;
using log4net;
using NHibernate;
using NHibernate.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SylaNex.DataAccess.DAO
{
    public class AdditionalAddressDAOHibernate
        : GenericHibernateDAO<AdditionalAddress, AdditionalAddressIdentifier>, IAdditionalAddressDAO
    {
        public Task Update(AdditionalAddress item, CancellationToken cancellationToken = default)
        {
            return HibernateUtil.Instance.InvokeAsync(async (session, ct) =>
            {
                // Declared outside the try so the catch and finally blocks can reach it; it stays
                // null if BeginTransaction itself throws, and the rollback helper and the
                // null-conditional Dispose both receive that null.
                ITransaction trans = null;
                try
                {
                    trans = session.BeginTransaction();
                    await session.UpdateAsync(item, ct).ConfigureAwait(false);
                    await trans.CommitAsync(ct).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // The rollback and report run before the wrapped exception is thrown, so the
                    // caller sees a DataException whose InnerException is the original failure.
                    await HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollbackAsync(ex, trans, "Update AdditionalAddress").ConfigureAwait(false);
                    throw new DataException("Error saving AdditionalAddress item", ex);
                }
                finally
                {
                    trans?.Dispose();
                }
            }, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// All items share one transaction and one commit, so a failure on any item stops before
        /// the commit is reached; an empty list begins and commits an empty transaction.
        /// </summary>
        public Task Update(IList<AdditionalAddress> items, CancellationToken cancellationToken = default)
        {
            return HibernateUtil.Instance.InvokeAsync(async (session, ct) =>
            {
                ITransaction trans = null;
                try
                {
                    // The null check sits inside the try, so this exception also passes through
                    // the handler (with trans still null) and reaches the caller wrapped in a
                    // DataException.
                    if (items == null)
                        throw new NullReferenceException("Items is null");

                    trans = session.BeginTransaction();
                    foreach (AdditionalAddress item in items)
                    {
                        await session.UpdateAsync(item, ct).ConfigureAwait(false);
                    }
                    await trans.CommitAsync(ct).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    await HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollbackAsync(ex, trans, "Update AdditionalAddress Multiple").ConfigureAwait(false);
                    throw new DataException("Error saving AdditionalAddress items", ex);
                }
                finally
                {
                    trans?.Dispose();
                }
            }, cancellationToken: cancellationToken);
        }

        public Task<AdditionalAddress> Get(int id, CancellationToken cancellationToken = default)
        {
            // Checked before the task is created, so a zero or negative id throws from the call
            // itself rather than from the returned task.
            if (id <= 0)
                throw new ArgumentException("Id must be larger than 0");

            return HibernateUtil.Instance.InvokeAsync(async (session, ct) =>
            {
                IList<AdditionalAddress> result;
                try
                {
                    result = await session.CreateQuery("FROM AdditionalAddress dsa WHERE dsa.Id=:Id")
                    .SetInt32("Id", id)
                    .ListAsync<AdditionalAddress>(ct).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    throw new DataException("Error Get: " + id, e);
                }
                // The query returns a list, so the first match is taken, or null when no row has
                // this id.
                return result != null && result.Any() ? result.First() : null;
            }, cancellationToken: cancellationToken);
        }

        public Task<AdditionalAddress> Get(AdditionalAddressIdentifier id, CancellationToken cancellationToken = default)
        {
            // Validated synchronously before any session work; the message uses null-conditional
            // access so a null identifier still formats instead of throwing.
            if (!AdditionalAddressIdentifier.IsValid(id))
                throw new ArgumentException($"Invalid AdditionalAddressIdentifier ({id?.BusinessId} / {id?.Type}).");

            return HibernateUtil.Instance.InvokeAsync(async (session, ct) =>
            {
                IList<AdditionalAddress> result;
                try
                {
                    // A row is matched only when both BusinessId and Type agree; Type is bound as
                    // an int.
                    result = await session.CreateQuery("FROM AdditionalAddress addc WHERE addc.BusinessId=:BusinessId AND addc.Type=:Type")
                    .SetString("BusinessId", id.BusinessId)
                    .SetInt32("Type", id.Type)
                    .ListAsync<AdditionalAddress>(ct).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    throw new DataException("Error Get: " + id?.ToString(), e);
                }
                return result != null && result.Any() ? result.First() : null;
            }, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Returns false both when no row exists and when the row's Data is null, empty or only
        /// whitespace.
        /// </summary>
        public async Task<bool> HasData(AdditionalAddressIdentifier id, CancellationToken cancellationToken = default)
        {
            AdditionalAddress item = await Get(id, cancellationToken).ConfigureAwait(false);
            if (item == null)
                return false;

            return !string.IsNullOrWhiteSpace(item.Data);
        }

        /// <summary>
        /// A missing row yields an empty string, whereas an existing row returns Data unchanged,
        /// which can still be null.
        /// </summary>
        public async Task<string> GetData(AdditionalAddressIdentifier id, CancellationToken cancellationToken = default)
        {
            AdditionalAddress item = await Get(id, cancellationToken).ConfigureAwait(false);
            if (item == null)
                return string.Empty;

            return item.Data;
        }

        public async Task<AdditionalAddress> AddOrUpdate(AdditionalAddressIdentifier id, string newData, CancellationToken cancellationToken = default)
        {
            AdditionalAddress dbItem = await Get(id, cancellationToken).ConfigureAwait(false);
            if (dbItem == null)
            {
                // Id -1 is the marker Save checks to compute a fresh id; the int Type from the
                // identifier is cast to the enum.
                dbItem = new AdditionalAddress()
                {
                    Id = -1,
                    Data = newData,
                    Type = (AdditionalAddressesSourceType)id.Type,
                    BusinessId = id.BusinessId
                };
                // Save is synchronous and blocks this async method; it writes the allocated id
                // into dbItem, so the returned item carries it.
                Save(dbItem);
            }
            else
            {
                dbItem.Data = newData;
                await Update(dbItem, cancellationToken).ConfigureAwait(false);
            }

            return dbItem;
        }

        public async Task<AdditionalAddress> AddOrUpdate(AdditionalAddress addressContainer, CancellationToken cancellationToken = default)
        {
            // For an existing row only Data is taken from addressContainer; any other differing
            // fields on the container are ignored.
            if (addressContainer == null)
                throw new ArgumentNullException("addressContainer");

            AdditionalAddress dbItem = await Get(addressContainer.AdditionalAddressIdentifier, cancellationToken).ConfigureAwait(false);
            if (dbItem == null)
            {
                // The insert works on the result of Clone rather than on addressContainer, and
                // resets Id to -1 so Save allocates a new id.
                dbItem = (AdditionalAddress)addressContainer.Clone();
                dbItem.Id = -1;
                Save(dbItem);
            }
            else
            {
                dbItem.Data = addressContainer.Data;
                await Update(dbItem, cancellationToken).ConfigureAwait(false);
            }

            return dbItem;
        }

        /// <summary>
        /// Inserts only. Id -1 gets the next id after the current maximum, and any other id is
        /// rejected when a row with it already exists. The duplicate check throws inside the try,
        /// so the caller receives it as the InnerException of a DataAccessException.
        /// </summary>
        public override void Save(AdditionalAddress item)
        {
            HibernateUtil.Instance.Invoke((session) =>
            {
                ITransaction transaction = null;
                try
                {
                    transaction = session.BeginTransaction();
                    if (item.Id == -1) // new
                    {
                        // MAX over an empty table comes back as null, which selects id 1.
                        object localMaxId = session.CreateQuery("SELECT MAX(dsa.Id) FROM AdditionalAddress dsa").UniqueResult();
                        // Example: if the highest stored Id is 41, the result parses as 41 and the
                        // new item gets 42.
                        int newId = (localMaxId == null ? 1 : int.Parse(localMaxId.ToString()) + 1);
                        item.Id = newId;
                    }
                    else // modified
                    {
                        // Any explicit id already present, counted here, is refused so
                        // session.Save cannot create a duplicate key.
                        if (int.Parse(session.CreateQuery("SELECT count(*) FROM AdditionalAddress dsa WHERE dsa.Id=:id").SetInt32("id", item.Id).UniqueResult().ToString()) > 0)
                        {
                            throw new NonUniqueIdentifierException(DentalConfig.ConfigBase.Translation["ErrorDentalShareAddressNonUniqueId"]);
                        }
                    }

                    session.Save(item);
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(e, transaction, "Save AdditionalAddress");
                    // The message is looked up through the translation table, and the original
                    // exception is kept as InnerException.
                    throw new DataAccessException(DentalConfig.ConfigBase.Translation["ErrorAddingDentalShareAddress"], e);
                }
                finally
                {
                    transaction?.Dispose();
                }
            });
        }
    }
}
