/*
 * Serves as the base for the controllers behind import notifications. Subclasses supply the
 * importer id and the commands. The base keeps the list of imports shown and the one selected, and
 * runs the shared actions on that selected import. Each action reads ActiveProject at the moment
 * it runs and does nothing when it is null.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace SylaNex.Import.Common
{
    /// <summary>
    /// Holds the imports to show to the user and does the work behind their commands.
    /// </summary>
    public abstract class AImportNotificationController
    {
        protected AImportNotificationController()
        {
        }

        public virtual string ScanImportName => GetImporterId();

        protected abstract string GetImporterId();

        protected abstract ICommand this[CommandAction action] { get; }

        public ObservableCollection<ImportInfo> Projects { get; } = new ObservableCollection<ImportInfo>();

        public ImportInfo ActiveProject { get; set; }

        protected void LoadActiveProject()
        {
            // Runs the import's own load step, then drops it from the list; ActiveProject still
            // refers to it afterwards.
            ActiveProject?.LoadAction?.Invoke();
            if (ActiveProject != null)
                Projects.Remove(ActiveProject);
        }

        protected void ResolveConflictActiveProject()
        {
            // Copied to a local so that the action cleared below is the one that ran, even if
            // ActiveProject changes meanwhile.
            var project = ActiveProject;
            if (project?.ConflictResolveAction == null)
                return;
            project.ConflictResolveAction();
            // Cleared after running, so a conflict is resolved at most once per import and a
            // second call returns early.
            project.ConflictResolveAction = null;
        }

        protected void OpenDentalProjectInExporer()
        {
            OpenInExplorer(ActiveProject?.DentalProjectFileName);
        }

        protected void OpenSourceProjectInExporer()
        {
            OpenInExplorer(ActiveProject?.SourceProjectFileName);
        }

        protected void OpenFolderInExplorerAndSelectItems()
        {
            // Prefers the first changed file and falls back to the dental project file when there
            // are no changed files.
            OpenInExplorer(ActiveProject?.ChangedFiles.FirstOrDefault() ?? ActiveProject?.DentalProjectFileName);
        }

        /// <summary>
        /// Deletes the file that triggered the import; true when it is gone.
        /// </summary>
        protected bool DeleteImportProjectTriggerFile()
        {
            string file = ActiveProject?.SourceProjectFileName;
            if (string.IsNullOrEmpty(file))
                return false;
            if (File.Exists(file))
                File.Delete(file);
            // Checks again after deleting, so it returns true both when the delete worked and when
            // the file was already absent.
            return !File.Exists(file);
        }

        private static void OpenInExplorer(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;
            // Explorer's /select switch opens the containing folder with the item highlighted; the
            // quotes keep paths with spaces whole.
            Process.Start(new ProcessStartInfo("explorer.exe", "/select,\"" + path + "\"") { UseShellExecute = true });
        }
    }
}
