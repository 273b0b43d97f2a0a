using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SylaNex.Import.Common
{
    /// <summary>
    /// Watches for project folders. A folder is ready when it holds no lock file and its files did
    /// not change between two pulses; the project file is then picked from the folder's files.
    /// </summary>
    public abstract class AProjectLockWatcher : AProjectFileWatcher<ProjectArrivedEventArgs>
    {
        protected AProjectLockWatcher(string importerId, string watchDir, string lockFileName, string wildcard, bool includeSubdirs, uint pulseIntervalSeconds, uint fullScanPeriodSeconds, object tag)
            : base(importerId, watchDir, wildcard, includeSubdirs, pulseIntervalSeconds, fullScanPeriodSeconds)
        {
            LockFileName = lockFileName;
        }

        public string LockFileName { get; private set; }

        // folder -> file count and size at the last pulse
        private readonly Dictionary<string, string> _pending = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        protected override void ProcessFiles(IList<string> files)
        {
            foreach (string dir in files.Select(Path.GetDirectoryName).Union(_pending.Keys.ToList(), StringComparer.OrdinalIgnoreCase).ToList())
            {
                if (!Directory.Exists(dir))
                {
                    _pending.Remove(dir);
                    continue;
                }
                if (!string.IsNullOrEmpty(LockFileName) && File.Exists(Path.Combine(dir, LockFileName)))
                {
                    _pending[dir] = "locked";
                    continue;
                }
                var dirFiles = Directory.GetFiles(dir, Wildcard, SearchOption.TopDirectoryOnly).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
                string state = dirFiles.Count + "#" + dirFiles.Sum(f => new FileInfo(f).Length);
                if (!_pending.TryGetValue(dir, out var last) || last != state)
                {
                    // seen for the first time or still changing: look again at the next pulse
                    _pending[dir] = state;
                    continue;
                }
                _pending.Remove(dir);
                string projectFile = GetProjectFileIfAnyAvailable(dirFiles);
                if (projectFile != null && MarkReported(projectFile))
                    EnqueueProject(projectFile);
            }
        }

        protected virtual string GetProjectFileIfAnyAvailable(IEnumerable<string> filesInQuestion)
        {
            return filesInQuestion?.FirstOrDefault(IsProjectFile);
        }

        protected override void EnqueueProject(string fileName)
        {
            EnqueueProjectCore(fileName, false);
        }

        /// <summary>
        /// Raises the arrival; the project file check is skipped when the file was already picked
        /// as the folder's project file.
        /// </summary>
        protected void EnqueueProjectCore(string fileName, bool skipProjectFileCheck)
        {
            if (!skipProjectFileCheck && !IsProjectFile(fileName))
                return;
            OnProjectArrived(new ProjectArrivedEventArgs(fileName));
        }
    }
}
