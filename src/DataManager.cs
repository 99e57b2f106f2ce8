/*
 * Loads every game data table from JSON text into typed arrays and writes player and achievement
 * state back to disk. Load takes each table's text from DataResLoadDic under the lowercased class
 * name. MySetValueFromSimpleJSON then builds one record per JSON array element by matching object
 * keys to property names through reflection. Saving runs the other way:
 * recursionTheClassVarForSave and its two helpers walk a type's public properties into a
 * SimpleJSON object, which is wrapped in brackets and stored with ES3 so the loader can read it
 * back as a one-element array. MyLoadFile and GetFilePath resolve names against FILE_PATH for both
 * sides, and an ES3 .file is preferred over a plain .json.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using GlobalValues;
using static GlobalValues.SYSTEM_PARAMETER;
public class DataManager : MyMonoBehaviour
{
    /// <summary>
    /// Load sets this to the first record of the player table.
    /// </summary>
    public PlayerData PlayerData;
    /// <summary>
    /// Backing array for the player table. Only element 0 is exposed, through PlayerData.
    /// </summary>
    private PlayerData[] PlayerDataArr;
    /// <summary>
    /// Load replaces each array below wholesale. Each array gets one element per entry of the
    /// matching JSON table, in array order.
    /// </summary>
    public JobData[] JobDataArr;
    public EquipmentData[] EquipmentDataArr;
    public BackpackItemData[] BackpackItemDataArr;
    public InventionData[] InventionDataArr;
    public ShopData[] ShopDataArr;
    public AVGData[] AVGDataArr;
    public AVGCloseData[] AVGCloseDataArr;
    public AdventureData[] AdventureDataArr;
    public SkillData[] SkillDataArr;
    public QuestData[] QuestDataArr;
    public AinoTalkData[] AinoTalkDataArr;
    public AlbumMemoryData[] AlbumMemoryDataArr;
    public EquipBugData[] EquipBugDataArr;
    /// <summary>
    /// Load sets this to element 0 of AchievementDataArr. That array comes from the saved
    /// achievement file when one exists and from the built-in default string otherwise.
    /// </summary>
    public AchievementData AchievementData;
    public AchievementData[] AchievementDataArr;
    public SteamData[] SteamDataArr;
    public AVGRoleIDWithFileData[] AVGRoleIDWithFileDataArr;

    /// <summary>
    /// Adds AddContent only when List has no equal element, then writes the achievement file at
    /// once. A duplicate returns without saving, so calling this again for an entry already present
    /// causes no disk write.
    /// </summary>
    public void AddAchivementDataList<T>(List<T> List, T AddContent)
    {
        if (List.Contains(AddContent))
        {
            return;
        }
        else
        {
            List.Add(AddContent);
            SaveAchievement();
        }
    }
    public void SaveAchievement()
    {
        // recursionTheClassVarForSave skips these names by exact property-name match, so they
        // never reach the file.
        string[] dontSaveArr = { "Lang_Name", "ID" , "Lang_Description" };
        JSONObject jsonObj = new JSONObject();
        PropertyInfo[] tmpProArr = typeof(AchievementData).GetProperties();
        // Serializes the global GameValues.AchievementData instance, not this component's
        // AchievementData field.
        recursionTheClassVarForSave(ref jsonObj, tmpProArr, GlobalValues.GameValues.AchievementData, dontSaveArr);
        // The brackets make the stored text a JSON array, so on the next Load
        // MySetValueFromSimpleJSON sees one record and element 0 is taken. The key
        // "AchievementData" is the same key MyLoadFile derives from the file name
        // "AchievementData".
        ES3.Save("AchievementData", "[" + jsonObj.ToString() + "]", GetFilePath("AchievementData.file"), GlobalValues.GameValues.ESSettings);

    }
    /// <summary>
    /// Writes the current player state into the slot chosen by GameValues.BtnSaveIndex, both in
    /// memory and on disk. For index 2 the key is Save_2 and the file is SaveFile/Save_2.file, the
    /// same pair that CheckSaveFile and MyLoadFile resolve.
    /// </summary>
    public void Save()
    {
        string[] dontSaveArr = { "Lang_Name", "ID" , "Lang_Description" };
        JSONObject jsonObj = new JSONObject();
        PropertyInfo[] tmpProArr = typeof(PlayerData).GetProperties();
        recursionTheClassVarForSave(ref jsonObj, tmpProArr, GlobalValues.GameValues.PlayerData, dontSaveArr);
        // The slot holds a reference to jsonObj itself, so the Note and SystemStr entries added
        // below also appear in the in-memory slot.
        GlobalValues.GameValues.SaveFileJSONNodeArr[GameValues.BtnSaveIndex] = jsonObj;

        // Captures the whole text of the system message panel so it is saved alongside the player
        // data.
        string SystemMsgStr = GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.gameObject.GetComponent<Text>().text;

        string note = GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SaveInfo].GetComponent<InputField>().text;
        // An empty note adds no Note key at all, rather than an empty one.
        if (note != "")
        {
            jsonObj["Note"] = note;
        }

        jsonObj.Add("SystemStr", SystemMsgStr);
        ES3.Save("Save_" + GameValues.BtnSaveIndex, "[" + jsonObj.ToString() + "]", GetFilePath("SaveFile/Save_" + GameValues.BtnSaveIndex + ".file"), GlobalValues.GameValues.ESSettings);

        // Posts a green, italic message to the system log once the ES3 save call has returned.
        GlobalFuncs.SystemMsgAddWords("<i><color='#00ff00'>存檔完畢</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

    }
    /// <summary>
    /// Appends one JSON entry per public property of obj, keyed by the property name. Generic
    /// properties go to genericSaveCommonFunc with type arguments picked from a fixed list of
    /// collection types; a generic type not in that list writes nothing. A property named Date is
    /// not read and gets the current local time instead. Every other property is stored as its
    /// ToString text, so numbers and bools come back as strings on load.
    /// </summary>
    void recursionTheClassVarForSave(ref JSONObject jsonObj, PropertyInfo[] tmpProArr, object obj, string[] dontSaveArr = null)
    {
        int length = tmpProArr.Length;
        // Nested calls from genericSaveCommonFunc pass no skip list, so every property of a list
        // item is written.
        if (dontSaveArr == null)
        {
            dontSaveArr = new string[] { };
        }
        for (int i = 0; i < length; i++)
        {
            if (dontSaveArr.Contains(tmpProArr[i].Name)) continue;
            if (tmpProArr[i].PropertyType.IsGenericType)
            {
                // Dispatch needs an exact type match. The int,int arguments given for the object
                // lists are not used by the list path.
                if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.List<int>))
                {
                    genericSaveCommonFunc<List<int>, int, int>(ref jsonObj, tmpProArr[i], obj);
                }
                else if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.List<string>))
                {
                    genericSaveCommonFunc<List<string>, string, string>(ref jsonObj, tmpProArr[i], obj);
                }
                else if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.Dictionary<int, int>))
                {
                    genericSaveCommonFunc<Dictionary<int, int>, int, int>(ref jsonObj, tmpProArr[i], obj);
                }
                else if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.Dictionary<string, int>))
                {
                    genericSaveCommonFunc<Dictionary<string, int>, string, int>(ref jsonObj, tmpProArr[i], obj);
                }
                else if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.Dictionary<string, string>))
                {
                    genericSaveCommonFunc<Dictionary<string, string>, string, string>(ref jsonObj, tmpProArr[i], obj);
                }
                else if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.Dictionary<string, bool>))
                {
                    genericSaveCommonFunc<Dictionary<string, bool>, string, bool>(ref jsonObj, tmpProArr[i], obj);
                }
                else if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.List<PlayerHasJobUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasJobUnit>, int, int>(ref jsonObj, tmpProArr[i], obj);
                }
                else if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.List<PlayerHasEquipItemUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasEquipItemUnit>, int, int>(ref jsonObj, tmpProArr[i], obj);
                }
                else if (tmpProArr[i].PropertyType == typeof(System.Collections.Generic.List<PlayerHasShopUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasShopUnit>, int, int>(ref jsonObj, tmpProArr[i], obj);
                }
            }
            else if (tmpProArr[i].Name == "Date")
            {
                // Formats with a fixed en-US culture, so the saved text does not follow the
                // machine's regional settings.
                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");

                jsonObj.Add("Date", DateTime.Now.ToString(provider));
            }
            else
            {
                notGenericSaveCommonFunc(ref jsonObj, tmpProArr[i], obj);
            }
        }



    }
    /// <summary>
    /// Stores the value's ToString text. A bool true becomes "True", and the loader lowercases it
    /// before comparing.
    /// </summary>
    void notGenericSaveCommonFunc(ref JSONObject jsonObj, PropertyInfo tmpProperty, object obj)
    {
        jsonObj.Add(tmpProperty.Name, tmpProperty.GetValue(obj).ToString());
    }
    /// <summary>
    /// Writes a Dictionary as a nested object and a List as an array. Keys and values become
    /// ToString text, so a Dictionary&lt;int,int&gt; of {1:5, 2:7} becomes {"1":"5","2":"7"}. An
    /// empty dictionary adds no key for the property, while an empty list adds an empty array.
    /// </summary>
    void genericSaveCommonFunc<T, T1, T2>(ref JSONObject jsonObj, PropertyInfo tmpProperty, object obj) where T : IEnumerable
    {
        JSONArray jsonArray = new JSONArray();
        Type aGenericListType = tmpProperty.PropertyType.GetGenericTypeDefinition();
        if (aGenericListType.IsAssignableFrom(typeof(System.Collections.Generic.Dictionary<,>)))
        {
            foreach (KeyValuePair<T1, T2> item in ((Dictionary<T1, T2>)tmpProperty.GetValue(obj)))
            {
                JSONObject jsonObj2 = new JSONObject();
                jsonObj2.Add(item.Key.ToString(), item.Value.ToString());
                // The first pair creates the nested object under the property name. Each later
                // pair is added into that same object.
                if (jsonObj[tmpProperty.Name] != null)
                {
                    jsonObj[tmpProperty.Name].Add(item.Key.ToString(), item.Value.ToString());
                }
                else
                {
                    jsonObj.Add(tmpProperty.Name, jsonObj2);
                }
            }
        }
        else if (aGenericListType.IsAssignableFrom(typeof(System.Collections.Generic.List<>)))
        {
            T tmpList = (T)tmpProperty.GetValue(obj);
            // Primitive and string elements become a flat array of text. Any other element type is
            // walked property by property through recursionTheClassVarForSave, which gives an
            // array of objects.
            if (tmpProperty.PropertyType.GetGenericArguments().ElementAt(0).IsPrimitive || tmpProperty.PropertyType == typeof(List<string>))
            {
                foreach (var item in tmpList)
                {
                    jsonArray.Add(item.ToString());
                }
                jsonObj.Add(tmpProperty.Name, jsonArray);
                // Returns early so that the object path below cannot add a second entry under the
                // same name.
                return;
            }
            foreach (var item in tmpList)
            {
                JSONObject tmpJsonObj = new JSONObject();
                recursionTheClassVarForSave(ref tmpJsonObj, item.GetType().GetProperties(), item);
                jsonArray.Add(tmpJsonObj);
            }

            jsonObj.Add(tmpProperty.Name, jsonArray);
        }
    }
    /// <summary>
    /// Fills every table array from the preloaded text in DataResLoadDic, looked up by lowercased
    /// class name, so PlayerData is read from "playerdata". It then loads achievements and the save
    /// slots.
    /// </summary>
    public void Load()
    {
        string rawStr;
        rawStr = GlobalValues.GameObjs.DataResLoadDic["PlayerData".ToLower()].ToString();
        MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref PlayerDataArr, rawStr);
        // Only the first record of the player table becomes PlayerData, so the table needs at
        // least one entry.
        this.PlayerData = PlayerDataArr[0];
        rawStr = GlobalValues.GameObjs.DataResLoadDic["JobData".ToLower()].ToString();
        MySetValueFromSimpleJSON<JobData>(typeof(JobData), ref JobDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["EquipmentData".ToLower()].ToString();
        MySetValueFromSimpleJSON<EquipmentData>(typeof(EquipmentData), ref EquipmentDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["BackpackItemData".ToLower()].ToString();
        MySetValueFromSimpleJSON<BackpackItemData>(typeof(BackpackItemData), ref BackpackItemDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["InventionData".ToLower()].ToString();
        MySetValueFromSimpleJSON<InventionData>(typeof(InventionData), ref InventionDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["ShopData".ToLower()].ToString();
        MySetValueFromSimpleJSON<ShopData>(typeof(ShopData), ref ShopDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["AVGData".ToLower()].ToString();
        MySetValueFromSimpleJSON<AVGData>(typeof(AVGData), ref AVGDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["AVGCloseData".ToLower()].ToString();
        MySetValueFromSimpleJSON<AVGCloseData>(typeof(AVGCloseData), ref AVGCloseDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["AdventureData".ToLower()].ToString();
        MySetValueFromSimpleJSON<AdventureData>(typeof(AdventureData), ref AdventureDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["SkillData".ToLower()].ToString();
        MySetValueFromSimpleJSON<SkillData>(typeof(SkillData), ref SkillDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["QuestData".ToLower()].ToString();
        MySetValueFromSimpleJSON<QuestData>(typeof(QuestData), ref QuestDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["AinoTalkData".ToLower()].ToString();
        MySetValueFromSimpleJSON<AinoTalkData>(typeof(AinoTalkData), ref AinoTalkDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["AlbumMemoryData".ToLower()].ToString();
        MySetValueFromSimpleJSON<AlbumMemoryData>(typeof(AlbumMemoryData), ref AlbumMemoryDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["AVGRoleIDWithFileData".ToLower()].ToString();
        MySetValueFromSimpleJSON<AVGRoleIDWithFileData>(typeof(AVGRoleIDWithFileData), ref AVGRoleIDWithFileDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["EquipBugData".ToLower()].ToString();
        MySetValueFromSimpleJSON<EquipBugData>(typeof(EquipBugData), ref EquipBugDataArr, rawStr);

        rawStr = GlobalValues.GameObjs.DataResLoadDic["SteamData".ToLower()].ToString();
        MySetValueFromSimpleJSON<SteamData>(typeof(SteamData), ref SteamDataArr, rawStr);

        // Only the .file form is tested here before MyLoadFile is called; otherwise the default
        // constant string is parsed.
        if (System.IO.File.Exists(GetFilePath("AchievementData.file")))
        {
            rawStr = MyLoadFile("AchievementData");
        }
        else
        {
            rawStr = GlobalValues.SYSTEM_PARAMETER.ACHIEVEMENT_DATA_JSON_STR;
        }
        MySetValueFromSimpleJSON<AchievementData>(typeof(AchievementData), ref AchievementDataArr, rawStr);
        this.AchievementData = AchievementDataArr[0];


        // Save slots are filled after the tables and achievements. CheckSaveFile touches only
        // SaveFileJSONNodeArr, not the arrays above.
        CheckSaveFile();
    }
    /// <summary>
    /// Reads each save slot from disk into SaveFileJSONNodeArr, which must already be sized to the
    /// number of slots. A slot counts as present when SaveFile/Save_i.file or SaveFile/Save_i.json
    /// exists. Slots with neither file keep whatever the array already held.
    /// </summary>
    public static void CheckSaveFile()
    {

        for (int i = 0, length = GlobalValues.GameValues.SaveFileJSONNodeArr.Length; i < length; i++)
        {
            string partStr = "SaveFile/" + "Save_" + i;
            if (System.IO.File.Exists(GetFilePath(partStr + ".file")) || System.IO.File.Exists(GetFilePath(partStr + ".json")))
            {
                string tmpRawSTr = "{}";
                tmpRawSTr = MyLoadFile("SaveFile/" + "Save_" + i);
                // Saves are stored as a one-element array, so [0] takes the player object itself.
                GlobalValues.GameValues.SaveFileJSONNodeArr[i] = JSON.Parse(tmpRawSTr)[0];

            }
        }
    }
    /// <summary>
    /// Parses json as an array and replaces datasArr with one new T per element, built with T's
    /// parameterless constructor. For each key in an element it scans classType's properties for
    /// one with the same name and converts the value to that property's type. Keys with no matching
    /// property are ignored, and properties with no key keep the initial values T gives them. Keys
    /// shaped List_Name or List_Name_N build a List&lt;string&gt; for the property Name.
    /// </summary>
    public static void MySetValueFromSimpleJSON<T>(Type classType, ref T[] datasArr, string json) where T : DataParent
    {
        JSONArray jsonArr = JSON.Parse(json).AsArray;
        PropertyInfo[] tmpProArr = classType.GetProperties();
        int tmpProArrLength = tmpProArr.Length;
        int jsonLength = jsonArr.Count;

        datasArr = new T[jsonLength];



        for (int j = 0; j < jsonLength; j++)
        {
            datasArr[j] = (T)Activator.CreateInstance(typeof(T));
            // Gathers the List_ pieces of the current record only. A new dictionary per element
            // keeps records from sharing lists.
            Dictionary<string, List<string>> addreorDict = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, JSONNode> item in jsonArr[j])
            {
                for (int i = 0; i < tmpProArrLength; i++)
                {
                    string tmpKeyStr = item.Key.ToString();
                    PropertyInfo tmpProperty = tmpProArr[i];
                    string tmpProStr = tmpProperty.Name;

                    try
                    {
                        string[] tmpKeyArr = tmpKeyStr.Split('_');
                        // Example with keys List_Reward = "A", List_Reward_0 = "B" and
                        // List_Reward_1 = "C", in that order. The first key creates ["A"]. The
                        // second sees Count 1 equal to 0+1 and appends to entry 0, giving ["A_B"].
                        // The third sees Count 1 not equal to 2 and adds a new entry, giving
                        // ["A_B","C"]. The result therefore depends on the order in which the keys
                        // are enumerated.
                        if (tmpKeyArr.Length >1 && tmpKeyArr[0] == "List" && tmpKeyArr[1] == tmpProStr)
                        {

                            
                            if (!addreorDict.ContainsKey(tmpKeyArr[1]))
                            {
                                // A value equal to 0 skips this key: break leaves the property
                                // scan, so nothing is set from it.
                                if (item.Value == 0)
                                {
                                    break;
                                }
                                addreorDict.Add(tmpKeyArr[1], new List<string>());
                                addreorDict[tmpKeyArr[1]].Add(item.Value);
                            }
                            else
                            {
                                // Every List_ key after the first needs a numeric third part. A
                                // non-number makes int.Parse throw, and the catch below logs it.
                                int addressNum = int.Parse(tmpKeyArr[2]);
                                if (addreorDict[tmpKeyArr[1]].Count == addressNum + 1 )
                                {
                                    addreorDict[tmpKeyArr[1]][addressNum] += "_" + item.Value;
                                }
                                else
                                {
                                    if (item.Value == 0)
                                    {
                                        break;
                                    }
                                    addreorDict[tmpKeyArr[1]].Add(item.Value);
                                }
                            }
                            // The same list object is set again after each List_ key, so the
                            // property holds every piece gathered so far.
                            tmpProperty.SetValue(datasArr[j], addreorDict[tmpKeyArr[1]]);
                        }




                        // The JSON key must match the property name exactly, including case.
                        if (tmpKeyStr == tmpProStr)
                        {

                            if (tmpProperty.PropertyType == typeof(int))
                            {
                                // A number written with a decimal point is rounded, so 2.6 becomes
                                // 3. Text without a point is converted directly.
                                if (item.Value.ToString().Contains('.'))
                                {
                                    tmpProperty.SetValue(datasArr[j], Mathf.RoundToInt(item.Value));
                                }
                                else
                                {
                                    tmpProperty.SetValue(datasArr[j], (int)item.Value);
                                }
                            }
                            else if (tmpProperty.PropertyType == typeof(string))
                            {
                                tmpProperty.SetValue(datasArr[j], (string)item.Value);
                            }
                            else if (tmpProperty.PropertyType == typeof(bool))
                            {
                                // String nodes are compared as text, because saved bools arrive as
                                // strings such as "True". Both the bare and the quoted forms are
                                // tested. Any other text logs an error naming the class, the
                                // record ID and the property, and the property is set to false.
                                if (item.Value.GetType() == typeof(JSONString))
                                {
                                    bool tmpBool = false;
                                    if (item.Value.ToString().ToLower() == "true" || item.Value.ToString().ToLower() == @"""true""")
                                    {
                                        tmpBool = true;
                                    }
                                    else if (item.Value.ToString().ToLower() != "true" && item.Value.ToString().ToLower() != "false" && item.Value.ToString().ToLower() != @"""true""" && item.Value.ToString().ToLower() != @"""false""")
                                    {
                                        string errotStr = "boolean轉換出錯在資料類別為[" + classType.Name + "]的" + tmpProStr + "這個變數上,他若有ID則是ID為[" + datasArr[j].ID + "]的這個資料欄位可能打錯字打為:" + item.Value.ToString();
                                        GlobalFuncs.SystemMsgAddWords(errotStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                        Debug.LogError(errotStr);
                                    }

                                    tmpProperty.SetValue(datasArr[j], tmpBool);
                                }
                                else
                                {
                                    // Non-string values go through their integer form: 0 gives
                                    // false and any other number gives true.
                                    tmpProperty.SetValue(datasArr[j], Convert.ToBoolean((int)item.Value));
                                }

                            }
                            else if (tmpProperty.PropertyType == typeof(float))
                            {
                                tmpProperty.SetValue(datasArr[j], (float)item.Value);
                            }
                            else if (tmpProperty.PropertyType == typeof(double))
                            {
                                tmpProperty.SetValue(datasArr[j], (double)item.Value);
                            }
                            else if (tmpProperty.PropertyType == typeof(List<int>))
                            {
                                List<int> tmpStrList = new List<int>();
                                // Accepts a JSON array, or one string joined with '&', so "3&5&8"
                                // gives [3,5,8]. A value equal to 0 gives an empty list. A
                                // non-numeric piece makes int.Parse throw before SetValue runs, so
                                // the property keeps its previous value and the catch logs the
                                // error.
                                if (item.Value.IsArray)
                                {
                                    for (int x = 0, length = item.Value.Count; x < length; x++)
                                    {
                                        tmpStrList.Add(item.Value[x]);
                                    }
                                    tmpProperty.SetValue(datasArr[j], tmpStrList);
                                }
                                else if (item.Value != 0)
                                {
                                    tmpStrList = ((string)item.Value).Split('&').Select(int.Parse).ToList();
                                    tmpProperty.SetValue(datasArr[j], tmpStrList);
                                }
                                else
                                {
                                    tmpProperty.SetValue(datasArr[j], tmpStrList);
                                }
                            }
                            else if (tmpProperty.PropertyType == typeof(List<string>))
                            {
                                List<string> tmpStrList = new List<string>();
                                // Takes the same three forms as the int list above, so "a&b" gives
                                // ["a","b"].
                                if (item.Value.IsArray)
                                {
                                    for (int x = 0, length = item.Value.Count; x < length; x++)
                                    {
                                        tmpStrList.Add((string)item.Value[x]);
                                    }
                                    tmpProperty.SetValue(datasArr[j], tmpStrList);
                                }
                                else if (item.Value != 0)
                                {
                                    tmpStrList = ((string)item.Value).Split('&').ToList();
                                    tmpProperty.SetValue(datasArr[j], tmpStrList);
                                }
                                else
                                {
                                    tmpProperty.SetValue(datasArr[j], tmpStrList);
                                }
                            }
                            else if (tmpProperty.PropertyType == typeof(Dictionary<int, int>))
                            {
                                Dictionary<int, int> tmpDict = new Dictionary<int, int>();
                                // Iterates the value's child key/value pairs. Keys are parsed back
                                // to int, which matches the string keys that genericSaveCommonFunc
                                // writes.
                                foreach (KeyValuePair<string, JSONNode> tmpItem in item.Value)
                                {
                                    tmpDict.Add(int.Parse(tmpItem.Key.ToString()), (int)tmpItem.Value);
                                }
                                tmpProperty.SetValue(datasArr[j], tmpDict);
                            }
                            else if (tmpProperty.PropertyType == typeof(Dictionary<string, int>))
                            {
                                Dictionary<string, int> tmpDict = new Dictionary<string, int>();
                                foreach (KeyValuePair<string, JSONNode> tmpItem in item.Value)
                                {
                                    tmpDict.Add(tmpItem.Key, (int)tmpItem.Value);
                                }
                                tmpProperty.SetValue(datasArr[j], tmpDict);
                            }
                            else if (tmpProperty.PropertyType == typeof(Dictionary<string, string>))
                            {
                                Dictionary<string, string> tmpDict = new Dictionary<string, string>();
                                foreach (KeyValuePair<string, JSONNode> tmpItem in item.Value)
                                {
                                    tmpDict.Add(tmpItem.Key, (string)tmpItem.Value);
                                }
                                tmpProperty.SetValue(datasArr[j], tmpDict);
                            }
                            else if (tmpProperty.PropertyType == typeof(Dictionary<string, bool>))
                            {
                                Dictionary<string, bool> tmpDict = new Dictionary<string, bool>();
                                foreach (KeyValuePair<string, JSONNode> tmpItem in item.Value)
                                {
                                    bool tmpBool = false;
                                    // Only a value whose JSON text lowercases to the quoted string
                                    // "true" counts as true. Every other value becomes false,
                                    // including a non-string node.
                                    if (tmpItem.Value.ToString().ToLower() == @"""true""")
                                    {
                                        tmpBool = true;
                                    }
                                    tmpDict.Add(tmpItem.Key, tmpBool);
                                }
                                tmpProperty.SetValue(datasArr[j], tmpDict);
                            }
                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasEquipItemUnit>))
                            {
                                // Rebuilds each saved equipment unit field by field from its JSON
                                // object. CustomSkillList starts as a new list for each unit and
                                // then gets one ID per array element.
                                List<PlayerHasEquipItemUnit> tmpList = new List<PlayerHasEquipItemUnit>();
                                for (int x = 0, length = item.Value.Count; x < length; x++)
                                {
                                    PlayerHasEquipItemUnit tmpEquipItemUnit = new PlayerHasEquipItemUnit();
                                    tmpEquipItemUnit.ID = item.Value[x]["ID"];
                                    tmpEquipItemUnit.LV = item.Value[x]["LV"];
                                    tmpEquipItemUnit.Quality = item.Value[x]["Quality"];
                                    tmpEquipItemUnit.Strength = item.Value[x]["Strength"];
                                    tmpEquipItemUnit.Drive = item.Value[x]["Drive"];
                                    tmpEquipItemUnit.Calculation = item.Value[x]["Calculation"];
                                    tmpEquipItemUnit.Performance = item.Value[x]["Performance"];
                                    tmpEquipItemUnit.CustomSkillList = new List<int>();
                                    tmpEquipItemUnit.ModifiedTime = item.Value[x]["ModifiedTime"];
                                    for (int y = 0, tmpLength = item.Value[x]["CustomSkillList"].Count; y < tmpLength; y++)
                                    {
                                        int SkillID = item.Value[x]["CustomSkillList"][y];
                                        tmpEquipItemUnit.CustomSkillList.Add(SkillID);
                                    }
                                    tmpList.Add(tmpEquipItemUnit);
                                }
                                tmpProperty.SetValue(datasArr[j], tmpList);
                            }



                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasJobUnit>))
                            {
                                List<PlayerHasJobUnit> tmpList = new List<PlayerHasJobUnit>();
                                for (int x = 0, length = item.Value.Count; x < length; x++)
                                {
                                    PlayerHasJobUnit tmpJobUnit = new PlayerHasJobUnit();
                                    tmpJobUnit.ID = item.Value[x]["ID"];
                                    tmpJobUnit.GoodTime = item.Value[x]["GoodTime"];
                                    tmpList.Add(tmpJobUnit);
                                }
                                tmpProperty.SetValue(datasArr[j], tmpList);
                            }


                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasShopUnit>))
                            {
                                List<PlayerHasShopUnit> tmpList = new List<PlayerHasShopUnit>();
                                for (int x = 0, length = item.Value.Count; x < length; x++)
                                {
                                    PlayerHasShopUnit tmpShopUnit = new PlayerHasShopUnit();
                                    tmpShopUnit.ID = item.Value[x]["ID"];
                                    tmpShopUnit.Inventory = item.Value[x]["Inventory"];
                                    tmpList.Add(tmpShopUnit);
                                }
                                tmpProperty.SetValue(datasArr[j], tmpList);
                            }

                            // Ends the property scan once the key has matched a property by name,
                            // whether or not a branch above handled that type.
                            break;
                        }




                    }
                    catch (Exception e)
                    {
                        // Logs the exception with the class, the record ID and the property name,
                        // then moves on to the next property, so one bad field does not stop the
                        // table from loading.
                        Debug.LogError(e + "\nboolean轉換出錯在資料類別為[" + classType.Name + "],他若有ID則是ID為[" + datasArr[j].ID + "]的欄位裡的" + tmpProStr + "這個變數上的資料欄位可能打錯字");
                    }
                }




            }
        }
    }

    /// <summary>
    /// Writes json as plain text under FILE_PATH without ES3, creating the file or truncating an
    /// existing one.
    /// </summary>
    private void WriteToFile(string fileName, string json)
    {
        string path = GetFilePath(fileName);
        using (StreamWriter sr = new StreamWriter(new FileStream(path, FileMode.Create)))
        {
            sr.Write(json);

        }
    }
    /// <summary>
    /// Builds the path from FILE_PATH plus "/Logs/" directly, not through GetFilePath. FileStream
    /// does not create folders, so the Logs folder must already exist. A log with the same name is
    /// overwritten.
    /// </summary>
    public static void WriteLog(string fileName, string log)
    {
        string path = GlobalValues.SYSTEM_PARAMETER.FILE_PATH + "/Logs/" + fileName;
        using (StreamWriter sr = new StreamWriter(new FileStream(path, FileMode.Create)))
        {
            sr.Write(log);

        }
    }
    /// <summary>
    /// Returns the file's whole text. When the file is absent it logs a warning and returns an
    /// empty string.
    /// </summary>
    public static string ReadFromFile(string fileName)
    {
        string path = GetFilePath(fileName);
        if (System.IO.File.Exists(path))
        {
            using (System.IO.StreamReader sr = new System.IO.StreamReader(path))
            {
                return sr.ReadToEnd();
            }
        }
        else
        {
            Debug.LogWarning("file not found");
            return "";
        }
    }
    /// <summary>
    /// Takes fileName without an extension. An ES3 .file wins and is read under a key equal to the
    /// last path segment up to its first dot, so "SaveFile/Save_2" reads key Save_2. Otherwise a
    /// plain .json is returned as raw text. If neither exists, a warning is logged and the result
    /// is an empty string.
    /// </summary>
    public static string MyLoadFile(string fileName)
    {
        string fileStr = "";
        string path = GetFilePath(fileName + ".file");
        if (System.IO.File.Exists(path))
        {
            string[] tmpPath = fileName.Split('/');

            fileStr = ES3.Load<string>(tmpPath[tmpPath.Length - 1].Split('.')[0], path, GlobalValues.GameValues.ESSettings);
        }
        else
        {
            if (System.IO.File.Exists(GetFilePath(fileName + ".json")))
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(GetFilePath(fileName + ".json")))
                {
                    fileStr = sr.ReadToEnd();
                    return fileStr;
                }
            }
            else
            {
                Debug.LogWarning("[" + fileName + "]file not found");
            }
        }

        return fileStr;
    }

    /// <summary>
    /// Joins FILE_PATH and fileName with no separator added, so any separator has to come from
    /// FILE_PATH or from fileName itself, as in "SaveFile/Save_0.file".
    /// </summary>
    public static string GetFilePath(string fileName)
    {
        return GlobalValues.SYSTEM_PARAMETER.FILE_PATH + fileName;
    }
}
