/*
 * Finds matching files in a folder by combining FileSystemWatcher events with periodic full
 * listings. Events only record paths in _changed. A timer calls Pulse, which drains that set, adds
 * a full directory listing once the scan period has passed, and hands the paths to ProcessFiles;
 * there subclasses may filter with IsProjectFile or replace EnqueueProject. _reported lets each
 * path, compared without case, be raised through ProjectArrived at most once for the life of the
 * instance. Stop ends watching but keeps _reported, so files already raised are not raised again
 * after a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;

namespace SylaNex.Import.Common
{
    /// <summary>
    /// Watches a directory for files matching a wildcard. File system events are collected and
    /// handled on every pulse; every full scan period all matching files are looked at again. Each
    /// file is handed to EnqueueProject once.
    /// </summary>
    public abstract class AProjectFileWatcher<TArgs> : ProjectWatcherBase where TArgs : ProjectArrivedEventArgs
    {
        protected AProjectFileWatcher(string importerId, string watchDir, string wildcard, bool includeSubdirs, uint pulseIntervalSeconds, uint fullScanPeriodSeconds)
        {
            ImporterId = importerId;
            WatchDir = watchDir;
            Wildcard = wildcard;
            IncludeSubdirs = includeSubdirs;
            // Pulses are at least one second apart, so 0 becomes 1 s. A full scan period of 0
            // means every pulse lists the whole folder.
            PulseInterval = TimeSpan.FromSeconds(Math.Max(1u, pulseIntervalSeconds));
            FullScanPeriod = TimeSpan.FromSeconds(fullScanPeriodSeconds);
            Logger = LogManager.GetLogger(importerId ?? "Import");
        }

        protected ILog Logger { get; private set; }
        public string ImporterId { get; private set; }
        public string WatchDir { get; private set; }
        public string Wildcard { get; private set; }
        public bool IncludeSubdirs { get; private set; }
        public TimeSpan PulseInterval { get; private set; }
        public TimeSpan FullScanPeriod { get; private set; }

        private readonly object _sync = new object();
        private readonly HashSet<string> _changed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _reported = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private FileSystemWatcher _fsw;
        private Timer _timer;
        /// <summary>
        /// MinValue makes the first pulse a full scan, so files already present before Start are
        /// found.
        /// </summary>
        private DateTime _lastFullScan = DateTime.MinValue;

        public override void Start()
        {
            lock (_sync)
            {
                // A second Start while the watcher is running does nothing.
                if (_timer != null)
                    return;
                // Creates the folder if needed, because FileSystemWatcher needs an existing
                // directory.
                Directory.CreateDirectory(WatchDir);
                _fsw = new FileSystemWatcher(WatchDir, Wildcard) { IncludeSubdirectories = IncludeSubdirs };
                _fsw.Created += (s, e) => Remember(e.FullPath);
                _fsw.Changed += (s, e) => Remember(e.FullPath);
                _fsw.Renamed += (s, e) => Remember(e.FullPath);
                // Deleted paths are recorded too, but ProcessFiles drops them because it keeps
                // only paths that exist.
                _fsw.Deleted += (s, e) => Remember(e.FullPath);
                _fsw.EnableRaisingEvents = true;
                // With a due time of zero, the first pulse runs at once on a thread-pool thread.
                _timer = new Timer(_ => Pulse(), null, TimeSpan.Zero, PulseInterval);
                Logger.InfoFormat("Watching {0} for {1}", WatchDir, Wildcard);
            }
        }

        public override void Stop()
        {
            lock (_sync)
            {
                _fsw?.Dispose();
                _fsw = null;
                _timer?.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Locks _changed rather than _sync, so watcher events are not held up while a pulse runs.
        /// </summary>
        private void Remember(string path)
        {
            lock (_changed)
                _changed.Add(path);
        }

        /// <summary>
        /// Handles the files changed since the last pulse, or all files when a full scan is due.
        /// </summary>
        protected void Pulse()
        {
            // A pulse that finds _sync held by the previous pulse, Start or Stop is skipped rather
            // than queued. Its paths stay in _changed for the next pulse.
            if (!Monitor.TryEnter(_sync))
                return;
            try
            {
                List<string> files;
                lock (_changed)
                {
                    // a folder that arrived stands for the files in it (their own events may be missed)
                    files = _changed.SelectMany(f => Directory.Exists(f) ? Directory.EnumerateFiles(f, Wildcard, SearchOption.AllDirectories) : new[] { f }).ToList();
                    _changed.Clear();
                }
                // The full listing is merged with the event paths, and duplicates that differ only
                // in case are removed.
                if (DateTime.UtcNow - _lastFullScan >= FullScanPeriod && Directory.Exists(WatchDir))
                {
                    _lastFullScan = DateTime.UtcNow;
                    files = files.Union(Directory.EnumerateFiles(WatchDir, Wildcard, IncludeSubdirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly), StringComparer.OrdinalIgnoreCase).ToList();
                }
                ProcessFiles(files);
            }
            catch (Exception ex)
            {
                // Errors are logged and end this pulse. Paths already drained are not tried again,
                // except through a later full scan.
                Logger.Error("Error while scanning " + WatchDir, ex);
            }
            finally
            {
                Monitor.Exit(_sync);
            }
        }

        protected virtual void ProcessFiles(IList<string> files)
        {
            foreach (string file in files.Where(File.Exists))
            {
                // IsProjectFile is checked before marking, so a file rejected now is not marked
                // and can still be accepted on a later pulse.
                if (IsProjectFile(file) && MarkReported(file))
                    EnqueueProject(file);
            }
        }

        /// <summary>
        /// Returns false when the file was already handed on.
        /// </summary>
        protected bool MarkReported(string file)
        {
            // Uses the case-insensitive set, so C:\A.txt and c:\a.TXT count as one file.
            return _reported.Add(file);
        }

        protected virtual bool IsProjectFile(string filePath)
        {
            return true;
        }

        protected virtual void EnqueueProject(string fileName)
        {
            // TArgs needs a public constructor that takes the file name, since it is created
            // through reflection.
            OnProjectArrived((TArgs)Activator.CreateInstance(typeof(TArgs), fileName));
        }

        protected void OnProjectArrived(TArgs args)
        {
            Logger.InfoFormat("Project arrived: {0}", args.FileName);
            RaiseProjectArrived(args);
        }
    }
}
