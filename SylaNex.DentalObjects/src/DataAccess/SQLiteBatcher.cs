/*
 * Wraps the NHibernate batcher that would normally be used, so that asynchronous reader execution
 * can ignore cancellation on drivers that cannot hold several open readers.
 * HibernateCustomizedBatcherFactory is the entry point: for each connection manager it builds the
 * usual inner batcher and wraps it. It passes true for the orphaning flag when the driver reports
 * no support for multiple open readers. The wrapper forwards every IBatcher member unchanged
 * except ExecuteReaderAsync, and Unwrap lets other code reach the inner batcher.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

using NHibernate;
using NHibernate.AdoNet;
using NHibernate.Driver;
using NHibernate.Engine;
using NHibernate.SqlCommand;
using NHibernate.SqlTypes;
using NHibernate.Util;

namespace SylaNex.DataAccess {
	public class HibernateCustomizedBatcher : IBatcher {
		private readonly IBatcher _inner;
		/// <summary>
		/// True when the driver cannot keep several readers open at once; it decides whether
		/// ExecuteReaderAsync passes the caller's token on or replaces it with
		/// CancellationToken.None.
		/// </summary>
		private readonly bool _readerCanBeOrphanedOnCancellation;

		public HibernateCustomizedBatcher(IBatcher inner, bool readerCanBeOrphanedOnCancellation) {
			_inner = inner ?? throw new ArgumentNullException(nameof(inner));
			_readerCanBeOrphanedOnCancellation = readerCanBeOrphanedOnCancellation;
		}

		public IBatcher InnerBatcher => _inner;

		/// <summary>
		/// Strips only one layer: a wrapper around a wrapper returns the inner wrapper, and any
		/// other batcher comes back as it was passed in.
		/// </summary>
		public static IBatcher Unwrap(IBatcher batcher) {
			return batcher is HibernateCustomizedBatcher orphanWrapper
				? orphanWrapper._inner
				: batcher;
		}


		public async Task<DbDataReader> ExecuteReaderAsync(DbCommand cmd, CancellationToken cancellationToken) {
			// Work round https://github.com/dotnet/corefx/issues/15015#issuecomment-507816351
			cancellationToken.ThrowIfCancellationRequested();
			// A token that is already cancelled still throws at the check above. When the flag is
			// set, only a cancellation that arrives after the query has started is ignored, so the
			// reader is always handed back to NHibernate.
			if (!_readerCanBeOrphanedOnCancellation) {
				return await _inner.ExecuteReaderAsync(cmd, cancellationToken).ConfigureAwait(false);
			}

			return await _inner.ExecuteReaderAsync(cmd, CancellationToken.None).ConfigureAwait(false);
		}

		public int BatchSize { get => _inner.BatchSize; set => _inner.BatchSize = value; }

		public bool HasOpenResources => _inner.HasOpenResources;

		public DbCommand PrepareQueryCommand(System.Data.CommandType commandType, SqlString sql, SqlType[] parameterTypes) =>
			_inner.PrepareQueryCommand(commandType, sql, parameterTypes);

		public DbCommand PrepareCommand(System.Data.CommandType commandType, SqlString sql, SqlType[] parameterTypes) =>
			_inner.PrepareCommand(commandType, sql, parameterTypes);

		public DbCommand PrepareBatchCommand(System.Data.CommandType commandType, SqlString sql, SqlType[] parameterTypes) =>
			_inner.PrepareBatchCommand(commandType, sql, parameterTypes);

		public void CloseCommand(DbCommand cmd, DbDataReader reader) => _inner.CloseCommand(cmd, reader);

		public void CloseReader(DbDataReader reader) => _inner.CloseReader(reader);

		public void CloseCommands() => _inner.CloseCommands();

		public void AddToBatch(IExpectation expectation) => _inner.AddToBatch(expectation);

		public void ExecuteBatch() => _inner.ExecuteBatch();

		public DbDataReader ExecuteReader(DbCommand cmd) => _inner.ExecuteReader(cmd);

		public int ExecuteNonQuery(DbCommand cmd) => _inner.ExecuteNonQuery(cmd);

		public void AbortBatch(Exception e) => _inner.AbortBatch(e);

		public void CancelLastQuery() => _inner.CancelLastQuery();

		public Task<DbCommand> PrepareCommandAsync(
			System.Data.CommandType commandType, SqlString sql, SqlType[] parameterTypes, CancellationToken cancellationToken) =>
			_inner.PrepareCommandAsync(commandType, sql, parameterTypes, cancellationToken);

		public Task<DbCommand> PrepareBatchCommandAsync(
			System.Data.CommandType commandType, SqlString sql, SqlType[] parameterTypes, CancellationToken cancellationToken) =>
			_inner.PrepareBatchCommandAsync(commandType, sql, parameterTypes, cancellationToken);

		public Task<int> ExecuteNonQueryAsync(DbCommand cmd, CancellationToken cancellationToken) => _inner.ExecuteNonQueryAsync(cmd, cancellationToken);

		public Task ExecuteBatchAsync(CancellationToken cancellationToken) => _inner.ExecuteBatchAsync(cancellationToken);

		public Task AddToBatchAsync(IExpectation expectation, CancellationToken cancellationToken) =>
			_inner.AddToBatchAsync(expectation, cancellationToken);

		/// <summary>
		/// Disposal goes straight to the inner batcher, which holds the commands and readers; the
		/// wrapper has no resources of its own.
		/// </summary>
		public void Dispose() {
			_inner.Dispose();
		}
	}

	public class HibernateCustomizedBatcherFactory : IBatcherFactory {
		/// <summary>
		/// Resolved once, from the first ConnectionManager seen, and reused for every later
		/// batcher; the lock stops concurrent first calls from creating two factories.
		/// </summary>
		private IBatcherFactory _innerFactory;
		private readonly object _innerFactorySync = new object();

		public IBatcher CreateBatcher(ConnectionManager connectionManager, IInterceptor interceptor) {
			var driver = connectionManager.Factory.ConnectionProvider.Driver;
			return new HibernateCustomizedBatcher(
				GetInnerFactory(connectionManager, driver).CreateBatcher(connectionManager, interceptor),
				!driver.SupportsMultipleOpenReaders
			);
		}

		private IBatcherFactory GetInnerFactory(ConnectionManager connectionManager, IDriver driver) {
			lock (_innerFactorySync) {
				if (_innerFactory == null) {
					_innerFactory = ResolveBatcherFactoryNHibernateWouldHaveUsed(connectionManager, driver);
				}
				return _innerFactory;
			}
		}

		private static IBatcherFactory ResolveBatcherFactoryNHibernateWouldHaveUsed(ConnectionManager connectionManager, IDriver driver) {
			Type factoryType = typeof(NonBatchingBatcherFactory);
			// Example: with AdoBatchSize 0 the non-batching factory is used whatever the driver
			// offers. With AdoBatchSize 20 and a driver implementing
			// IEmbeddedBatcherFactoryProvider with a non-null BatcherFactoryClass, that class is
			// used instead.
			if (connectionManager.Factory.Settings.AdoBatchSize > 0) {
				if (driver is IEmbeddedBatcherFactoryProvider provider && provider.BatcherFactoryClass != null) {
					factoryType = provider.BatcherFactoryClass;
				}
			}
			// The chosen type is instantiated through NHibernate's configured objects factory, so
			// it must have a constructor that factory can call.
			return (IBatcherFactory)NHibernate.Cfg.Environment.ObjectsFactory.CreateInstance(factoryType);
		}
	}
}
