/*
 * Owns the process-wide NHibernate session factory and funnels database work through it.
 * InitializeAsync builds one instance on a thread-pool task: the constructor decides whether
 * operations are serialised through a one-slot SemaphoreWithPriority, then the configuration is
 * assembled and the factory built, with an optional preview of index-creating schema updates
 * reported to a UI notifier. The Invoke and InvokeAsync overloads reject nesting on one async
 * flow, acquire a slot through a sliced wait that may ask the user whether to keep waiting, run
 * the callback on a fresh session, dispose it, then release the slot. Static helpers roll back
 * transactions while reporting errors.
 */
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.DentalObjects.Utils;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Tool.hbm2ddl;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace SylaNex.DataAccess
{
    /// <summary>
    /// Errors inside InitializeInternalAsync are caught rather than thrown; they leave
    /// IsInitialized false and LastError filled while the instance is still published, so callers
    /// check IsInitialized after InitializeAsync.
    /// </summary>
    public class HibernateUtil
    {
        /// <summary>
        /// Assigned once by BuildHibSessFacAsync and stays null if initialization fails before that
        /// point; every Invoke overload opens its sessions from it.
        /// </summary>
        private ISessionFactory _sessionFac;
        /// <summary>
        /// May be null; every notification goes through NotifyOnDispatcherAsync with a
        /// null-conditional call on it.
        /// </summary>
        private readonly IDatabaseInitializationNotifier _initializationNotifier;
        /// <summary>
        /// Published only after InitializeInternalAsync has completed, so Instance never hands out
        /// a half-built object.
        /// </summary>
        private static HibernateUtil _instance;
        /// <summary>
        /// Shared between concurrent InitializeAsync callers; if the task faults before _instance
        /// is set it stays stored, and later calls await the same faulted task and rethrow its
        /// exception.
        /// </summary>
        private static Task<HibernateUtil> _initializationTask;
        /// <summary>
        /// One-slot async lock guarding the check-and-start of initialization.
        /// </summary>
        private static readonly SemaphoreSlim _initializationLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Priorities handed to SemaphoreWithPriority.WaitAsync through GetPriority: -1 for
        /// background callers, 0 otherwise.
        /// </summary>
        private const int _BackgroundPriority = -1, _NormalPriority = 0;
        /// <summary>
        /// Slot gate for database operations; its count is the concurrency chosen in the
        /// constructor, 1 when serialising and int.MaxValue otherwise. It is not reentrant, which
        /// EnterInvoke enforces.
        /// </summary>
        private readonly SemaphoreWithPriority _locker;
        /// <summary>
        /// Null unless diagnostics are enabled; the diagnostic wrapper methods below check for null
        /// so the Invoke paths work either way.
        /// </summary>
        private readonly HibernateUtilDiagnostics _diagnostics;

        /// <summary>
        /// Global counter for concurrently running confirmation dialogs.
        /// </summary>
        private static int _concurrentTimeoutDialogsShown = 0;

        /// <summary>
        /// Returns the singleton instance. You will need to call InitializeAsync first.
        /// </summary>
        public static HibernateUtil Instance
        {
            get
            {
                // Reading this before InitializeAsync has completed throws; a failed
                // initialization still sets the instance, so IsInitialized must be checked
                // separately.
                if (_instance == null)
                {
                    throw new InvalidOperationException(
                        "HibernateUtil has not been initialized. Call InitializeAsync() first.");
                }
                return _instance;
            }
        }

        /// <summary>
        /// Asynchronously initializes the HibernateUtil singleton.
        /// </summary>
        public static async Task<HibernateUtil> InitializeAsync(IDatabaseInitializationNotifier notifier = null)
        {
            // Lock-free fast path once initialization has finished.
            if (_instance != null)
                return _instance;

            // Callers wait asynchronously here, so a UI thread awaiting InitializeAsync is not
            // blocked while another caller initializes.
            await _initializationLock.WaitAsync();
            try
            {
                // Re-check under the lock: another caller may have finished while this one waited.
                if (_instance != null)
                    return _instance;

                // With a successful task this is not reached, since the lock is held until
                // _instance is set; it matters when an earlier attempt faulted and left its task
                // stored.
                if (_initializationTask != null)
                    return await _initializationTask;

                // Task.Run moves construction and the whole initialization, including the blocking
                // BuildSessionFactory call, onto the thread pool; notifier calls are marshalled
                // back to the UI by NotifyOnDispatcherAsync.
                _initializationTask = Task.Run(async () =>
                {
                    var util = new HibernateUtil(notifier);
                    await util.InitializeInternalAsync();
                    return util;
                });

                // The instance is published even when InitializeInternalAsync recorded a failure,
                // because that method reports failures through IsInitialized and LastError instead
                // of throwing.
                _instance = await _initializationTask;
                return _instance;
            }
            finally
            {
                // Released in finally so a faulted initialization does not leave later callers
                // waiting forever on the lock.
                _initializationLock.Release();
            }
        }

        /// <summary>
        /// Overwritten by the constructor with the chosen concurrency; _locker_required compares it
        /// against int.MaxValue to decide whether the semaphore is used at all.
        /// </summary>
        private readonly int _locker_maxConcurrentSessionCount = int.MaxValue;

        /// <summary>
        /// Counts waiters currently inside one wait slice of WaitCoreAsyncWithTimeoutDialog; its
        /// value appears in trace output and is passed to the timeout dialog as the number of
        /// concurrent waits.
        /// </summary>
        private ScopedCounter _WaitCoreAsyncWithTimeoutDialogCounters = new ScopedCounter();
        /// <summary>
        /// Read once at construction; gates most of the trace output of the wait loop.
        /// </summary>
        private bool DebugShowTaskLimiterOutput = Config.ApplicationSettings.DebugShowTaskLimiterOutput;

        /// <summary>
        /// Monotonic counter incremented on every wait for the shared semaphore; stamped onto
        /// log lines so one wait can be followed through the log.
        /// </summary>
        private long _WaitCoreAsyncCallIndex = 0;
        /// <summary>
        /// Monotonic counter incremented every time a WaitAsync returned true (i.e. we actually
        /// ran a DB op while holding the shared semaphore). Used to detect whether wedged
        /// connections are still succeeding or the process is fully stuck.
        /// </summary>
        private long _WaitCoreAsyncCallIndexCountsSucceeded = 0;

        private HibernateUtil(IDatabaseInitializationNotifier notifier = null)
        {
            _initializationNotifier = notifier;

            // int.MaxValue means no serialisation: _locker_required then stays false and
            // WaitCoreAsyncWithTimeoutDialog returns at once without touching the semaphore.
            int concurrency = Int32.MaxValue;

            // Nullable: an explicit true or false overrides detection, while null falls back to
            // the SQLite check below.
            bool? HibernateUtilSerializeOperationsSetValue = Config.ApplicationSettings.HibernateUtilSerializeOperations;
            // AreSqlSettingsValid is checked first so null or invalid settings never reach
            // DriverClass; the driver counts as SQLite when IndexOf finds "sqlite" in the
            // lowercased class name at an index above zero.
            bool sqliteDriver = AreSqlSettingsValid() && Config.ApplicationSettings.SQLSettings.DriverClass.ToLowerInvariant().IndexOf("sqlite", StringComparison.Ordinal) > 0;
            // Example: setting null with a SQLite driver gives true; setting false gives false
            // whatever the driver; setting true gives true even for other databases.
            bool serializeNeeded = HibernateUtilSerializeOperationsSetValue ?? sqliteDriver;
            // Only the explicit-false-with-SQLite combination is logged, so the disabled gate
            // shows up in session diagnostics.
            if (HibernateUtilSerializeOperationsSetValue == false && sqliteDriver)
            {
                ErrorReporting.AddSessionEvent(
                    "HibernateUtil: HibernateUtilSerializeOperations=false explicitly set with a SQLite driver. " +
                    "Serialisation semaphore is DISABLED; DB operations run concurrently. " +
                    "If DB issues are being investigated, this override is likely relevant.");
            }
            if (serializeNeeded)
            {
                concurrency = 1;      // Presumed SQLite case - not a general case
            }
            // Built with 1 slot when serialising, otherwise with int.MaxValue slots that are never
            // waited on.
            _locker = new SemaphoreWithPriority(concurrency);

            // Mirrors concurrency, so _locker_required is true exactly when serialisation chose 1.
            _locker_maxConcurrentSessionCount =
                concurrency;

            _diagnostics = HibernateUtilDiagnostics.CreateIfEnabled(concurrency);
        }

        /// <summary>
        /// True only when settings exist and report themselves valid; used by the constructor and
        /// before building the configuration.
        /// </summary>
        private bool AreSqlSettingsValid()
        {
            return Config.ApplicationSettings.SQLSettings != null && Config.ApplicationSettings.SQLSettings.IsValidSettings();
        }
        /// <summary>
        /// Fills IsInitialized and LastError instead of throwing: invalid settings produce a
        /// message listing dialect, driver and connection string, and any exception from building
        /// the configuration or factory is reported and expanded into LastError.
        /// </summary>
        private async Task InitializeInternalAsync()
        {
            if (!AreSqlSettingsValid())
            {
                IsInitialized = false;

                var sb = new StringBuilder();
                sb.AppendLine("Error initializing database. Provided SQL settings seems to be corrupt:");
                // The null-conditional reads are needed because this branch also runs when
                // SQLSettings itself is null.
                sb.AppendFormat("SQL dialect '{0}'\r\n", Config.ApplicationSettings.SQLSettings?.SQLDialect);
                sb.AppendFormat("Driver class '{0}'\r\n", Config.ApplicationSettings.SQLSettings?.DriverClass);
                sb.AppendFormat("Connection string {0}", Config.ApplicationSettings.SQLSettings?.ConnectionString);

                LastError = sb.ToString();
                return;
            }
            try
            {
                // Properties are collected in a dictionary and applied in one AddProperties call
                // before any mapping assembly is added.
                var configuration = new NHibernate.Cfg.Configuration();
                var settings = new System.Collections.Generic.Dictionary<string, string>();

                // The standard driver-based provider opens connections through the configured
                // driver class.
                settings.Add("connection.provider",
                    "NHibernate.Connection.DriverConnectionProvider, NHibernate");
                settings.Add("connection.driver_class", Config.ApplicationSettings.SQLSettings.DriverClass);
                string connectionString = Config.ApplicationSettings.SQLSettings.ConnectionString;
                // Recreation against SQLite switches to a separate empty database file instead of
                // the configured one; for other dialects RecreateDatabase only changes
                // hbm2ddl.auto below.
                if (CommandLineOptions.RecreateDatabase &&
                    Config.ApplicationSettings.SQLSettings.SQLDialect != null &&
                    Config.ApplicationSettings.SQLSettings.SQLDialect.ToLowerInvariant().Contains("sqlite"))
                {
                    // Use an empty database for recreation
                    connectionString = SQLSettings.GetConnectionString("SylaNex_V3_empty.sqlite");
                }
                // Applied after the recreation swap, so the empty-database connection string gets
                // the same treatment as the configured one.
                connectionString = SQLSettings.ApplySqliteBusyTimeout(connectionString, Config.ApplicationSettings.SQLSettings.SQLDialect);
                settings.Add("connection.connection_string", connectionString);
                settings.Add("dialect", Config.ApplicationSettings.SQLSettings.SQLDialect);
                // "create" makes BuildSessionFactory export the schema from scratch; "update"
                // makes it apply schema changes to the existing database, which is what the
                // index-creation preview in BuildHibSessFacAsync looks at.
                settings.Add("hbm2ddl.auto",
                    CommandLineOptions.RecreateDatabase ? "create" : "update");
                // The custom batcher factory is plugged in through the ADO.NET factory property;
                // VerifyHibernateCustomizedBatcherIsActive later checks that it took effect.
                if (Config.ApplicationSettings.HibernateUtilUseCancellationSafeBatcher)
                {
                    settings.Add("adonet.factory_class", typeof(HibernateCustomizedBatcherFactory).AssemblyQualifiedName);
                }
                // An explicit setting wins; when it is null, throwing on schema-update errors
                // follows whether this is an internal build.
                if (Config.ApplicationSettings.NHiberanateThrowOnUpdate ?? ApplicationSettingsProviderBase.IsInternalBuild)
                {
                    settings.Add("hbm2ddl.throw_on_update", "true");
                }
                configuration.AddProperties(settings);

                // A specific test entry assembly also contributes its mappings; every run adds the
                // mappings of this assembly through AddAssemblyHib.
                if (Assembly.GetEntryAssembly().GetName().Name == "SylaNexStatTest")
                    configuration.AddAssembly("SylaNexStatTest");
                AddAssemblyHib(configuration);

                // Must follow all configuration steps, since BuildSessionFactory reads the
                // finished configuration and runs the hbm2ddl action.
                await BuildHibSessFacAsync(configuration);
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                // Reports the exception wrapped with a fixed marker message and keeps the expanded
                // message for LastError; InitializeAsync still publishes the instance.
                IsInitialized = false;
                var str = new StringBuilder();
                ErrorReporting.HandleException(new Exception("HibernateUtilInitializationException", ex), true);
                str.AppendLine("Unexpected error occurred while initializing SQL database");
                str.AppendLine("Error message: ");
                str.AppendLine(SylaNex.DentalObjects.Utils.Utils.ExpandExceptionMessage(ex));
                LastError = str.ToString();
            }
        }


        /// <summary>
        /// Builds the session factory, optionally first generating the schema update script without
        /// running it to see whether any statement matches the configured index-detection pattern.
        /// A match means the following BuildSessionFactory, which performs the real hbm2ddl update,
        /// may run long, so the notifier is told before and after the build.
        /// </summary>
        private async Task BuildHibSessFacAsync(NHibernate.Cfg.Configuration cfg)
        {
            // Enabled only when index detection is on and either unit-test mode is off or
            // detection is allowed in unit tests. Example: detection on, UnitTestMode true, the
            // unit-test flag false gives false.
            bool HibernateDetectIndexCreation = Config.ApplicationSettings.NHibernateDetectIndexCreation &&
                                                (Config.ApplicationSettings.NHibernateDetectIndexCreationInUnitTests ||
                                                 !Config.ApplicationSettings.UnitTestMode);
            bool emitLongRunningOperationExpectedMessage = false;
            if (HibernateDetectIndexCreation)
            {
                SchemaUpdate su = new SchemaUpdate(cfg);
                bool anyIndexMightBeCreated = false;
                if (Config.ApplicationSettings.NHibernateDetectIndexCreation)
                {
                    Regex regex = null;
                    // A bad pattern is logged and leaves regex null, which skips the preview; it
                    // never aborts initialization.
                    try
                    {
                        string regexPattern = Config.ApplicationSettings.NHibernateIndexDetectionRegex;
                        // An empty or whitespace pattern also disables the preview.
                        if (!string.IsNullOrWhiteSpace(regexPattern))
                        {
                            regex = new Regex(regexPattern, RegexOptions.IgnoreCase);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorReporting.AddSessionEvent("NHibernate: failed to parse NHibernateIndexDetectionRegex regex, skipping index validation. " + ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(ex));
                    }

                    if (regex != null)
                    {
                        // The second argument false keeps SchemaUpdate from running the
                        // statements; each generated DDL line is only passed to the callback,
                        // which ORs matches into anyIndexMightBeCreated.
                        su.Execute(t =>
                        {
                            var matches = regex.IsMatch(t);
                            anyIndexMightBeCreated |= matches;
                            if (matches)
                            {
                                ErrorReporting.AddSessionEvent("NHibernate: detected possible database index creation: " + t);
                            }
                        }, false);
                    }
                }
                emitLongRunningOperationExpectedMessage |= anyIndexMightBeCreated;
            }
            if (emitLongRunningOperationExpectedMessage)
            {
                // Both notifications are awaited in order on the UI dispatcher before the blocking
                // build starts, so the notifier has seen them before any schema work runs.
                await NotifyOnDispatcherAsync(() => this._initializationNotifier?.OnLongRunningUpdateExpected());
                await NotifyOnDispatcherAsync(() => this._initializationNotifier?.OnLongRunningUpdateStarted());
            }
            // Runs synchronously on the thread-pool thread started by InitializeAsync and performs
            // the hbm2ddl create or update configured earlier.
            _sessionFac = cfg.BuildSessionFactory();
            if (Config.ApplicationSettings.HibernateUtilUseCancellationSafeBatcher)
            {
                VerifyHibernateCustomizedBatcherIsActive();
            }
            // Finished is sent only on the path where Expected and Started were sent.
            if (emitLongRunningOperationExpectedMessage)
            {
                await NotifyOnDispatcherAsync(() => this._initializationNotifier?.OnLongRunningUpdateFinished());
            }
        }

        /// <summary>
        /// Checks whether the HibernateCustomizedBatcher is actually in effect. If it isn't, a cancelled read can leave a SCHEMA_PREPARED connection with a live SELECT on it (see HibernateCustomizedBatcher). The same connection's later ADO.NET COMMIT then fails with SQLITE_BUSY. This logs the active batcher factory class so the effective configuration is visible in the diagnostics if the property is overridden in a settings file.
        /// </summary>
        private void VerifyHibernateCustomizedBatcherIsActive()
        {
            try
            {
                // Reads the effective batcher factory from the built factory's settings through
                // the implementor interface; a failing cast or access lands in the catch and is
                // only logged.
                var settings = ((NHibernate.Engine.ISessionFactoryImplementor)this._sessionFac).Settings;
                var batcherFactory = settings?.BatcherFactory;
                if (batcherFactory is HibernateCustomizedBatcherFactory)
                {
                    ErrorReporting.AddSessionEvent(
                        "HibernateUtil: HibernateCustomizedBatcher active (cancelled reads cannot orphan a SQLite reader).");
                }
                else
                {
                    ErrorReporting.AddSessionEvent(
                        "HibernateUtil: WARNING - HibernateCustomizedBatcherFactory did NOT take effect, NHibernate is using '" +
                        (batcherFactory?.GetType().FullName ?? "<null>") +
                        "'. A cancelled read can again leave a zombie SQLite connection holding a SHARED lock, so COMMIT may fail with SQLITE_BUSY. Check the Environment.BatchStrategy configuration.");
                }
            }
            catch (Exception ex)
            {
                ErrorReporting.AddSessionEvent("HibernateUtil: could not verify which batcher is in use: " + ex);
            }
        }

        /// <summary>
        /// Posts the action on the current UI dispatcher and awaits its completion.
        /// </summary>
        private async Task NotifyOnDispatcherAsync(System.Action notificationAction)
        {
            // A null action is ignored; in unit-test mode nothing runs at all, not even inline.
            if (notificationAction == null)
            {
                return;
            }
            if (ConfigBase.ApplicationSettings.UnitTestMode)
            {
                return; // No dispatcher in unit tests
            }
            // With a WPF application present the action runs on its dispatcher thread; without one
            // it runs inline on the calling thread.
            if (System.Windows.Application.Current?.Dispatcher != null)
            {
                var dispatcher = System.Windows.Application.Current.Dispatcher;
                if (!dispatcher.CheckAccess())
                {
                    // Completion source lets the caller await the actual dispatch
                    var completionSource = new TaskCompletionSource<bool>();
                    // BeginInvoke does not wait; the finally completes the source even when the
                    // action throws, so the awaiting side is released, while the exception itself
                    // is raised on the dispatcher rather than returned to this caller.
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            notificationAction();
                        }
                        finally
                        {
                            completionSource.SetResult(true);
                        }
                    }), System.Windows.Threading.DispatcherPriority.Normal);

                    // Timeout fallback in case the UI thread never gets around to it (e.g. during shutdown)
                    var timeoutTask = Task.Delay(TimeSpan.FromSeconds(10));
                    // After 10 seconds the wait gives up and only logs; the queued action may
                    // still run later.
                    if (await Task.WhenAny(completionSource.Task, timeoutTask) == timeoutTask)
                    {
                        ErrorReporting.AddSessionEvent(
                            "HibernateUtil: Timeout waiting for notification dispatch to UI thread");
                    }
                }
                else
                {
                    // Already on UI thread
                    notificationAction();
                }
            }
            else
            {
                // No dispatcher available (console app, service, etc.)
                notificationAction();
            }
        }

        /// <summary>
        /// Adds the mappings embedded in the assembly that contains this class.
        /// </summary>
        private static void AddAssemblyHib(NHibernate.Cfg.Configuration cfg)
        {
            cfg.AddAssembly(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// True only after the session factory was built; false after invalid settings or any
        /// initialization exception.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Null after a successful initialization; otherwise holds a readable description of the
        /// failure.
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// True only when the constructor chose a concurrency below int.MaxValue, which it does
        /// only when serialising with one slot.
        /// </summary>
        private bool _locker_required
        {
            get { return _locker_maxConcurrentSessionCount < int.MaxValue; }
        }

        // Re-entry detector for the shared SemaphoreWithPriority. AsyncLocal tracks the logical
        // flow rather than the SynchronizationContext or thread, so await continuations that
        // marshal back to the STA UI thread are seen as the same flow. See Invoke() below.
        private static readonly AsyncLocal<int> _reentryDepth = new AsyncLocal<int>();

        /// <summary>
        /// Throws before incrementing, so a rejected entry needs no ExitInvoke; every Invoke
        /// overload calls this outside its try block for that reason.
        /// </summary>
        private static void EnterInvoke()
        {
            if (_reentryDepth.Value > 0)
            {
                throw new InvalidOperationException(
                    "HibernateUtil.Invoke re-entered on the same async flow. Nested DB calls are " +
                    "forbidden because the SemaphoreWithPriority is not reentrant. Pass ISession " +
                    "down to composed helpers instead.");
            }
            // Changes to an AsyncLocal inside an async method do not flow back to its caller, but
            // they do flow into anything it awaits or starts, which is where a nested Invoke from
            // the callback would run.
            _reentryDepth.Value++;
        }

        private static void ExitInvoke()
        {
            // Paired with a successful EnterInvoke in each overload's outer finally.
            _reentryDepth.Value--;
        }

        /// <summary>
        /// Returns a default state when diagnostics are off, so callers can set LambdaCompleted on
        /// it unconditionally.
        /// </summary>
        private HibernateUtilDiagnostics.LockDiagnosticState BeginLockDiagnosticDebug()
        {
            return _diagnostics == null ? default(HibernateUtilDiagnostics.LockDiagnosticState) : _diagnostics.BeginLockDiagnosticDebug();
        }

        /// <summary>
        /// Used when OpenSession throws, so a diagnostic state begun for a session that never
        /// existed is closed out.
        /// </summary>
        private void AbandonLockDiagnosticDebug(ref HibernateUtilDiagnostics.LockDiagnosticState diag)
        {
            if (_diagnostics != null)
            {
                _diagnostics.AbandonLockDiagnosticDebug(ref diag);
            }
        }

        /// <summary>
        /// Without diagnostics the session is simply disposed; with diagnostics the disposal, the
        /// LambdaCompleted flag, the token and the caller location all go to the diagnostics
        /// object.
        /// </summary>
        private void DisposeSessionWithLockDiagnosticDebug(ISession session, ref HibernateUtilDiagnostics.LockDiagnosticState diag, CancellationToken cancellationToken, string callerMember, string callerFile, int callerLine)

        {
            if (_diagnostics == null)
            {
                session.Dispose();
            }
            else
            {
                _diagnostics.DisposeSessionWithLockDiagnosticDebug(session, ref diag, cancellationToken, callerMember, callerFile, callerLine);
            }
        }


        /// <summary>
        /// Synchronous operation wrapper: blocks until a slot is acquired, opens a fresh session
        /// for the callback and disposes it before the slot is released. The caller attributes are
        /// filled in by the compiler with the call site and only reach the diagnostics.
        /// </summary>
        public void Invoke(Action<ISession> action, int millisecondsTimeout = -1,
            bool backgroundPriority = false,
            CancellationToken cancellationToken = default,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMember = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFile = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLine = 0)

        {
            // Checked before EnterInvoke, so a pre-cancelled token throws without touching the
            // re-entry counter.
            cancellationToken.ThrowIfCancellationRequested();
            EnterInvoke();
            IDisposable locker_release = null;
            try
            {
                // Blocks the calling thread until a slot is held, the wait is cancelled, the
                // dialog answer ends the wait, or the timeout throws TimeoutException. A null
                // result means no slot is held.
                locker_release = WaitCoreWithTimeoutDialog(millisecondsTimeout, backgroundPriority, cancellationToken);
                // Turns a cancellation that ended the wait with null into
                // OperationCanceledException; when the token is not cancelled the operation
                // continues, with or without a slot.
                cancellationToken.ThrowIfCancellationRequested();
                HibernateUtilDiagnostics.LockDiagnosticState diag = BeginLockDiagnosticDebug();
                ISession session;
                try
                {
                    // A new session per call; no session outlives its Invoke call.
                    session = _sessionFac.OpenSession();
                }
                catch
                {
                    AbandonLockDiagnosticDebug(ref diag);
                    throw;
                }
                try
                {
                    action(session);
                    // Set only when the callback returned normally, so the diagnostics can tell a
                    // thrown callback from a completed one.
                    diag.LambdaCompleted = true;
                    cancellationToken.ThrowIfCancellationRequested();
                    if (Config.ApplicationSettings.HibernateUtilSimulateSlowAccessForDebug)
                    {
                        // Debug-only delay that lengthens the time the slot and session are held;
                        // it observes the token.
                        Task.Delay(Config.ApplicationSettings.HibernateUtilSimulateSlowAccessForDebugWaitTime, cancellationToken).ConfigureAwait(false).GetAwaiter().GetResult();
                    }
                }
                finally
                {
                    // The inner finally disposes the session before the outer finally releases the
                    // slot, so the connection is closed before the next waiter can open one.
                    DisposeSessionWithLockDiagnosticDebug(session, ref diag, cancellationToken, callerMember, callerFile, callerLine);
                }
            }
            finally
            {
                // Null-safe because no slot is held when serialisation is off or the wait ended
                // without acquiring one.
                locker_release?.Dispose();
                ExitInvoke();
            }
        }

        /// <summary>
        /// Same sequence as the Action overload, returning the callback's value; here the token is
        /// first checked after the wait rather than before EnterInvoke.
        /// </summary>
        public T Invoke<T>(Func<ISession, T> func, int millisecondsTimeout = -1,
            bool backgroundPriority = false,
            CancellationToken cancellationToken = default,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMember = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFile = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLine = 0)
        {
            EnterInvoke();
            IDisposable locker_release = null;
            try
            {
                locker_release = WaitCoreWithTimeoutDialog(millisecondsTimeout, backgroundPriority, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                HibernateUtilDiagnostics.LockDiagnosticState diag = BeginLockDiagnosticDebug();
                ISession session;
                try
                {
                    session = _sessionFac.OpenSession();
                }
                catch
                {
                    AbandonLockDiagnosticDebug(ref diag);
                    throw;
                }
                try
                {
                    T ret = func(session);
                    diag.LambdaCompleted = true;
                    cancellationToken.ThrowIfCancellationRequested();
                    if (Config.ApplicationSettings.HibernateUtilSimulateSlowAccessForDebug)
                    {
                        Task.Delay(Config.ApplicationSettings.HibernateUtilSimulateSlowAccessForDebugWaitTime, cancellationToken).ConfigureAwait(false).GetAwaiter().GetResult();
                    }
                    // Returned only after the post-callback cancellation check, so a cancellation
                    // during the callback discards a computed result.
                    return ret;
                }
                finally
                {
                    DisposeSessionWithLockDiagnosticDebug(session, ref diag, cancellationToken, callerMember, callerFile, callerLine);
                }
            }
            finally
            {
                locker_release?.Dispose();
                ExitInvoke();
            }
        }

        /// <summary>
        /// Asynchronous counterpart: awaits the slot instead of blocking and passes the token into
        /// the callback. ConfigureAwait(false) means the rest, including session disposal and slot
        /// release, may continue on a thread-pool thread.
        /// </summary>
        public async Task InvokeAsync(Func<ISession, CancellationToken, Task> func, int millisecondsTimeout = -1,
            bool backgroundPriority = false,
            CancellationToken cancellationToken = default,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMember = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFile = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLine = 0)
        {
            EnterInvoke();
            IDisposable locker_release = null;
            try
            {
                locker_release = await WaitCoreAsyncWithTimeoutDialog(millisecondsTimeout, backgroundPriority, cancellationToken).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();
                HibernateUtilDiagnostics.LockDiagnosticState diag = BeginLockDiagnosticDebug();
                ISession session;
                try
                {
                    session = _sessionFac.OpenSession();
                }
                catch
                {
                    AbandonLockDiagnosticDebug(ref diag);
                    throw;
                }
                try
                {
                    // The callback receives the same token, so NHibernate async calls inside it
                    // can be cancelled while the slot is held.
                    await func(session, cancellationToken).ConfigureAwait(false);
                    diag.LambdaCompleted = true;
                    cancellationToken.ThrowIfCancellationRequested();
                    if (Config.ApplicationSettings.HibernateUtilSimulateSlowAccessForDebug)
                    {
                        await Task.Delay(Config.ApplicationSettings.HibernateUtilSimulateSlowAccessForDebugWaitTime, cancellationToken).ConfigureAwait(false);
                    }
                }
                finally
                {
                    // Disposal is synchronous even on this async path.
                    DisposeSessionWithLockDiagnosticDebug(session, ref diag, cancellationToken, callerMember, callerFile, callerLine);
                }
            }
            finally
            {
                locker_release?.Dispose();
                ExitInvoke();
            }
        }

        /// <summary>
        /// Async and value-returning: combines the InvokeAsync flow with the return handling of
        /// Invoke&lt;T&gt;.
        /// </summary>
        public async Task<T> InvokeAsync<T>(Func<ISession, CancellationToken, Task<T>> func, int millisecondsTimeout = -1,
            bool backgroundPriority = false,
            CancellationToken cancellationToken = default,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMember = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFile = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLine = 0)

        {
            EnterInvoke();
            IDisposable locker_release = null;
            try
            {
                locker_release = await WaitCoreAsyncWithTimeoutDialog(millisecondsTimeout, backgroundPriority, cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();
                HibernateUtilDiagnostics.LockDiagnosticState diag = BeginLockDiagnosticDebug();
                ISession session;
                try
                {
                    session = _sessionFac.OpenSession();
                }
                catch
                {
                    AbandonLockDiagnosticDebug(ref diag);
                    throw;
                }
                try
                {
                    T ret = await func(session, cancellationToken).ConfigureAwait(false);
                    diag.LambdaCompleted = true;
                    cancellationToken.ThrowIfCancellationRequested();
                    if (Config.ApplicationSettings.HibernateUtilSimulateSlowAccessForDebug)
                    {
                        await Task.Delay(Config.ApplicationSettings.HibernateUtilSimulateSlowAccessForDebugWaitTime, cancellationToken).ConfigureAwait(false);
                    }

                    return ret;
                }
                finally
                {
                    DisposeSessionWithLockDiagnosticDebug(session, ref diag, cancellationToken, callerMember, callerFile, callerLine);
                }
            }
            finally
            {
                locker_release?.Dispose();
                ExitInvoke();
            }
        }


        /// <summary>
        /// Rolls back the given transaction (first) and then logs the given exception via <see cref="ErrorReporting.HandleException(System.Exception,bool,string)"/>.
        ///
        /// In case of exceptions during rollback the exception will also be logged via <see cref="ErrorReporting.HandleException(System.Exception,bool,string)"/>
        /// and the method returns false.
        /// </summary>
        /// <param name="exc">
        /// Exception which should be logged after the transaction was rolled back.
        /// </param>
        /// <param name="trans">
        /// Transaction which should be rolled back.
        /// </param>
        /// <param name="sqlQueryOrDescription">
        /// Additional description of what was done while recognizing <paramref name="exc"/>.
        /// <para>
        /// This can be a SQL query but need not be.
        /// </para>
        /// </param>
        /// <param name="allowErrorReporting">
        /// If true, then sends error report to the DentalInformer server if required.
        /// </param>
        /// <returns>
        /// True iff the transaction was rolled back successfully.
        /// <para>
        /// False is only returned if an exception was thrown during rollback (and that exception was
        /// logged appropriately).
        /// </para>
        /// </returns>
        public static bool ErrorReportingHandleExceptionDuringTransactionWithRollback(Exception exc, ITransaction trans, string sqlQueryOrDescription = null, bool allowErrorReporting = true)
        {
            // Cancellation-like exceptions and a null exception are not reported as errors;
            // allowErrorReporting false suppresses reporting as well.
            bool needErrorReporting = allowErrorReporting &&
                                      exc != null &&
                                      ! exc.IsOperationCancelledExceptionOrSimilarCause();
            // With no transaction there is nothing to roll back, which counts as success.
            if (trans == null)
            {
                if (needErrorReporting)
                {
                    ErrorReporting.HandleException(exc, false, "Query=" + sqlQueryOrDescription + ", TransactionNotStarted");
                }
                return true;
            }

            try
            {
                // Rollback comes first, so the report is made after the transaction is no longer
                // open.
                trans.Rollback();
                if (needErrorReporting)
                {
                    ErrorReporting.HandleException(exc, false, "Query=" + sqlQueryOrDescription + ", RollbackDone");
                }

                return true;

            }
            catch (Exception exRollback)
            {
                // A cancelled rollback is logged as a session event; either way the original
                // exception is then reported with the stage and the rollback message, and false is
                // returned.
                bool isOperationCancelled = exRollback.IsOperationCancelledExceptionOrSimilarCause();
                string exMessageExpanded = exRollback.GetExceptionMessageIncludingInnerExceptions();

                if (isOperationCancelled)
                {
                    // No need to report this as an error; logging is good enough:
                    ErrorReporting.AddSessionEvent($"HibernateUtilRollbackOperationCancelledException(Query={sqlQueryOrDescription}, AdditionalRollbackException={exMessageExpanded})");
                }
                // Example: a rollback that fails with a cancellation-like exception yields stage
                // RollbackCancelled; any other failure yields RollbackFailed.
                string stage = ! exRollback.IsOperationCancelledExceptionOrSimilarCause() ? "RollbackFailed" : "RollbackCancelled";
                // The flag passed here is the inverse of needErrorReporting, whereas the success
                // paths pass false.
                ErrorReporting.HandleException(exc, !needErrorReporting, $"Query={sqlQueryOrDescription}, {stage}, AdditionalRollbackException={exMessageExpanded}");
                return false;
            }
            finally
            {
                // Runs on every path once a transaction existed, including a failed rollback, and
                // cannot throw out of this finally.
                DisposeTransactionSuppressingExceptions(trans, sqlQueryOrDescription);
            }
        }

        /// <summary>
        /// NHibernate.Async variant of
        /// <see cref="ErrorReportingHandleExceptionDuringTransactionWithRollback"/>.
        /// <para>
        /// Notice:
        ///   This method is only required in cancellation handling cases; synchronous code should use
        ///   the methods without "Async".
        /// </para>
        /// </summary>
        public static async Task<bool> ErrorReportingHandleExceptionDuringTransactionWithRollbackAsync(Exception exc, ITransaction trans, string sqlQueryOrDescription = null, bool allowErrorReporting = true)
        {
            // Same flow as the synchronous variant; only the rollback itself is awaited, and its
            // cancellation event uses its own name.
            bool needErrorReporting = allowErrorReporting &&
                                      exc != null &&
                                      ! exc.IsOperationCancelledExceptionOrSimilarCause();
            if (trans == null)
            {
                if (needErrorReporting)
                {
                    ErrorReporting.HandleException(exc, false, "Query=" + sqlQueryOrDescription + ", TransactionNotStarted");
                }
                return true;
            }

            try
            {
                // CancellationToken.None: the invoked code (when relevant) has already thrown OperationCanceledException. Allow rollback in any case
                await trans.RollbackAsync(CancellationToken.None).ConfigureAwait(continueOnCapturedContext: false);
                if (needErrorReporting)
                {
                    ErrorReporting.HandleException(exc, false, "Query=" + sqlQueryOrDescription + ", RollbackDone");
                }

                return true;
            }
            catch (Exception exRollback)
            {
                bool isOperationCancelled = exRollback.IsOperationCancelledExceptionOrSimilarCause();
                string exMessageExpanded = exRollback.GetExceptionMessageIncludingInnerExceptions();
                if (isOperationCancelled)
                {
                    // No need to report this as an error; logging is good enough:
                    ErrorReporting.AddSessionEvent($"HibernateUtilRollbackAsyncOperationCancelledException(Query={sqlQueryOrDescription}, AdditionalRollbackException={exMessageExpanded})");
                }
                string stage = ! exRollback.IsOperationCancelledExceptionOrSimilarCause() ? "RollbackFailed" : "RollbackCancelled";
                ErrorReporting.HandleException(exc, !needErrorReporting, $"Query={sqlQueryOrDescription}, {stage}, AdditionalRollbackException={exMessageExpanded}");

                return false;
            }
            finally
            {
                // Disposal stays synchronous here as well.
                DisposeTransactionSuppressingExceptions(trans, sqlQueryOrDescription);
            }
        }

        /// <summary>
        /// Disposes the transaction, if that fails, logs the additional exception and suppresses the additional exception.
        /// This is done apart from exceptions within the code body, to not shadow them.
        /// .. and is called inside of a finally block, so it must not throw exceptions.
        /// </summary>
        public static void DisposeTransactionSuppressingExceptions(ITransaction trans, string sqlQueryOrDescription)
        {
            // A null transaction is ignored so callers can pass whatever they had, started or not.
            if (trans == null) { return; }
            try
            {
                trans.Dispose();
            }
            catch (Exception exDisposing)
            {
                string exceptionMessageExpanded = exDisposing.GetExceptionMessageIncludingInnerExceptions();
                ErrorReporting.AddSessionEvent($"HibernateUtilTransactionDisposeFailed(Query={sqlQueryOrDescription}, DisposeException={exceptionMessageExpanded})");
            }
        }

        /// <summary>
        /// Maps the background flag to the priority value passed to every WaitAsync call.
        /// </summary>
        private static int GetPriority(bool background)
        {
            return background ? _BackgroundPriority : _NormalPriority;
        }

        /// <summary>
        /// Sync-over-async bridge for the synchronous Invoke overloads; GetResult rethrows
        /// TimeoutException directly rather than wrapped in AggregateException. The dialog runs on
        /// its own STA thread, so blocking the calling thread here does not keep it from appearing.
        /// </summary>
        private IDisposable WaitCoreWithTimeoutDialog(int millisecondsTimeout, bool backgroundPriority, CancellationToken cancellationToken)
        {
            var task = WaitCoreAsyncWithTimeoutDialog(millisecondsTimeout, backgroundPriority, cancellationToken);
            return task.GetAwaiter().GetResult();

        }

        /// <summary>
        /// Acquires one slot of _locker in slices and returns a disposable that releases it.
        /// Between slices it gives up with null on cancellation, throws TimeoutException once the
        /// caller's timeout has elapsed, retries silently when enough other operations acquired
        /// slots meanwhile, and otherwise asks the user through the timeout dialog whether to keep
        /// waiting. Returns null at once when serialisation is off.
        /// </summary>
        private async Task<IDisposable> WaitCoreAsyncWithTimeoutDialog(int millisecondsTimeout, bool backgroundPriority, CancellationToken cancellationToken)
        {
            if (!_locker_required)
            {
                return null;
            }

            // Baseline of the success counter; the difference after a failed slice tells whether
            // others made progress.
            long WaitCoreAsyncCallIndexCountsSucceeded_before = _WaitCoreAsyncCallIndexCountsSucceeded;
            // Unique number for this wait, used in every trace and log line it produces.
            long callIndex = Interlocked.Increment(ref this._WaitCoreAsyncCallIndex);
            int priority = GetPriority(backgroundPriority);
            // Measures the whole wait across slices, for both the timeout check and slice
            // clamping.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                // A counter above zero before this waiter enters means others are already waiting,
                // which is only traced.
                if (_WaitCoreAsyncWithTimeoutDialogCounters.Counter > 0 && DebugShowTaskLimiterOutput)
                {
                    System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitRequired(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms)");
                }
                // The using scope counts this waiter for one slice only, so the count reflects
                // waiters currently inside WaitAsync or the dialog.
                using (_WaitCoreAsyncWithTimeoutDialogCounters.Increment())
                {
                    // Example: a dont-wait slice of 5000 ms with timeout -1 gives 5000; timeout
                    // 12000 after 9000 ms elapsed gives 3000.
                    int slice = NextWaitSliceMilliseconds(millisecondsTimeout, sw);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        if (DebugShowTaskLimiterOutput)
                        {
                            System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitCancel(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms)");
                        }

                        return null;
                    }
                    // False means the slice expired without a slot; true hands ownership of one
                    // slot to this method.
                    if (await _locker.WaitAsync(slice, priority, cancellationToken).ConfigureAwait(false))
                    {
                        // Close race: if cancellation fired after WaitAsync already handed us the slot, give it back rather than having the caller's operation begin on a pre-cancelled token.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            // Gives the slot straight back; returning null makes the caller's
                            // cancellation check throw.
                            _locker.Release();
                            System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitCancel(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms)");
                            return null;
                        }
                        // Count successful acquisitions so other waiters can tell whether
                        // operations made progress while they waited.
                        Interlocked.Increment(ref this._WaitCoreAsyncCallIndexCountsSucceeded);
                        if (DebugShowTaskLimiterOutput)
                        {
                            System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitDone(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms)");
                        }
                        // Return a disposable that will release the lock when disposed
                        return new DentalConfig.DisposableAction(() =>
                        {
                            // Runs when the returned object is disposed; each Invoke overload
                            // disposes it in its outer finally, after the session.
                            _locker.Release();
                            if (DebugShowTaskLimiterOutput)
                            {
                                System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitReleased(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms)");
                            }
                        });
                    }
                    else if (cancellationToken.IsCancellationRequested)
                    {
                        if (DebugShowTaskLimiterOutput)
                        {
                            System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitCancel(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms)");
                        }
                        return null; // This is faster; the exception filter (Utils.IsOperationCancelledExceptionOrSimilarCause) would identify this, but we do not need an exception here!
                    }

                    // -1 means no overall limit; otherwise reaching the limit after a failed slice
                    // throws instead of showing the dialog.
                    if (millisecondsTimeout != -1
                        && (sw.ElapsedMilliseconds >= millisecondsTimeout))
                    {
                        if (DebugShowTaskLimiterOutput)
                        {
                            System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitFailedTimeout(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms)");
                        }
                        throw new TimeoutException("HibernateUtil - timeout expired");
                    }
                    // Example: threshold 3, baseline 10 and counter now 15 give 5, which is above
                    // 3, so the loop retries without a dialog and the baseline becomes 15. Fewer
                    // successes lead to the dialog; after a Yes the baseline is not reset.
                    long succeededDuringWait = _WaitCoreAsyncCallIndexCountsSucceeded - WaitCoreAsyncCallIndexCountsSucceeded_before;
                    if (succeededDuringWait > Config.ApplicationSettings.HibernateUtilDontWaitMessageBoxSucceededParallelOperationsMeansTryAgain)
                    {
                        // Other operations are succeeding while we wait; just retry - this is
                        // normal contention, not a stuck process. Reset the baseline so a
                        // long contention window doesn't accumulate into a false
                        // "nothing is happening" signal on the next iteration.
                        if (DebugShowTaskLimiterOutput)
                        {
                            System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitTryAgainBecauseOthersSucceededMeanwhile(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms, SucceededMeanwhile={succeededDuringWait})");
                        }
                        WaitCoreAsyncCallIndexCountsSucceeded_before = _WaitCoreAsyncCallIndexCountsSucceeded;
                        continue;
                    }

                    // If user confirms, keep waiting
                    if (! ShowTimeoutDialogAndDecideWhetherToKeepWaiting(cancellationToken, callIndex, _WaitCoreAsyncWithTimeoutDialogCounters.Counter))
                    {
                        // Reached when the dialog answered No or the token was cancelled
                        // meanwhile; null tells the caller no slot is held, and its own
                        // cancellation check decides whether to throw.
                        if (DebugShowTaskLimiterOutput)
                        {
                            System.Diagnostics.Trace.WriteLine($"HibernateUtil.WaitCoreAsyncWithTimeoutDialogWaitIgnoredAfterMessageBox(CallIndex={callIndex}, Concurrency={_WaitCoreAsyncWithTimeoutDialogCounters.Counter}, WaitTime={sw.ElapsedMilliseconds}ms)");
                        }
                        return null;   // Cancelled after dialog
                    }
                }
            }
        }

        /// <summary>
        /// Returns the per-slice wait duration. With the dont-wait feature disabled this is
        /// the caller's <paramref name="millisecondsTimeout"/> unchanged. Otherwise the slice
        /// is capped at the configured HibernateUtilDontWaitMessageBoxTimeOut so the caller
        /// re-evaluates the dont-wait heuristics regularly regardless of how long the
        /// wait has run; the overall millisecondsTimeout bound is preserved by clamping to
        /// remaining wall time.
        /// </summary>
        private static int NextWaitSliceMilliseconds(int millisecondsTimeout, System.Diagnostics.Stopwatch sw)
        {
            // A zero or negative setting disables slicing: the whole timeout, possibly -1 for
            // unlimited, becomes one slice.
            double dontWaitSliceMs = Config.ApplicationSettings.HibernateUtilDontWaitMessageBoxTimeOut.TotalMilliseconds;
            if (dontWaitSliceMs <= 0)
            {
                return millisecondsTimeout;
            }
            // Clamps to the int range before the cast.
            int cappedSlice = (int)Math.Min(dontWaitSliceMs, int.MaxValue);
            if (millisecondsTimeout == -1)
            {
                return cappedSlice;
            }
            long remainingMs = millisecondsTimeout - sw.ElapsedMilliseconds;
            // With the overall timeout used up, a 0 ms slice makes one last attempt, after which
            // the caller's timeout check throws.
            if (remainingMs <= 0)
            {
                return 0;
            }
            return (int)Math.Min(cappedSlice, remainingMs);
        }

        // Held as int so that loading HibernateUtil does not load WinForms (headless start and tests).
        private static int? _ShowTimeoutDialogAndDecideWhetherToKeepWaitingResult = null;
        /// <summary>
        /// The thread currently or last showing the dialog; IsAlive on it decides whether a new
        /// caller joins an existing dialog.
        /// </summary>
        private static Thread _ShowTimeoutDialogAndDecideWhetherToKeepWaitingThread = null;
        /// <summary>
        /// Guards reading and starting the dialog thread so only one caller starts a new dialog at
        /// a time.
        /// </summary>
        private static object _ShowTimeoutDialogAndDecideWhetherToKeepWaitingLockObject = new object();
        /// <summary>
        /// Shows a Yes/No message box asking the user whether to keep waiting for the database.
        /// At most one message box is open at a time; further callers wait for its answer.
        /// Returns true to keep waiting, false on No or when cancellation was requested.
        /// </summary>
        private static bool ShowTimeoutDialogAndDecideWhetherToKeepWaiting(CancellationToken cancellationToken, long callIndex, int concurrentWaitingLoops)
        {
            // Cancellation is checked first, so a cancelled wait never opens or joins a dialog.
            if (cancellationToken.IsCancellationRequested)
            {

                return false;   // Process was already cancelled
            }
            // Captured for the session log so the waiting call site can be identified.
            var callStack = new System.Diagnostics.StackTrace(true).ToString();

            DialogResult result = System.Windows.Forms.DialogResult.Yes;    // default: keep waiting
            // Counts callers currently in this method, joiners included; the value is only logged.
            int concurrent = Interlocked.Increment(ref _concurrentTimeoutDialogsShown);
            try
            {

                // Serialise the confirmation dialog so at most one is open at once,
                // no matter how many threads/UI pathways hit the timeout concurrently.
                string title = ConfigBase.Translation["HibernateUtilDontWaitMessageBoxTimeOut.Title"];
                string product = $"HibernateUtils Serialization Issue ({concurrentWaitingLoops} concurrent DB waits in Product {Config.ApplicationSettings.VendorProductNameAndVersionAndEngineBuild})";
                string message = ConfigBase.Translation.StringFormat("HibernateUtilDontWaitMessageBoxTimeOut.Message", product);
                ErrorReporting.AddSessionEvent($"HibernateUtilDontWaitMessageBoxTimeOut(CallIndex={callIndex}, ConcurrentWaitinngLoops={concurrentWaitingLoops}, ConcurrentMessageBoxes={concurrent}, CallStack={callStack})");
                // Usage statistics record each call past the cancellation check, including callers
                // that only join an existing dialog.
                welnodor.Maintenance.ExoAppInfo.StatisticsLogUsage("HibernateUtilDontWaitMessageBox.Shown");

                lock (_ShowTimeoutDialogAndDecideWhetherToKeepWaitingLockObject)
                {
                    var currentThread = _ShowTimeoutDialogAndDecideWhetherToKeepWaitingThread;
                    // A live dialog thread means another caller already asked; this caller adopts
                    // that answer instead of opening a second box.
                    if (currentThread?.IsAlive == true)
                    {
                        try
                        {
                            welnodor.Maintenance.ExoAppInfo.StatisticsLogUsage("HibernateUtilDontWaitMessageBox.ShownMultipleWaiting");
                            ErrorReporting.AddSessionEvent($"HibernateUtilDontWaitMessageBoxTimeOutFurtherWaiter(CallIndex={callIndex}, ConcurrentWaitinngLoops={concurrentWaitingLoops}, ConcurrentMessageBoxes={concurrent})");
                            // Polls every 100 ms so cancellation is noticed; this happens while
                            // holding the lock, so further callers queue on the lock rather than
                            // here.
                            while (_ShowTimeoutDialogAndDecideWhetherToKeepWaitingResult.HasValue == false)
                            {
                                if (cancellationToken.IsCancellationRequested)
                                {
                                    // Do not claim that others succeeded now - we're confirming an abort request. The caller maps the false return to an OperationCanceledException.
                                    return false;
                                }

                                // A successful Join means the dialog thread has ended, and its try
                                // or catch has stored a result.
                                if (currentThread.Join(100))
                                {
                                    break;
                                }
                            }
                            ErrorReporting.AddSessionEvent($"HibernateUtilDontWaitMessageBoxTimeOutFurtherWaiterDone(CallIndex={callIndex}, ConcurrentWaitinngLoops={concurrentWaitingLoops}, ConcurrentMessageBoxes={concurrent})");
                        }
                        catch (Exception ex)
                        {
                            // An exception while waiting falls through to the comparison below; if
                            // no answer was stored the comparison is false, so the caller stops
                            // waiting.
                            ErrorReporting.AddSessionEvent($"HibernateUtilDontWaitMessageBoxTimeOutFurtherWaiterFailed(CallIndex={callIndex}, ConcurrentWaitinngLoops={concurrentWaitingLoops}, ConcurrentMessageBoxes={concurrent}, Exception={ex})");
                            // fallthrough
                        }
                        // Assert: dialogResult computed in a different thread
                        return _ShowTimeoutDialogAndDecideWhetherToKeepWaitingResult == (int)DialogResult.Yes;
                    }
                }

                // so here we are the single thread needing to do the assignment of the semaphore.

                try
                {

                    // Written by the dialog thread in its finally and polled below; the closure
                    // shares it, and result, with this thread.
                    bool messageBoxEnded = false;
                    Thread dialogThread = null;

                    lock (_ShowTimeoutDialogAndDecideWhetherToKeepWaitingLockObject)
                    {
                        // The message box gets its own thread so the waiting thread, possibly a UI
                        // thread blocked in a synchronous Invoke, can keep polling for
                        // cancellation.
                        dialogThread = new Thread(() =>
                        {
                            try
                            {
                                result = System.Windows.Forms.MessageBox.Show(message, title, MessageBoxButtons.YesNo);
                                _ShowTimeoutDialogAndDecideWhetherToKeepWaitingResult = (int)result;
                            }
                            catch (Exception ex)
                            {
                                ErrorReporting.AddSessionEvent($"HibernateUtilDontWaitMessageBoxTimeOutFailed(CallIndex={callIndex}, ConcurrentWaitinngLoops={concurrentWaitingLoops}, ConcurrentMessageBoxes={concurrent}, Exception={ex})");
                                _ShowTimeoutDialogAndDecideWhetherToKeepWaitingResult = (int)(result = DialogResult.Yes);  // No dialog; keep waiting
                            }
                            finally
                            {
                                messageBoxEnded = true;
                                ErrorReporting.AddSessionEvent($"HibernateUtilDontWaitMessageBoxTimeOutClosedMessageBox(CallIndex={callIndex}, ConcurrentWaitinngLoops={concurrentWaitingLoops}, ConcurrentMessageBoxes={concurrent}, Result={result})");
                            }
                        });
                        // WinForms message boxes need an STA thread; IsBackground keeps an
                        // unanswered dialog from holding the process open at exit.
                        dialogThread.SetApartmentState(ApartmentState.STA);
                        dialogThread.IsBackground = true;
                        dialogThread.Start();
                        // Reset and publication happen under the lock, so a caller entering the
                        // lock afterwards sees this thread as alive and waits for its answer.
                        _ShowTimeoutDialogAndDecideWhetherToKeepWaitingResult = default;
                        _ShowTimeoutDialogAndDecideWhetherToKeepWaitingThread = dialogThread;
                    }

                    // Reported as an exception so the timeout appears in error reports, not only
                    // in the session log.
                    ErrorReporting.HandleException(new TimeoutException($"HibernateUtilDontWaitMessageBoxTimeOutShown(CallIndex={callIndex}, ConcurrentWaitinngLoops={concurrentWaitingLoops}, ConcurrentMessageBoxes={concurrent})"), true);
                    while (messageBoxEnded == false)
                    {
                        // Cancellation returns false while the box may still be open; its later
                        // answer is still stored for joining callers.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            // Do not claim that others succeeded now - we're confirming an abort request. The caller maps the false return to an OperationCanceledException.
                            return false;
                        }

                        if (dialogThread.Join(100) == true)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A cancellation-like exception means stop waiting; any other unexpected
                    // exception is reported and treated as Yes.
                    if (ex.IsOperationCancelledExceptionOrSimilarCause())
                    {
                        // Do not claim that others succeeded now - we're confirming an abort request. The caller maps the false return to an OperationCanceledException.
                        return false;
                    }

                    ErrorReporting.HandleException(ex, true);
                    result = DialogResult.Yes;
                    // fallthough
                }
            }

            finally
            {
                Interlocked.Decrement(ref _concurrentTimeoutDialogsShown);
            }

            // Only an explicit No stops the wait here; Yes, a failed dialog and unexpected errors
            // all keep the caller waiting.
            if (result == DialogResult.No)
            {
                welnodor.Maintenance.ExoAppInfo.StatisticsLogUsage("HibernateUtilDontWaitMessageBoxTimeOut.Ignore");
                ErrorReporting.AddSessionEvent($"HibernateUtilDontWaitMessageBoxTimeOutClosedMessageBoxWithIgnore(CallIndex={callIndex}, ConcurrentWaitinngLoops={concurrentWaitingLoops}, ConcurrentMessageBoxes={concurrent})");
                return false;
            }
            // Yes keeps the caller waiting.
            welnodor.Maintenance.ExoAppInfo.StatisticsLogUsage("HibernateUtilDontWaitMessageBoxTimeOut.Waiting");
            return true;
        }

        /// <summary>
        /// Translates the query's HQL text into SQL with a fresh AST translator using the session's
        /// factory and enabled filters, without executing the query or binding its parameters. Only
        /// the first translator's SQL is returned, so a query that translates into several
        /// statements yields just the first.
        /// </summary>
        public static string GeneratedSqlQueryFromHqlQuery(IQuery query, ISession session)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            // The implementor interface supplies the factory and filters the translator needs; a
            // session that does not implement it throws InvalidCastException here.
            var sessionImpl = (NHibernate.Engine.ISessionImplementor)session;
            var queryTranslatorFactory = new NHibernate.Hql.Ast.ANTLR.ASTQueryTranslatorFactory();
            var queryExpression = new NHibernate.Hql.StringQueryExpression(query.QueryString);
            var queryTranslator = queryTranslatorFactory.CreateQueryTranslators(queryExpression, null,
                false, sessionImpl.EnabledFilters,
                sessionImpl.Factory);
            return queryTranslator[0].SQLString;
        }

    }
}
