/*
 * Static lists for a debug panel: the types it shows, fields hidden from the player panel, and
 * fields that cannot be set.
 */
using System;
using UnityEngine;

namespace GlobalValues{
    public class VarForGodMode{
        public static Type[] ClassType = {typeof(PlayerData),typeof(JOB_PARAMETER),typeof(EQUIPMENT_PARAMETER),typeof(INVENTION_PARAMETER)};
        
        /// <summary>
        /// Every name here is also in CanNotSetVarArr.
        /// </summary>
        public static string[] NotShowInPlayerPanel = {"Note","ID","Lang_Description", "Lang_Name","DevelopLV","HasIdeaList"};
        // 不能设置参数以及是经由其他层决定的变量
 
        public static string[] CanNotSetVarArr = {"SetActiveDict","LeftActionTime","Date", "ID", "Lang_Description", "Lang_Name","ITEM_FIRST_ID_NUMBER_IS_EQUIPEMNT","DevelopLV","HasIdeaList","CountdownAVGTurnDict","Note"};
    }
}
