/*
 * Lock-file watcher for several iTero RX versions. It watches every file ("*.*") and, instead of
 * testing files one at a time, lets the iTeroRXVersionSelector pick the project file from a set of
 * candidates. The selector is taken from the SimpleIoc container once, at construction.
 */
using System;
using System.Collections.Generic;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;
using log4net;

namespace SylaNex.Import.iTero
{
    public class IteroLockSystemWatcherMultiVersion : IteroLockSystemWatcherBase
    {
        public IteroLockSystemWatcherMultiVersion()
            : base("*.*")
        {
            _iTeroRXVersionSelector = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<iTeroRXVersionSelector>();
        }

        private static readonly ILog _logger = log4net.LogManager.GetLogger("ScanImport01");
        iTeroRXVersionSelector _iTeroRXVersionSelector;

        protected override void EnqueueProject(string fileName)
        {
            // Replaces the base EnqueueProject with a call to EnqueueProjectCore, passing true.
            base.EnqueueProjectCore(fileName, true);
        }

        /// <summary>
        /// Returns null when there are no candidates or no selector. Otherwise the selector's
        /// choice is returned unchanged.
        /// </summary>
        protected override string GetProjectFileIfAnyAvailable(IEnumerable<string> filesInQuestion)
        {
            if (filesInQuestion == null)
                return null;

            if (_iTeroRXVersionSelector == null)
            {
                _logger.Error("Cannot resolve project file as no selector defined for _iTeroRXVersionSelector");
                return null;
            }

            return _iTeroRXVersionSelector.GetRXFileToUse(filesInQuestion);
        }

        protected override bool IsProjectFile(string filePath)
        {
            // Project files for this watcher are chosen through GetProjectFileIfAnyAvailable, so
            // any call here throws.
            throw new InvalidOperationException("This one should not be called, but GetProjectFileIfAnyAvailable instead");
        }
    }
}
