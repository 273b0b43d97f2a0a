/*
 * Option enums for application settings and actions. Members without explicit values are numbered
 * from 0 in declaration order, so the first member is the default of an uninitialized field.
 */
namespace SylaNex
{
    public enum SylaNexAction
    {
        Print,
        NetworkCopying,
        FTPUpload,
        DentalShareUpload
    }

    /// <summary>
    /// Ask is 0 and therefore the default when no behavior is set.
    /// </summary>
    public enum BehaviorIfFileExists
    {
        Ask,
        RenameNew,
        RenameExisting,
        Overwrite,
        Cancel
    };

    public enum PluginStartButtonMenuSeparation
    {
        No,
        Yes,
        MultipleButtonsOnly
    };

    public enum CountryLanguageGroupOrder
    {
        ListFileFirst
    };

    public enum CountryLanguageGroupOrderSeparator
    {
        Normal,
        None
    };

    public enum CountryLanguageSortOrder
    {
        Name,
        Custom
    };

    public enum MaterialSortOrder
    {
        Database,
        Name,
        Custom
    };

    public enum WorkTypeSortOrder
    {
        Database,
        Name,
        Custom
    };

    public enum MaterialParamSortOrder
    {
        GlobalShortName,
        ParamTypeThenShortName
    };

    public enum TothWorkParamSortOrder
    {
        GlobalShortName,
        ParamTypeThenShortName,
        ParamTypeThenDB
    };

    public enum DataAndStatusTabs
    {
        Preview,
        Fileview
    }

    public enum JawMotionShowMovementMarkerOptions
    {
        AutoDetect,
        Always,
        Never
    };

    public enum AIDesign3DPreviewExportMode
    {
        ExportDisabled,
        ExportEnabled,
        ExportEnabledWithoutNotification
    }

    public enum LauncherButtonSingletonOptions
    {
        No,
        Yes,
        PerTreatment
    };

    public enum MultipleDicomImportsBehavior
    {
        KeepFirst,
        UseLast,
        AskUser
    }

    /// <summary>
    /// ScanImport01ImportMode stops at Direct (2), while the 02 and 03 modes add All as 3.
    /// </summary>
    public enum ScanImport01ImportMode
    {
        None,
        Default,
        Direct
    }

    public enum ScanImport01RXType
    {
        CaseType,
        Procedure
    }

    public enum ScanImport02ImportMode
    {
        None,
        Default,
        Direct,
        All
    }

    public enum ScanImport03ImportMode
    {
        None,
        Default,
        Direct,
        All
    }

    public enum WorkTypeDesign
    {
        Colorful,
        Minimalistic
    };

    /// <summary>
    /// Numbering starts at 1, so 0, the default of an uninitialized field, is not a named
    /// environment.
    /// </summary>
    public enum WebServiceEnvironment
    {
        Production = 1,
        Staging = 2,
        Development = 3,
        Local = 4,
        Custom = 5
    };

    /// <summary>
    /// SylaNex.DataAccess.Model.Treatment has an enum of the same name spelled DentalShare.
    /// Convert between the two by value, not by name.
    /// </summary>
    public enum WorkParamsSource
    {
        /// <summary>
        /// Local is 0 and Dentalshare is 1; these numbers are what the value-based conversion maps.
        /// </summary>
        Local,
        Dentalshare,
    }

    public enum ProjectFormatEnum
    {
        Dental,
        INI
    }
}
