/*
 * Routed UI commands for actions on iTero import entries. ScanImport01NotificationController maps
 * its CommandAction values to these commands and binds a handler to each one. Each command uses
 * one string as both its text and its name, and is owned by ScanImport01Commands.
 */
using System.Windows.Input;

namespace SylaNex.Import.iTero
{
    public class ScanImport01Commands
    {
        public static RoutedUICommand OpenDentalProject = new RoutedUICommand("OpenProjectItero", "OpenProjectItero", typeof(ScanImport01Commands));
        public static RoutedUICommand RemoveProject = new RoutedUICommand("RemoveProjectItero", "RemoveProjectItero", typeof(ScanImport01Commands));
        public static RoutedUICommand OverrideProject = new RoutedUICommand("OverrideProjectItero", "OverrideProjectItero", typeof(ScanImport01Commands));
        public static RoutedUICommand KeepProject = new RoutedUICommand("KeepProjectItero", "KeepProjectItero", typeof(ScanImport01Commands));
        /// <summary>
        /// Its name string "EnrichPracticeDataItero" differs from the field name.
        /// CommandAction.TryResolveConflict maps to this command.
        /// </summary>
        public static RoutedUICommand ResolveConflict = new RoutedUICommand("EnrichPracticeDataItero", "EnrichPracticeDataItero", typeof(ScanImport01Commands));
        public static RoutedUICommand OpenDentalProjectInExplorer = new RoutedUICommand("OpenInExplorerItero", "OpenInExplorerItero", typeof(ScanImport01Commands));
        /// <summary>
        /// Mapped from CommandAction.OpenExplorerSource, whereas OpenDentalProjectInExplorer is
        /// mapped from CommandAction.OpenExplorer.
        /// </summary>
        public static RoutedUICommand OpenOriginProjectInExplorer = new RoutedUICommand("OpenInExplorerSourceDir", "OpenInExplorerSourceDir", typeof(ScanImport01Commands));
        public static RoutedUICommand ShowChanges = new RoutedUICommand("ShowChangesItero", "ShowChangesItero", typeof(ScanImport01Commands));
        /// <summary>
        /// Bound to the handler that asks the user for confirmation before deleting the import
        /// trigger file.
        /// </summary>
        public static RoutedUICommand DeleteProjectImportTriggerFile = new RoutedUICommand("DeleteProjectImportTriggerFileiTero", "DeleteProjectImportTriggerFileiTero", typeof(ScanImport01Commands));
    }
}
