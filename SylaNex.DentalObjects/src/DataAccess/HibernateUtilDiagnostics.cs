using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using DentalConfig;
using Microsoft.Win32.SafeHandles;
using NHibernate;
using NHibernate.Engine;

namespace SylaNex.DataAccess
{
    /// <summary>
    /// Diagnostics for <c>HibernateUtil</c>: the SQLite lock probe, the leaked-reader
    /// watch and the per-<c>Invoke()</c> trace report. An instance is only created when
    /// <see cref="Config.ApplicationSettings.HibernateUtilDebugEnforceSerialize"/> is set.
    /// </summary>
    internal sealed class HibernateUtilDiagnostics
    {
        /// <summary>
        /// Guards the probe handle and its initialized flag; calls may come from different threads.
        /// </summary>
        private readonly object _lockProbeSync = new object();
        // SQLite's byte-range locking protocol:
        //   PENDING byte 0x40000000,
        //   SHARED range 0x40000002..0x40000210 (510 bytes).
        // The probe takes an exclusive lock on the SHARED range, so it fails while any
        // connection holds a SHARED, RESERVED or EXCLUSIVE lock on the database file.
        private const long _SqlitePendingByte = 0x40000000L;
        private const long _SqliteSharedFirst = 0x40000002L;
        private const uint _SqliteSharedSize = 510;
        /// <summary>
        /// Win32 LockFileEx flags: return at once instead of waiting, and take the range
        /// exclusively. Together they give 0x3.
        /// </summary>
        private const uint _LockFileFailImmediately = 0x00000001;
        private const uint _LockFileExclusiveLock = 0x00000002;
        /// <summary>
        /// Win32 ERROR_LOCK_VIOLATION: another handle holds a conflicting lock on the range.
        /// </summary>
        private const int _ErrorLockViolation = 33;
        /// <summary>
        /// Culprit verdicts may be reported up to 10 times; the other verdicts share one cap of 3.
        /// </summary>
        private const int _MaxAlreadyLockedReports = 3;
        private const int _MaxCulpritReports = 10;
        private SafeFileHandle _lockProbeHandle;   // null when the database file could not be opened for probing
        private bool _lockProbeInitialized;
        /// <summary>
        /// Report counters are long so Interlocked.Increment/Read can be used; they keep counting
        /// past their caps.
        /// </summary>
        private long _lockStuckCulpritReports;
        private long _lockStuckAlreadyLockedReports;
        private long _lockProbeFailureReports;
        private long _lockProbeNoFileReports;
        private long _lockProbeDisabledReports;
        // Number of armed Invoke() calls currently between their entry probe and their lock
        // report. A value above 1 means sessions overlapped, so a before/after comparison
        // cannot be attributed to a single call.
        private int _armedCallsInFlight;

        /// <summary>
        /// SetLastError = true is what makes Marshal.GetLastWin32Error return this call's error
        /// code.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool LockFileEx(SafeFileHandle hFile, uint dwFlags, uint dwReserved, uint nNumberOfBytesToLockLow, uint nNumberOfBytesToLockHigh, ref NativeOverlapped lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool UnlockFileEx(SafeFileHandle hFile, uint dwReserved, uint nNumberOfBytesToUnlockLow, uint nNumberOfBytesToUnlockHigh, ref NativeOverlapped lpOverlapped);

        /// <summary>
        /// Null unless the diagnostics are wanted: the enforcement switch is on, the
        /// session cap is 1 and the SQLite dialect is in use (the lock probe and the
        /// leaked-reader watch both watch SQLite mechanics).
        /// </summary>
        internal static HibernateUtilDiagnostics CreateIfEnabled(int maxConcurrentSessionCount)
        {
            // A null result is the off switch: callers skip every diagnostic step when they hold
            // no instance.
            if(!Config.ApplicationSettings.HibernateUtilDebugEnforceSerialize)
                return null;
            if(maxConcurrentSessionCount != 1)
                return null;
            if(!IsSqliteDialect())
                return null;

            // Subscribe is idempotent, so repeated creation never attaches the handler twice.
            LeakedReaderWatch.Subscribe();
            return new HibernateUtilDiagnostics();
        }

        private static bool IsSqliteDialect()
        {
            string dialect = Config.ApplicationSettings.SQLSettings?.SQLDialect;
            // Case-insensitive substring match, so a dialect name such as
            // "NHibernate.Dialect.SQLiteDialect" qualifies.
            return dialect != null && dialect.ToLowerInvariant().Contains("sqlite");
        }

        /// <summary>
        /// The record one armed <c>Invoke()</c> call carries from its entry probe to its
        /// report.
        /// </summary>
        internal struct LockDiagnosticState
        {
            /// <summary>
            /// A default(LockDiagnosticState) has Armed false, and every later step treats such a
            /// state as a no-op.
            /// </summary>
            internal bool Armed;
            // null means the entry probe failed, i.e. the one case with no verdict at all.
            internal bool? LockedBefore;
            // true while another armed call was inside its own session at the same time, so
            // this call's before/after comparison cannot be attributed to it alone.
            internal bool Overlapped;
            internal bool LeftInFlight;
            internal bool LambdaCompleted;
            internal string EntryStack;
        }

        /// <summary>
        /// First half of the debug lock diagnostics: probe the database lock BEFORE the
        /// callers lambda, so a lock a previous call left behind can be told apart from
        /// one this call created. The returned state is passed on to
        /// <see cref="DisposeSessionWithLockDiagnosticDebug"/>.
        /// </summary>
        internal LockDiagnosticState BeginLockDiagnosticDebug()
        {
            LockDiagnosticState diag = new LockDiagnosticState();
            diag.Armed = true;
            // Increment returns the new count, so a value above 1 means another armed call was
            // already inside. Counting happens before the probe so concurrent calls see each
            // other.
            diag.Overlapped = Interlocked.Increment(ref _armedCallsInFlight) > 1;
            try
            {
                // If the probe throws, LockedBefore stays null. A probe that cannot run also
                // returns null. Either way the report calls the result not attributable.
                diag.LockedBefore = ProbeDatabaseLockedDebug(out _);
                // The stack at entry is part of the report - it shows the call site
                // leading into this Invoke.
                diag.EntryStack = new StackTrace(false).ToString();
            }
            catch(Exception ex)
            {
                ReportOnceDebug(ref _lockProbeFailureReports, 1,
                    "HibernateUtil: lock probe failed at Invoke entry and is skipped for this call: " + ex);
            }
            return diag;
        }

        /// <summary>
        /// Closes this call's in-flight window - exactly once per armed call, which the
        /// <c>LeftInFlight</c> flag enforces; a forgotten call would otherwise leak its +1
        /// for the rest of the process run and mark every later report overlapping.
        /// </summary>
        private void LeaveInFlightDebug(ref LockDiagnosticState diag)
        {
            // Guards against a double decrement when both Abandon and Dispose run for the same
            // state.
            if(!diag.Armed || diag.LeftInFlight)
                return;

            diag.LeftInFlight = true;
            // A count still above 0 after leaving means some other call is inside now. Together
            // with the entry check, this catches overlap in either direction.
            if(Interlocked.Decrement(ref _armedCallsInFlight) > 0)
                diag.Overlapped = true;
        }

        /// <summary>
        /// Ends an armed <c>Invoke()</c> that threw before <see cref="DisposeSessionWithLockDiagnosticDebug"/>
        /// ever ran. Otherwise the +1 taken in <see cref="BeginLockDiagnosticDebug"/> would
        /// stay in the counter for the rest of the process run and mark every later report
        /// as overlapping.
        /// </summary>
        internal void AbandonLockDiagnosticDebug(ref LockDiagnosticState diag)
        {
            LeaveInFlightDebug(ref diag);
        }

        /// <summary>
        /// Second half: dispose the session, then probe the lock again. Every piece is
        /// best effort - nothing here may propagate, because this runs on paths that are
        /// about to throw the callers exception or report progress.
        /// </summary>
        internal void DisposeSessionWithLockDiagnosticDebug(ISession session, ref LockDiagnosticState diag, CancellationToken cancellationToken, string callerMember, string callerFile, int callerLine)
        {
            // Both watches must be read while the leak is still current - the dispose below
            // is what releases the locked connection.
            List<string> leakedSql = null;
            int? batcherTrackedReaderCount = null;
            if(diag.Armed)
            {
                batcherTrackedReaderCount = CountBatcherTrackedReadersDebug(session);
                leakedSql = LeakedReaderWatch.PeekAllOpenReaderSql();
            }

            bool? lockedAfter = null;
            int win32Error = 0;
            try
            {
                // The probe, the report and the cleanup sit in finally, so they also run when
                // Dispose throws.
                session.Dispose();
            }
            finally
            {
                if(diag.Armed)
                {
                    try
                    {
                        lockedAfter = ProbeDatabaseLockedDebug(out win32Error);
                    }
                    catch(Exception ex)
                    {
                        ReportOnceDebug(ref _lockProbeFailureReports, 1,
                            "HibernateUtil: lock probe failed after ISession.Dispose(): " + ex);
                    }

                    // Must come before the report, because it can still set Overlapped and so
                    // change the verdict.
                    LeaveInFlightDebug(ref diag);

                    try
                    {
                        ReportLockDiagnosticDebug(diag, lockedAfter, win32Error, leakedSql, batcherTrackedReaderCount,
                            cancellationToken, callerMember, callerFile, callerLine);
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Clears the records of every connection, not only this session's. The
                        // next report then lists only readers opened after this point.
                        LeakedReaderWatch.ForgetAllOpenReaders();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// How many readers NHibernate's batcher still tracks as open in its
        /// <c>_readersToClose</c> list. null means the field could not be read - treat that
        /// verdict as unavailable, never as 0.
        /// </summary>
        private static int? CountBatcherTrackedReadersDebug(ISession session)
        {
            try
            {
                // A session that is not an ISessionImplementor yields null, meaning unknown.
                ISessionImplementor implementor = session as ISessionImplementor;
                if(implementor == null)
                    return null;
                // Unwrap the customized batcher so the reflection below sees the real one.
                IBatcher batcher = HibernateCustomizedBatcher.Unwrap(implementor.Batcher);
                if(batcher == null)
                    return null;

                FieldInfo readersField = null;
                // The field may be declared on a base class of the batcher.
                for(Type type = batcher.GetType(); type != null && readersField == null; type = type.BaseType)
                    readersField = type.GetField("_readersToClose", BindingFlags.NonPublic | BindingFlags.Instance);

                // A missing field, a null value or a non-enumerable value all give null, not 0.
                System.Collections.IEnumerable readers = (readersField != null ? readersField.GetValue(batcher) : null) as System.Collections.IEnumerable;
                if(readers == null)
                    return null;

                int count = 0;
                // Counted by enumeration because the field's concrete collection type is not
                // relied on.
                foreach(object _ in readers)
                    count++;

                return count;
            }
            catch
            {
                // reflection is best effort - an unreadable value must stay "unavailable",
                // as documented above, not be reported as a definite 0
                return null;
            }
        }

        /// <summary>
        /// Tries an exclusive lock on SQLite's SHARED range of the database file. While
        /// the file holds no lock at all this succeeds (and is unlocked again straight
        /// away); ERROR_LOCK_VIOLATION means some connection still holds a lock on the
        /// database. Returns null when the probe itself could not run (e.g. file missing).
        /// </summary>
        private bool? ProbeDatabaseLockedDebug(out int win32Error)
        {
            win32Error = 0;
            SafeFileHandle handle = GetLockProbeHandleDebug();
            // Null once the probe is disabled, or while the database file has not been opened yet.
            if(handle == null || handle.IsInvalid || handle.IsClosed)
                return null;

            // 0x40000002 is 1073741826, below int.MaxValue 2147483647, so the offset fits in
            // OffsetLow and OffsetHigh is 0. The handle is synchronous (FileOptions.None), so
            // LockFileEx completes before it returns.
            NativeOverlapped overlapped = new NativeOverlapped
            {
                OffsetLow = (int)_SqliteSharedFirst,
                OffsetHigh = 0,
            };

            // The length is split into low and high halves: 510 and 0.
            if(!LockFileEx(handle, _LockFileFailImmediately | _LockFileExclusiveLock, 0, _SqliteSharedSize, 0, ref overlapped))
            {
                win32Error = Marshal.GetLastWin32Error();
                // Byte-range locks on Windows are per handle, so SQLite's own handles in this same
                // process conflict with this one too.
                if(win32Error == _ErrorLockViolation)
                    return true;

                // Any other result (invalid handle, exhausted lock count, ...) says
                // nothing about SQLites lock state.
                ReportOnceDebug(ref _lockProbeFailureReports, 1,
                    "HibernateUtil: lock probe could not determine the lock state, Win32 error " + win32Error + ". Its verdicts are unusable until this is understood.");
                return null;
            }

            // UnlockFileEx must name exactly the offset and length that were locked, or it fails.
            NativeOverlapped unlock = new NativeOverlapped
            {
                OffsetLow = (int)_SqliteSharedFirst,
                OffsetHigh = 0,
            };

            // Release exactly the range that was locked above.
            if(!UnlockFileEx(handle, 0, _SqliteSharedSize, 0, ref unlock))
            {
                win32Error = Marshal.GetLastWin32Error();
                // An exclusive lock left on the SHARED range would block every SQLite reader, so
                // the probe is turned off rather than retried.
                DisableLockProbeDebug("HibernateUtil: lock probe FAILED TO RELEASE its own exclusive lock (Win32 error "
                    + win32Error + "). The probe is now disabled so it cannot block the database.");
                return null;
            }

            // No handle held any lock on the range at the moment of the probe.
            return false;
        }

        /// <summary>
        /// Closes the probe handle and switches the probe off for the rest of the process
        /// run, so a lock the probe could not release is not taken for a leak of whatever
        /// call runs next. The reason is reported once.
        /// </summary>
        private void DisableLockProbeDebug(string reason)
        {
            lock(_lockProbeSync)
            {
                try
                {
                    _lockProbeHandle?.Dispose();
                }
                catch
                {
                }
                // A null handle with the initialized flag set makes every later probe return null
                // without reopening the file.
                _lockProbeHandle = null;
                _lockProbeInitialized = true;
            }
            // Reported outside the lock; ReportOnceDebug is thread-safe by itself.
            ReportOnceDebug(ref _lockProbeDisabledReports, 1, reason);
        }

        /// <summary>
        /// Opens the database file once for probing. Null handle (and a retry on every call)
        /// if it is not there yet at the moment of the first probe.
        /// </summary>
        private SafeFileHandle GetLockProbeHandleDebug()
        {
            lock(_lockProbeSync)
            {
                // After initialization this returns the cached handle, which is null once the
                // probe is disabled.
                if(_lockProbeInitialized)
                    return _lockProbeHandle;

                try
                {
                    string dataSource = Config.ApplicationSettings.SQLSettings?.DataSourceString;
                    // The initialized flag is left unset here, so the next call tries again. Only
                    // the first miss is reported.
                    if(string.IsNullOrEmpty(dataSource) || !File.Exists(dataSource))
                    {
                        ReportOnceDebug(ref _lockProbeNoFileReports, 1,
                            "HibernateUtil: lock probe not armed yet, no readable database file at '" + dataSource + "'. It will be retried on the next call.");
                        return null;
                    }

                    // Read, write and delete sharing lets SQLite keep opening the file while this
                    // handle stays open for the whole run.
                    _lockProbeHandle = File.OpenHandle(dataSource, FileMode.Open, FileAccess.ReadWrite,
                        FileShare.Read | FileShare.Write | FileShare.Delete, FileOptions.None, 0);
                    _lockProbeInitialized = true;
                }
                catch(Exception ex)
                {
                    // The initialized flag stays false, so the open is retried on the next call.
                    _lockProbeHandle = null;
                    ReportOnceDebug(ref _lockProbeFailureReports, 1,
                        "HibernateUtil: lock probe could not open the database file, will retry: " + ex);
                }

                return _lockProbeHandle;
            }
        }

        /// <summary>
        /// Reports a database that is still locked after the session was disposed. The
        /// verdict depends on the entry probe:
        /// - not locked before and no overlapping call: this call is the culprit.
        /// - entry probe failed or another armed call overlapped: not attributable.
        /// - already locked before: an earlier call left the lock behind.
        /// Emitted a limited number of times per process run, through
        /// ErrorReporting.AddSessionEvent and Trace.WriteLine.
        /// </summary>
        private void ReportLockDiagnosticDebug(LockDiagnosticState diag, bool? lockedAfter, int win32Error, List<string> leakedSql, int? batcherTrackedReaderCount, CancellationToken cancellationToken, string callerMember, string callerFile, int callerLine)
        {
            try
            {
                // A null verdict (the probe could not run) and false both end here without a
                // report.
                if(lockedAfter != true)
                    return;

                // Example: LockedBefore false and Overlapped false gives culprit. LockedBefore
                // true and Overlapped false gives already locked. LockedBefore null or Overlapped
                // true gives not attributable.
                bool databaseLockCreatedByThisCall = diag.LockedBefore == false && !diag.Overlapped;
                bool notAttributableToThisCall = diag.LockedBefore == null || diag.Overlapped;
                long maxReports = databaseLockCreatedByThisCall ? _MaxCulpritReports : _MaxAlreadyLockedReports;
                // Culprit reports count against their own counter. The other two verdicts share
                // one counter, so they cannot use up the culprit quota.
                long reportNumber = databaseLockCreatedByThisCall
                    ? Interlocked.Increment(ref _lockStuckCulpritReports)
                    : Interlocked.Increment(ref _lockStuckAlreadyLockedReports);
                if(reportNumber > maxReports)
                    return;

                StringBuilder sb = new StringBuilder();
                sb.Append("HibernateUtil: the SQLite database is STILL LOCKED immediately after ")
                  .Append("ISession.Dispose() - a reader outlived its session and left a zombie ")
                  .AppendLine("connection holding a SHARED lock, so the next COMMIT will fail with SQLITE_BUSY.");
                if(databaseLockCreatedByThisCall)
                {
                    sb.Append("*** THIS CALL IS THE CULPRIT: the database was NOT locked when it ")
                      .AppendLine("started and IS locked now. ***");
                }
                else if(notAttributableToThisCall)
                {
                    sb.Append("NOT ATTRIBUTABLE to this call: ")
                      .Append(diag.Overlapped
                          ? "another armed call was inside its own session at the same time, so the before/after comparison cannot tell which of them left the lock behind (sessions were expected to be serialised - check whether somebody answered No to the timeout dialog, which lets a caller run without the DB semaphore)."
                          : "the entry probe could not determine whether the database was already locked, so there is nothing to compare against.")
                      .AppendLine();
                }
                else
                {
                    sb.Append("The database was ALREADY locked when this call started, so an earlier ")
                      .AppendLine("call left it behind and this one is not the culprit.");
                }
                sb.Append("Caller: ").Append(callerMember).Append(" at ").Append(callerFile).Append(':').Append(callerLine).AppendLine();
                sb.Append("CancellationRequested=").Append(cancellationToken.IsCancellationRequested)
                  .Append(", LambdaCompleted=").Append(diag.LambdaCompleted)
                  .Append(", Overlapped=").Append(diag.Overlapped)
                  .Append(", CulpritReports=").Append(Interlocked.Read(ref _lockStuckCulpritReports)).AppendLine();
                sb.Append("BatcherTrackedReaders=");
                if(batcherTrackedReaderCount != null)
                    sb.Append(batcherTrackedReaderCount.Value);
                else
                    sb.Append("unknown");
                sb.Append(" => ");
                // For an int?, null == 0 and null > 0 are both false, so an unreadable count falls
                // through to the last branch.
                if(batcherTrackedReaderCount == 0)
                {
                    sb.AppendLine("NHibernate was tracking NO reader, yet the database is locked - so the reader was never registered in _readersToClose and nothing but its finalizer could ever close it (the AbstractBatcher.ExecuteReaderAsync window; HibernateCustomizedBatcher targets exactly this case).");
                }
                else if(batcherTrackedReaderCount > 0)
                {
                    sb.AppendLine("NHibernate WAS tracking a reader, so it was registered and CloseCommands() should have closed it during the dispose - its CloseReader/reader.Dispose() must have failed instead. That is a DIFFERENT bug that HibernateCustomizedBatcher does NOT fix. Note NHibernate's own 'Could not close DbDataReader' warning is NOT available as a cross-check: this application installs no NHibernate logger, so NHibernate emits nothing at all.");
                }
                else
                {
                    sb.AppendLine("could not be read, so which of the two leak mechanisms applies is still open.");
                }
                // leakedSql is null both when the call was unarmed and when no connection had an
                // open reader.
                if(leakedSql != null && leakedSql.Count > 0)
                {
                    sb.Append("Reader(s) still open before the dispose (").Append(leakedSql.Count).AppendLine("):");
                    foreach(string sql in leakedSql)
                        sb.Append("  ").AppendLine(sql);
                }
                else
                {
                    sb.AppendLine("No reader was tracked as open before the dispose.");
                }
                if(!string.IsNullOrEmpty(diag.EntryStack))
                    sb.AppendLine("Stack at Invoke entry:").AppendLine(diag.EntryStack);

                string report = sb.ToString();
                // Sent both to the session event list and to Trace, so it shows up in either sink.
                ErrorReporting.AddSessionEvent(report);
                Trace.WriteLine(report);
            }
            catch(Exception ex)
            {
                // Best effort: diagnostics never break the caller.
                ErrorReporting.AddSessionEvent("HibernateUtil: lock diagnostic reporting failed: " + ex);
            }
        }

        /// <summary>
        /// Debug diagnostics are capped so the session event list stays readable; the
        /// counter still counts past the cap.
        /// </summary>
        private static void ReportOnceDebug(ref long counter, long maxReports, string text)
        {
            // Example: with maxReports 1, the first call reports and every later call only
            // increments the counter.
            if(Interlocked.Increment(ref counter) > maxReports)
                return;

            ErrorReporting.AddSessionEvent(text);
            Trace.WriteLine(text);
        }

        /// <summary>
        /// Records, per DbConnection, the SQL of every open SQLite data reader, so the debug
        /// lock diagnostic can name which statement was still open when the connection
        /// ended up locked.
        /// </summary>
        private static class LeakedReaderWatch
        {
            // One open-reader dictionary per connection, kept alive only as long as the
            // connection is.
            private static readonly ConditionalWeakTable<DbConnection, Dictionary<object, string>> _byConnection
                = new ConditionalWeakTable<DbConnection, Dictionary<object, string>>();
            /// <summary>
            /// An int rather than a bool so Interlocked.Exchange can be used.
            /// </summary>
            private static int _subscribed;

            internal static void Subscribe()
            {
                // Only the first caller attaches the handler; it is never detached.
                if(Interlocked.Exchange(ref _subscribed, 1) != 0)
                    return;

                // SQLiteConnection.Changed is static and fires for every SQLite connection in the
                // process, not only NHibernate's.
                SQLiteConnection.Changed += OnConnectionChanged;
            }

            private static void OnConnectionChanged(object sender, ConnectionEventArgs e)
            {
                DbConnection connection = sender as DbConnection;
                // Only events that carry a data reader are of interest here.
                if(connection == null || e == null || e.DataReader == null)
                    return;

                switch(e.EventType)
                {
                    case SQLiteConnectionEventType.NewDataReader:
                    {
                        // Readers are keyed by identity, so any Equals override on a reader cannot
                        // merge two entries.
                        Dictionary<object, string> open = _byConnection.GetValue(connection,
                            _ => new Dictionary<object, string>(ReferenceEqualityComparer.Instance));
                        // The same dictionary is locked by PeekAllOpenReaderSql and
                        // ForgetAllOpenReaders, which run on other threads.
                        lock(open)
                            open[e.DataReader] = e.Command?.CommandText ?? "<unknown SQL>";
                        break;
                    }

                    // Both events remove the entry. A second Remove for the same reader is a
                    // no-op.
                    case SQLiteConnectionEventType.DisposingDataReader:
                    case SQLiteConnectionEventType.ClosingDataReader:
                    {
                        // TryGetValue, unlike GetValue, creates no dictionary for a connection
                        // that never opened a reader.
                        if(_byConnection.TryGetValue(connection, out Dictionary<object, string> open))
                        {
                            lock(open)
                                open.Remove(e.DataReader);
                        }
                        break;
                    }
                }
            }

            internal static List<string> PeekAllOpenReaderSql()
            {
                // Stays null when nothing is open, so callers must handle null as well as an empty
                // list.
                List<string> result = null;
                foreach(KeyValuePair<DbConnection, Dictionary<object, string>> pair in _byConnection)
                {
                    Dictionary<object, string> open = pair.Value;
                    lock(open)
                    {
                        if(open.Count == 0)
                            continue;
                        if(result == null)
                            result = new List<string>();
                        result.AddRange(open.Values);
                    }
                }
                return result;
            }

            /// <summary>
            /// Clears the recorded open readers of every connection.
            /// </summary>
            internal static void ForgetAllOpenReaders()
            {
                foreach(KeyValuePair<DbConnection, Dictionary<object, string>> pair in _byConnection)
                {
                    Dictionary<object, string> open = pair.Value;
                    lock(open)
                        open.Clear();
                }
            }
        }
    }
}
