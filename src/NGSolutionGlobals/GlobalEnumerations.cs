/*
 * Groups the program's shared value sets; the enums hold no logic, so their meaning lies in the
 * code that reads them. GlobalActions travels in the routed event's ConfigMenuAction,
 * SMSRuleStates is what a device group's check yields, and ScannerPluginFileTypes keys a plugin
 * version's FilePaths.
 */
namespace NGSolutionGlobals
{
    /// <summary>
    /// The enumerations shared by the views, the dialogs and the application manager.
    /// </summary>
    public static class GlobalEnumerations
    {
        public enum GlobalActions
        {
            MENU_FILE_NEW, MENU_FILE_OPEN, MENU_FILE_UPDATE123SCAN, MENU_FILE_SYNC_GUN, MENU_FILE_PRINT_BARCODES,
            MENU_FILE_VIEW_USB_SCANNERS, MENU_FILE_VIEW_RS232_SCANNERS, MENU_MODIFY_DATA_RULES_LIB, MENU_FILE_UPDATE_FIRMWARE,
            MENU_FILE_HELP, MENU_FILE_QUIT, MNU_ACTION_NEW_SMS, MNU_ACTION_OPEN_SMS, MNU_ACTION_OPEN_STATS_FILE,
            MNU_ACTION_OPEN_STATISTICS, CheckForUpdates
        }

        public enum MessageDialogType
        {
            ADD_SMSRULE_PROHIBITED, FILE_ACCESS_DENIED, FILE_EXISTS, FILE_PATH_NOT_FOUND, FILE_UNKNOWN_ERROR, FILE_WRITE_ERROR,
            INVALID_CONFIG_FILE, INVALID_CONFIG_FILE_WARNING, MSG_MUST_ENABLE_ONE_TRIGGER_EVENT, MSG_NO_ACTION_OK_AND_CHK_BTN,
            NGRECTANGULARMESSAGEDIALOG, NotifyPluginChange, PARAMETERS_INVALID_FOR_SCANNER, SMS_DROP_RULE, SMS_EMAIL_FAILURE,
            SMS_HelpMessage, SMS_INCOMPLETE, SMS_PluginConnectionError, SMS_SelectPlugin, SmallMessageDialog, WHAT_IS_THIS
        }

        public enum MessageActionType { NONE, OK, YES, NO, Confirmed, Cancel }

        public enum LoadDialogType { CHECK_FOR_UPDATES, CheckForUpdatesWindow, DEPLOY_SMS_GUIDE, SMS_INSTRUCTIONS, SMS_PRINT }

        public enum IOReturnCodes { SUCCESS, GOOD, ACCESS_DENIED, ALREADY_EXISTS, NOT_FOUND, WRITE_FAILED, UNKNOWN }

        public enum IOCategory { OPEN, SAVE_AS }

        public enum FileTypes { CONFIGURATION_FILE_TYPE, SMS_PACKAGE_FILE_TYPE }

        public enum ConfigurationCompatibilities { COMPATIBLE, INCOMPATIBLE }

        /// <summary>
        /// These fill CheckForUpdatesInfo.UpdateType.
        /// </summary>
        public enum CheckForUpdatesType { App, Plugin, QUERY_SERVER }

        /// <summary>
        /// A rule starts INCOMPLETE and reaches VALID only through its own state check; a package
        /// counts as complete only when every rule is VALID.
        /// </summary>
        public enum SMSRuleStates { VALID, INCOMPLETE }

        /// <summary>
        /// A device group with firmware download on stays INCOMPLETE unless its plugin version's
        /// FilePaths holds a FIRMWARE key.
        /// </summary>
        public enum ScannerPluginFileTypes { PLUGIN, FIRMWARE }
    }
}
