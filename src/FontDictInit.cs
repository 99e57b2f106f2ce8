/*
 * Supplies game-wide text defaults: one font per language, plus per-language sizes for AVG
 * dialogue, Aino speech bubbles and tutorial text. On Awake it logs any size dictionary whose
 * entry count differs from the language count and any language with no font key. It then copies
 * each default size into the matching GlobalValues.GameValues dictionary and finally sets
 * GlobalValues.GameObjs.FontDict to this component's font dictionary.
 */
using TMPro;
using UnityEngine;

public class FontDictInit : MyMonoBehaviour
{
    /// <summary>
    /// 無設定多語言Mode時用的字型
    /// </summary>
    public GlobalValues.GameObjs.FontDictClass FontDict = new GlobalValues.GameObjs.FontDictClass()
    {
        {GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0]/*"TW"*/,null },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1]/*"English"*/,null },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2]/*"JP"*/,null }
    };
    /// <summary>
    /// The default is 40 for every language, and the trailing note gives 10 to 40 as the range.
    /// </summary>
    public GlobalValues.GameObjs.FontSizeDictClass AVGFontSize = new GlobalValues.GameObjs.FontSizeDictClass()
    {
        {GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0]/*"TW"*/,40 },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1]/*"English"*/,40 },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2]/*"JP"*/,40 }
    };//AVG對話中的文本的大小資訊10~40
    
    
    public GlobalValues.GameObjs.FontSizeDictClass AinoTalkFontSize = new GlobalValues.GameObjs.FontSizeDictClass()
    {
        {GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0]/*"TW"*/,28 },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1]/*"English"*/,28 },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2]/*"JP"*/,28 }
    };//Aino對話氣泡中的文本的大小資訊20~30
    public GlobalValues.GameObjs.FontSizeDictClass TutorialFontSize = new GlobalValues.GameObjs.FontSizeDictClass()
    {
        {GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0]/*"TW"*/,45 },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1]/*"English"*/,45 },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2]/*"JP"*/,45 }
    };//教學中的文本的大小資訊推薦40~55
    /// <summary>
    /// These size checks compare counts only. A dictionary with three entries where one key is
    /// misspelled passes here, yet the lookups below use the real language name as the key.
    /// </summary>
    private void Awake()
    {
        if (AVGFontSize.Count != GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length)
        {
            Debug.LogError("AVGFontSize AVG對話字的大小設定沒有每個語言的設定");
        }
        if (AinoTalkFontSize.Count != GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length)
        {
            Debug.LogError("AinoTalkFontSize 對話字的大小設定沒有每個語言的設定");
        }
        if (TutorialFontSize.Count != GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length)
        {
            Debug.LogError("Tutorial對話字的大小設定沒有每個語言的設定");
        }
        for (int i = 0; i < GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length; i++)
        {
            if (FontDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false)
            {
                Debug.LogError($"語言[{GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]}]需要有字型");
            }
            // Sizes are added only for languages not yet in the global dictionaries. Values
            // already stored there, for example by an earlier FontDictInit, are kept rather than
            // overwritten.
            if (GlobalValues.GameValues.AVGTalkSizeDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false)
            {
                GlobalValues.GameValues.AVGTalkSizeDict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i], AVGFontSize[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]]);
            }
            if (GlobalValues.GameValues.AinoTalkSizeDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false)
            {
                GlobalValues.GameValues.AinoTalkSizeDict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i], AinoTalkFontSize[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]]);
            }
            if (GlobalValues.GameValues.TutorialSizeDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false)
            {
                GlobalValues.GameValues.TutorialSizeDict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i], TutorialFontSize[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]]);
            }
        }
        // Unlike the sizes, this is a plain assignment that replaces whatever was there. If
        // several instances wake, the last one's fonts win while the first one's sizes stay.
        GlobalValues.GameObjs.FontDict = FontDict;
    }
}
