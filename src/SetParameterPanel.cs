/*
 * Builds the rows of an editable parameter list from reflection over every type in
 * VarForGodMode.ClassType. Each public property and field not named in CanNotSetVarArr becomes one
 * row holding its name and current value. The declaring type's full name goes into myData at the
 * same index, so the two lists stay parallel. The list is rebuilt on each enable and on
 * updateNewData.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class SetParameterPanel : CreateListParent
{
    /// <summary>
    /// myData starts as an empty List of Type after base setup, and initData later replaces it with
    /// a List of string.
    /// </summary>
    public override void Awake()
    {
        List<System.Type> thisData = new List<System.Type>();
        base.Awake();
        myData = thisData;
    }

    protected override void OnEnable()
    {
        initData();
        setAllData();
    }

    private void initData()
    {
        unit_lists_data = new List<Hashtable>();
        myData = new List<string>();
        int runCount = GlobalValues.VarForGodMode.ClassType.Length;
        for (int i = 0; i < runCount; i++)
        {
            object classInit = null;
            // Only PlayerData is read from a live instance; every other type gets null, so its
            // listed members must be static for GetValue to succeed.
            if (GlobalValues.VarForGodMode.ClassType[i] == typeof(PlayerData)) { classInit = GlobalValues.GameValues.PlayerData; }
            // Properties are added before fields for each type, and the rows keep that order.
            MemberInfo[] infoArr = GlobalValues.VarForGodMode.ClassType[i].GetProperties();
            runAllClassVar(infoArr, ref unit_lists_data, classInit);

            infoArr = GlobalValues.VarForGodMode.ClassType[i].GetFields();
            runAllClassVar(infoArr, ref unit_lists_data, classInit);
        }
    }
    private void runAllClassVar(MemberInfo[] infoArr, ref List<Hashtable> unit_lists_data, object datas)
    {
        if (infoArr.Length != 0)
        {
            int varItem = 0;
            // The first element decides the cast. The casts hold because GetFields and
            // GetProperties return typed arrays, and the cast length equals infoArr.Length.
            if (infoArr[0].MemberType == MemberTypes.Field) { varItem = ((FieldInfo[])infoArr).Length; }
            else if (infoArr[0].MemberType == MemberTypes.Property) { varItem = ((PropertyInfo[])infoArr).Length; }

            for (int varIndex = 0; varIndex < varItem; varIndex++)
            {
                string varName = "";
                if (infoArr[0].MemberType == MemberTypes.Field) { varName = ((FieldInfo)infoArr[varIndex]).Name; }
                else if (infoArr[0].MemberType == MemberTypes.Property) { varName = ((PropertyInfo)infoArr[varIndex]).Name; }

                // Skipping a name here also skips its myData entry, which keeps myData and
                // unit_lists_data aligned index by index.
                if (!GlobalValues.VarForGodMode.CanNotSetVarArr.Contains(varName))
                {
                    Hashtable thisData = new Hashtable();
                    thisData.Add("text_parameterNameAndNowValue", varName);
                    if (infoArr[0].MemberType == MemberTypes.Field)
                    {
                        thisData.Add("InputField_value", ((FieldInfo)infoArr[varIndex]).GetValue(datas));
                    }
                    else if (infoArr[0].MemberType == MemberTypes.Property)
                    {
                        thisData.Add("InputField_value", ((PropertyInfo)infoArr[varIndex]).GetValue(datas));
                    }
                    ((List<string>)this.myData).Add(infoArr[varIndex].DeclaringType.FullName);
                    unit_lists_data.Add(thisData);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the rows in the same way as OnEnable, for refreshing while the panel is already
    /// shown.
    /// </summary>
    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
