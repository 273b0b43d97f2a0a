/*
 * Connects iTero import notifications to the user's actions. It maps the common CommandAction
 * values to the iTero routed commands and registers class-wide handlers for them on every WPF
 * Control. Each handler works on the base class's ActiveProject and Projects list, mostly by
 * calling a base helper or by removing the entry. Deleting a trigger file goes through a
 * confirmation dialog, and each outcome is recorded as a session event through ErrorReporting.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DentalConfig;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    public class ScanImport01NotificationController : AImportNotificationController
    {
        /// <summary>
        /// This display name is inserted into the title and message of the trigger-file deletion
        /// dialog.
        /// </summary>
        public override string ScanImportName
        {
            get => "iTero";
        }

        /// <summary>
        /// Importer identifier given to the base class; it is separate from the display name
        /// "iTero".
        /// </summary>
        protected override string GetImporterId()
        {
            return "ScanImport01";
        }

        /// <summary>
        /// Any action not listed in the switch yields null, meaning this importer offers no command
        /// for it.
        /// </summary>
        protected override ICommand this[CommandAction action]
        {
            get
            {
                ICommand result = null;
                switch (action)
                {
                    case CommandAction.Load:
                        result = ScanImport01Commands.OpenDentalProject;
                        break;

                    case CommandAction.OpenExplorer:
                        result = ScanImport01Commands.OpenDentalProjectInExplorer;
                        break;

                    case CommandAction.OpenExplorerSource:
                        result = ScanImport01Commands.OpenOriginProjectInExplorer;
                        break;

                    case CommandAction.Override:
                        result = ScanImport01Commands.OverrideProject;
                        break;

                    case CommandAction.Delete:
                        result = ScanImport01Commands.RemoveProject;
                        break;

                    case CommandAction.Keep:
                        result = ScanImport01Commands.KeepProject;
                        break;

                    case CommandAction.TryResolveConflict:
                        result = ScanImport01Commands.ResolveConflict;
                        break;

                    case CommandAction.ShowChanges:
                        result = ScanImport01Commands.ShowChanges;
                        break;

                    case CommandAction.DeleteProjectImportTriggerFile:
                        result = ScanImport01Commands.DeleteProjectImportTriggerFile;
                        break;
                }

                return result;
            }
        }

        public ScanImport01NotificationController() : base()
        {
            // RegisterClassCommandBinding attaches the handler to the Control class, so the
            // command is handled when raised from any Control, not only from one view. CanExecute
            // is always true, so each handler checks its own preconditions, such as a null
            // ActiveProject.
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.OpenDentalProject, ExecuteLoadTreatment, (x, y) => { y.CanExecute = true; }));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.RemoveProject, ExecuteRemoveTreatment, (x, y) => { y.CanExecute = true; }));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.OverrideProject, ExecuteOverrideTreatment, (x, y) => { y.CanExecute = true; }));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.KeepProject, ExecuteKeepTreatment, (x, y) => { y.CanExecute = true; }));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.ResolveConflict, ExecuteResolveConflict, (x, y) => { y.CanExecute = true; }));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.OpenDentalProjectInExplorer, ExecuteOpenInExplorer, (x, y) => { y.CanExecute = true; }));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.OpenOriginProjectInExplorer, ExecuteOpenInExplorerSourceDir, (x, y) => { y.CanExecute = true; }));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.ShowChanges, ExecuteShowChanges, (x, y) => { y.CanExecute = true; }));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(ScanImport01Commands.DeleteProjectImportTriggerFile, ExecuteDeleteProjectImportTriggerFile, (sender, args) => { args.CanExecute = true; }));
        }

        private void ExecuteLoadTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            LoadActiveProject();
        }

        private void ExecuteRemoveTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            RemoveActiveProject();
        }

        private void ExecuteOverrideTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            // When there is no active project, nothing happens.
            ImportInfo project = ActiveProject;

            if (project == null)
                return;

            // The conflict action is optional. The entry is removed from Projects whether or not
            // an action was set.
            if (project.ConflictResolveAction != null)
            {
                project.ConflictResolveAction();
            }

            Projects.Remove(project);
        }

        private void ExecuteKeepTreatment(object sender, ExecutedRoutedEventArgs e)
        {
            // Keeping the existing project needs no further work, so only the notification entry
            // is dropped.
            RemoveActiveProject();
        }

        private void ExecuteResolveConflict(object sender, ExecutedRoutedEventArgs e)
        {
            ResolveConflictActiveProject();
        }

        private void ExecuteOpenInExplorer(object sender, ExecutedRoutedEventArgs e)
        {
            OpenDentalProjectInExporer();
        }

        private void ExecuteOpenInExplorerSourceDir(object sender, ExecutedRoutedEventArgs e)
        {
            OpenSourceProjectInExporer();
        }

        private void ExecuteShowChanges(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFolderInExplorerAndSelectItems();
        }

        private void ExecuteDeleteProjectImportTriggerFile(object sender, ExecutedRoutedEventArgs e)
        {
            // Session events record the request and exactly one outcome: cancelled, failed with an
            // exception, failed without one, or deleted.
            DentalConfig.ErrorReporting.AddSessionEvent($"ScanImport01CorruptedProjectImportTriggerFileDeletionRequested");
            var userConfirmed = UserConfirmedProjectImportTriggerFileDeletion();

            if (!userConfirmed)
            {
                DentalConfig.ErrorReporting.AddSessionEvent($"ScanImport01CorruptedProjectImportTriggerFileDeletionCancelled");
                return;
            }

            try
            {
                // userConfirmed is reused here to hold whether the deletion succeeded.
                userConfirmed = DeleteImportProjectTriggerFile();
            }
            catch (System.Exception ex)
            {
                // After an exception the entry stays in Projects, so the user can try again.
                DentalConfig.ErrorReporting.AddSessionEvent($"ScanImport01CorruptedProjectImportTriggerFileDeletionFailed(Exception={ex})");
                return;
            }

            if (!userConfirmed)
            {
                DentalConfig.ErrorReporting.AddSessionEvent($"ScanImport01CorruptedProjectImportTriggerFileDeletionFailed");
                return;
            }
            
            // The entry is removed only after the trigger file was deleted successfully.
            RemoveActiveProject();

            DentalConfig.ErrorReporting.AddSessionEvent($"ScanImport01CorruptedProjectImportTriggerFileDeleted");
        }

        /// <summary>
        /// Shows a modal two-choice dialog and returns true only when the delete option was chosen.
        /// </summary>
        private bool UserConfirmedProjectImportTriggerFileDeletion()
        {
            string title = ConfigBase.Translation.StringFormat("ScanImportCommon.DeleteProjectImportTriggerFile.Confirmation.Title", ScanImportName);
            var message = ConfigBase.Translation.StringFormat("ScanImportCommon.DeleteProjectImportTriggerFile.Confirmation", ScanImportName);

            var optionCancel = new MultiMessageBoxItemData(ConfigBase.Translation["ScanImportCommon.DeleteProjectImportTriggerFile.Cancel.Title"], ConfigBase.Translation["ScanImportCommon.DeleteProjectImportTriggerFile.Cancel"], (ImageSource)ConfigBase.Icon["Close.Icon"]);
            var optionDelete = new MultiMessageBoxItemData(ConfigBase.Translation["ScanImportCommon.DeleteProjectImportTriggerFile.Delete.Title"], ConfigBase.Translation["ScanImportCommon.DeleteProjectImportTriggerFile.Delete"], (ImageSource)ConfigBase.Icon["DeleteEntry"]);

            // The list puts optionCancel first and optionDelete second, and only a Result of 1 is
            // taken as confirmation. Any other Result counts as a refusal.
            var options = new List<MultiMessageBoxItemData> { optionCancel, optionDelete };

            var deletionConfirmationWindow = new MultiMessageBoxWindow(title, message, options, MessageBoxImage.Question);
            // Making the main window the owner keeps the dialog above it. Activating the main
            // window brings the application to the front before ShowDialog blocks until a choice
            // is made.
            deletionConfirmationWindow.Owner = Application.Current.MainWindow;
            Application.Current.MainWindow.Activate();
            deletionConfirmationWindow.ShowDialog();

            return deletionConfirmationWindow.Result == 1;
        }

        /// <summary>
        /// Used by Remove, Keep and a successful trigger-file deletion. A null ActiveProject leaves
        /// Projects unchanged.
        /// </summary>
        private void RemoveActiveProject()
        {
            ImportInfo project = ActiveProject;

            if (project == null)
                return;

            Projects.Remove(project);
        }
    }
}
