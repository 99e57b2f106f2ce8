/*
 * Static settings: a data folder path, two lists of camera component names, a message type enum
 * and a default JSON string.
 */
using System;
using UnityEngine;

namespace GlobalValues {
    public class SYSTEM_PARAMETER {
        /// <summary>
        /// Built from Application.dataPath when the class loads, and ends in a slash so a file name
        /// can be appended directly.
        /// </summary>
        public static string FILE_PATH = Application.dataPath + "/NativeOriginData/";
        public static string[] CAMERA_NONE_EFFECT_COMPONENT = new string[] {
        "Main Camera (UnityEngine.Transform)",
        "Main Camera (UnityEngine.Camera)",
        "Main Camera (GameInit)",
        "Main Camera (AwakeActiveSetting)",
        "Main Camera (UnityEngine.AudioListener)",
        "Main Camera (StartMenuInit)"
    };
        public static string[] CAMERA_EFFECT_DIGITAL_COMPONENT = new string[] {
        "Main Camera (CameraFilterPack_AAA_SuperComputer)",
        "Main Camera (CameraFilterPack_TV_Chromatical)"
    };
        public enum SYSYEM_MSG_ENUM // 訊息顯示時用來判斷類型的 Enum
        {
            NOTHING, // 測試訊息
            ERROR, // 錯誤訊息
            WARNNING // 警告訊息
        }

        /// <summary>
        /// A JSON array holding one object with two empty lists, one flag set to "false" and an
        /// empty note.
        /// </summary>
        public static string ACHIEVEMENT_DATA_JSON_STR = "[{\"CGList\":[],\"AVGList\":[],\"SetActiveDict\":{\"Active_Btn_Members\":\"false\"},\"Note\":\"\"}]";
    }
}
