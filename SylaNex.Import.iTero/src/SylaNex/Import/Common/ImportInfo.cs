using System;
using System.Collections.Generic;

namespace SylaNex.Import.Common
{
    public enum CommandAction
    {
        Load,
        OpenExplorer,
        OpenExplorerSource,
        Override,
        Delete,
        Keep,
        TryResolveConflict,
        ShowChanges,
        DeleteProjectImportTriggerFile
    }

    /// <summary>
    /// One import shown to the user: where it came from, where it went and what is left to do.
    /// </summary>
    public class ImportInfo
    {
        public string SourceProjectFileName { get; set; }
        public string DentalProjectFileName { get; set; }
        public string Message { get; set; }
        public List<string> ChangedFiles { get; set; } = new List<string>();

        /// <summary>
        /// Set when the import met a conflict (e.g. the case was imported already); run to resolve
        /// it in favour of the new import.
        /// </summary>
        public Action ConflictResolveAction { get; set; }

        /// <summary>
        /// Loads the imported project; set by the host that can open projects.
        /// </summary>
        public Action LoadAction { get; set; }
    }
}
