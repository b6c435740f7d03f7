namespace SettingAppTextResopurces.TextResources {
    public partial class Resources {

        public static string IDS_ST_TPOP_PERSONAL_MODE_DISABLED_ABB {
            get {
                return ResourceManager.GetString("IDS_ST_TPOP_PERSONAL_MODE_DISABLED_ABB", resourceCulture);
            }
        }
        
        public static string IDS_ST_TPOP_PERSONAL_MODE_ENABLED_ABB {
            get {
                return ResourceManager.GetString("IDS_ST_TPOP_PERSONAL_MODE_ENABLED_ABB", resourceCulture);
            }
        }

        public static string IDS_ST_TPOP_TRY_AGAIN {
            get {
                return ResourceManager.GetString("IDS_ST_TPOP_TRY_AGAIN", resourceCulture);
            }
        }
        
        public static string IDS_STU_BODY_SMART_STAY_DETECTS_YOUR_EYES_WITH_THE_FRONT_CAMERA_SO_THAT_THE_SCREEN_STAYS_ON_WHEN_YOU_ARE_LOOKING_AT_IT {
            get {
                return ResourceManager.GetString("IDS_STU_BODY_SMART_STAY_DETECTS_YOUR_EYES_WITH_THE_FRONT_CAMERA_SO_THAT_THE_SCREEN_STAYS_O" +
                        "N_WHEN_YOU_ARE_LOOKING_AT_IT", resourceCulture);
            }
        }

        public static string IDS_TASK_BODY_NO_RUNNING_APPLICATION {
            get {
                return ResourceManager.GetString("IDS_TASK_BODY_NO_RUNNING_APPLICATION", resourceCulture);
            }
        }

        public static string IDS_TASKMGR_BODY_ACTIVE_APPLICATIONS_C_PD {
            get {
                return ResourceManager.GetString("IDS_TASKMGR_BODY_ACTIVE_APPLICATIONS_C_PD", resourceCulture);
            }
        }
        
        public static string IDS_TASKMGR_BUTTON_CLEAR_CACHE {
            get {
                return ResourceManager.GetString("IDS_TASKMGR_BUTTON_CLEAR_CACHE", resourceCulture);
            }
        }

        public static string IDS_TPLATFORM_OPT_BLUETOOTH {
            get {
                return ResourceManager.GetString("IDS_TPLATFORM_OPT_BLUETOOTH", resourceCulture);
            }
        }
        
        public static string IDS_USB_POP_UNABLE_TO_CONNECT_TO_KIES_VIA_WI_FI_WHEN_CONNECTED_TO_KIES_VIA_USB {
            get {
                return ResourceManager.GetString("IDS_USB_POP_UNABLE_TO_CONNECT_TO_KIES_VIA_WI_FI_WHEN_CONNECTED_TO_KIES_VIA_USB", resourceCulture);
            }
        }

        public static string IDS_VC_HEADER_VOICE_RECOGNITION {
            get {
                return ResourceManager.GetString("IDS_VC_HEADER_VOICE_RECOGNITION", resourceCulture);
            }
        }
        
        public static string IDS_VC_MBODY_NOTIFICATION_READ_OUT {
            get {
                return ResourceManager.GetString("IDS_VC_MBODY_NOTIFICATION_READ_OUT", resourceCulture);
            }
        }
        
        public static string IDS_VOICE_BODY_VOICE_CONTROL_ABB2 {
            get {
                return ResourceManager.GetString("IDS_VOICE_BODY_VOICE_CONTROL_ABB2", resourceCulture);
            }
        }

        public static string IDS_VOICE_HEADER_SPEECH_TO_TEXT_HSTT {
            get {
                return ResourceManager.GetString("IDS_VOICE_HEADER_SPEECH_TO_TEXT_HSTT", resourceCulture);
            }
        }
        
        public static string IDS_VOICE_HEADER_TEXT_TO_SPEECH_HTTS {
            get {
                return ResourceManager.GetString("IDS_VOICE_HEADER_TEXT_TO_SPEECH_HTTS", resourceCulture);
            }
        }

        public static string IDS_VR_POP_NO_FILES {
            get {
                return ResourceManager.GetString("IDS_VR_POP_NO_FILES", resourceCulture);
            }
        }

        public static string IDS_WGT_BUTTON3_KIES_VIA_WI_FI {
            get {
                return ResourceManager.GetString("IDS_WGT_BUTTON3_KIES_VIA_WI_FI", resourceCulture);
            }
        }
        
        public static string IDS_WIFI_BODY_DOT {
            get {
                return ResourceManager.GetString("IDS_WIFI_BODY_DOT", resourceCulture);
            }
        }
        
        public static string IDS_WIFI_BODY_IP {
            get {
                return ResourceManager.GetString("IDS_WIFI_BODY_IP", resourceCulture);
            }
        }
        
        public static string IDS_XTAG_POP_RESET_ALL_SETTINGS_FOR_C_DEFAULT_APPS_BACKGROUND_DATA_RESTRICTIONS_YOUR_EXISTING_DATA_WILL_NOT_BE_LOST {
            get {
                return ResourceManager.GetString("IDS_XTAG_POP_RESET_ALL_SETTINGS_FOR_C_DEFAULT_APPS_BACKGROUND_DATA_RESTRICTIONS_YOUR_EXIST" +
                        "ING_DATA_WILL_NOT_BE_LOST", resourceCulture);
            }
        }
    }
}
