/*
 * Hands out one project watcher per import mode and watch directory from a single process-wide
 * instance, caching each watcher under a lock. Direct mode gets the extension-filtering direct
 * watcher. Default mode gets a multi-version watcher when a watch filter template is configured
 * and a plain one otherwise. In Default mode, legacyWatcher chooses between the file-event and
 * lock-file variants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DentalConfig;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    public class IteroSystemWatcherFactory
    {
        /// <summary>
        /// Maps "mode#lower-case directory" keys to watchers. It is read and written only while
        /// _cacheLock is held.
        /// </summary>
        private Dictionary<string, ProjectWatcherBase> _watcherCache = new Dictionary<string, ProjectWatcherBase>();
        private object _cacheLock = new object();
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger("ScanImport01");

        private IteroSystemWatcherFactory() { }

        public ProjectWatcherBase GetSystemWatcher(string watchDir, ScanImport01ImportMode importMode, bool legacyWatcher)
        {
            _log.DebugFormat("Quering for system watcher for watch dir {0} and import mode {1}", watchDir, importMode);

            // A relative path is rejected before anything is cached, so every key holds a rooted
            // path.
            if (!Path.IsPathRooted(watchDir))
            {
                _log.Debug("Watch directory path is not rooted");
                throw new ArgumentException("WatchDirNotRooted");
            }

            // Lower-casing lets paths that differ only in case share one watcher. For example,
            // Direct with "C:\Scans" or with "c:\scans" both give the key "Direct#c:\scans". Only
            // the key uses watchDir; each created watcher reads its directory from
            // ScanImport01WatchDir.
            watchDir = watchDir.ToLowerInvariant();
            var key = importMode + "#"+ watchDir;

            // Lookup, creation and Add all happen under one lock. Concurrent callers for the same
            // key therefore get the same instance, and Add never meets a duplicate key.
            lock (_cacheLock)
            {
                if (!_watcherCache.ContainsKey(key))
                {
                    ProjectWatcherBase watcher = null;

                    if (importMode == ScanImport01ImportMode.Direct)
                    {
                        watcher = new IteroDirectSystemWatcher();
                        _log.Info("Created ScanImport01DirectSystemWatcher");
                    }
                    else if (importMode == ScanImport01ImportMode.Default)
                    {
                        if (!string.IsNullOrWhiteSpace(Config.ApplicationSettings.ScanImport01WatchFilterTemplate))
                        {
                            // IteroSystemWatcherMultiVersion matches file names through
                            // WildcardTemplateExpanderHelper.Default, so neither multi-version
                            // watcher is created unless that helper exists.
                            if (WildcardTemplateExpanderHelper.Default != null)
                            {
                                if (legacyWatcher)
                                {
                                    watcher = new IteroSystemWatcherMultiVersion();
                                }
                                else
                                {
                                    watcher = new IteroLockSystemWatcherMultiVersion();
                                }
                            }
                            else
                            {
                                // In this branch watcher stays null. That null is cached and
                                // returned for this key on every later call as well.
                                _log.Error("Could not create IteroSystemWatcherMultiVersion as settings are corrupted");
                            }
                        }
                        else if (legacyWatcher)
                        {
                            watcher = new IteroSystemWatcher();
                        }
                        else
                        {
                            watcher = new IteroLockSystemWatcher();

                        }

                        _log.Info("Created ScanImport01SystemWatcher:" + watcher?.GetType());
                    }
                    else
                    {
                        _log.ErrorFormat("Unknown import mode {0}", importMode);
                        // An unknown mode throws before anything is cached, so a later call for
                        // the same key tries again.
                        throw new ArgumentException("ImportModeNotSupported:" + importMode);
                    }

                    _watcherCache.Add(key, watcher);
                }

                return _watcherCache[key];
            }
        }

        /// <summary>
        /// The instance is held in a static readonly field of a private nested class and built
        /// during the runtime's type initialization. The private constructor keeps other code from
        /// creating more instances.
        /// </summary>
        public static IteroSystemWatcherFactory Instance => Nested.TheSingleton;

        private class Nested
        {
            internal static readonly IteroSystemWatcherFactory TheSingleton = new IteroSystemWatcherFactory();
        }
    }
}
