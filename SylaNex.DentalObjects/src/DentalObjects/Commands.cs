using System.Linq;
using System.Windows.Markup;
using System.Diagnostics;
using log4net;
using System.Windows.Input;
using System.Security.AccessControl;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace SylaNex.DentalObjects
{
    /// <summary>
    /// Routed UI commands for treatment handling. Each name is the command's identifier, and
    /// typeof(Commands) is registered as its owner type.
    /// </summary>
    public class Commands
    {
        public Commands()
        {

        }
        /// <summary>
        /// edit the Practice details of the selected Treatment
        /// </summary>
        public static RoutedUICommand EditPractice = new RoutedUICommand("edit practices", "EditPractice", typeof(Commands));

        /// <summary>
        /// edit the Technician details of the selected Treatment
        /// </summary>
        public static RoutedUICommand EditTechnician = new RoutedUICommand("edit technicians", "EditTechnician", typeof(Commands));

        /// <summary>
        /// edit the values of the selected Treatment
        /// </summary>
        public static RoutedUICommand EditPatient = new RoutedUICommand("edit patients", "EditPatient", typeof(Commands));

        /// <summary>
        /// Create a new Treatment
        /// </summary>
        public static RoutedUICommand NewTreatment = new RoutedUICommand("new treatment", "NewTreatment", typeof(Commands));

        /// <summary>
        /// Create a new Treatment from iTero
        /// </summary>
        public static RoutedUICommand NewTreatmentFromiTero = new RoutedUICommand("new treatment from iTero", "NewTreatmentFromiTero", typeof(Commands));

        /// <summary>
        /// Create a new Treatment from 3M
        /// </summary>
        public static RoutedUICommand NewTreatmentFromThreeM = new RoutedUICommand("new treatment from 3M", "NewTreatmentFromThreeM", typeof(Commands));

        /// <summary>
        /// Create a new Treatment from TRIOS
        /// </summary>
        public static RoutedUICommand NewTreatmentFromTrios = new RoutedUICommand("new treatment from TRIOS", "NewTreatmentFromTRIOS", typeof(Commands));

        /// <summary>
        /// Create a new Treatment from E4D
        /// </summary>
        public static RoutedUICommand NewTreatmentFromE4D = new RoutedUICommand("new treatment from E4D", "NewTreatmentFromE4D", typeof(Commands));

        /// <summary>
        /// Save the selected Treatment
        /// </summary>
        public static RoutedUICommand SaveTreatment = new RoutedUICommand("save treatment", "SaveTreatment", typeof(Commands));

        /// <summary>
        /// Copys the selected Treatment
        /// </summary>
        public static RoutedUICommand CopyTreatment = new RoutedUICommand("copy treatment", "CopyTreatment", typeof(Commands));

        /// <summary>
        /// Load the selectedTreatment
        /// </summary>
        public static RoutedUICommand LoadTreatment = new RoutedUICommand("load treatment", "LoadTreatment", typeof(Commands));

        /// <summary>
        /// Print the selected Treatment
        /// </summary>
        public static RoutedUICommand PrintTreatment = new RoutedUICommand("print treatment", "PrintTreatment", typeof(Commands));

        /// <summary>
        /// Remove the selected Treatment
        /// </summary>
        public static RoutedUICommand DeleteTreatment = new RoutedUICommand("remove treatment", "RemoveTreatment", typeof(Commands));

        /// <summary>
        /// Hide the selected Treatment
        /// </summary>
        public static RoutedUICommand HideTreatment = new RoutedUICommand("hide treatment", "HideTreatment", typeof(Commands));

        /// <summary>
        /// Restore the selected Treatment
        /// </summary>
        public static RoutedUICommand RestoreTreatment = new RoutedUICommand("restore treatment", "RestoreTreatment", typeof(Commands));

        /// <summary>
        /// Open the selected Treatment in Explorer
        /// </summary>
        public static RoutedUICommand OpenInExplorerTreatment = new RoutedUICommand("open in explorer", "OpenInExplorerTreatment", typeof(Commands));

        /// <summary>
        /// Upload the selected Treatment
        /// </summary>
        public static RoutedUICommand UploadTreatment = new RoutedUICommand("upload treatment", "UploadTreatment", typeof(Commands));

        /// <summary>
        /// Starts network copying of the selected Treatment 
        /// </summary>
        public static RoutedUICommand NetworkCopyingTreatment = new RoutedUICommand("copy treatment via network", "NetworkCopyingTreatment", typeof(Commands));

        /// <summary>
        /// Starts DentalShare copying of the selected Treatment 
        /// </summary>
        public static RoutedUICommand DentalShareUploadTreatment = new RoutedUICommand("copy treatment via DentalShare", "DentalShareUploadTreatment", typeof(Commands));

        /// <summary>
        /// Create a new Treatment from other Import from Filesystem (IOS, TRIOS, ITERO, ZFX, ...)
        /// </summary>
        public static RoutedUICommand ImportTreatment = new RoutedUICommand("import treatment", "ImportTreatment", typeof(Commands));

        /// <summary>
        /// Create a new Treatment from the selected one. Patient will not be duplicated
        /// </summary>
        public static RoutedUICommand DuplicateTreatment = new RoutedUICommand("duplicate treatment", "DuplicateTreatment", typeof(Commands));


        /// <summary>
        /// Close the application
        /// </summary>
        public static RoutedUICommand CloseApplication = new RoutedUICommand("close application", "CloseApplication", typeof(Commands));

        /// <summary>
        /// Switch production mode on/off
        /// </summary>
        public static RoutedUICommand SwitchProductionMode = new RoutedUICommand("switch production mode", "SwitchProductionMode", typeof(Commands));

        /// <summary>
        /// Production mode for 'patient'
        /// </summary>
        public static RoutedUICommand SetProductionModePatient = new RoutedUICommand("set production mode patient", "SetProductionModePatient", typeof(Commands));

        /// <summary>
        /// Production mode for 'multi die'
        /// </summary>
        public static RoutedUICommand SetProductionModeMultiDie = new RoutedUICommand("set production mode multidie", "SetProductionModeMultiDie", typeof(Commands));


        /// <summary>
        /// switch the work params db
        /// </summary>
        public static RoutedUICommand SwitchWorkParamsDB = new RoutedUICommand("switch work params", "SwitchWorkParamsDB", typeof(Commands));

        /// <summary>
        /// Cancel Long Running task, e.g. Upload Treatment
        /// </summary>
        public static RoutedUICommand CancelLongRunningTask = new RoutedUICommand("cancel long running task", "CancelLongRunningTask", typeof(Commands));
    }

    /// <summary>
    /// Developer-only commands. These are still registered with Commands as the owner type.
    /// </summary>
    public class DeveloperOptionCommands
    {
        public DeveloperOptionCommands()
        {

        }

        public static RoutedUICommand MemoryLoad_LoadTreatment = new RoutedUICommand("MemoryLoad_LoadTreatment", "MemoryLoad_LoadTreatment", typeof(Commands));

        /// <summary>
        /// Shares its text and name with MemoryLoad_LoadTreatment; only the object reference tells
        /// the two commands apart.
        /// </summary>
        public static RoutedUICommand MemoryLoad_LoadTreatment_Cancel = new RoutedUICommand("MemoryLoad_LoadTreatment", "MemoryLoad_LoadTreatment", typeof(Commands));

        /// <summary>
        /// Also reuses the MemoryLoad_LoadTreatment text and name, so any UI showing the command
        /// text shows that label.
        /// </summary>
        public static RoutedUICommand ShowSolverenBell = new RoutedUICommand("MemoryLoad_LoadTreatment", "MemoryLoad_LoadTreatment", typeof(Commands));

    }
}
