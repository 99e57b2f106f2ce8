/*
 * Keeps one object's font and font size per language name from
 * GlobalValues.SETTING_PARAMETER.LanguageTypeArr, where a size of -1 means the object keeps its
 * own size. On Awake it pads both dictionaries with missing languages, then reports any language
 * still absent, then checks that the sizes are either all -1 or all set. Problems are only logged,
 * and the padding is the only change made.
 */
using TMPro;
using UnityEngine;

public class CustomFont : MyMonoBehaviour
{
    /// <summary>
    /// 每一種語言的字型設定
    /// </summary>
    [SerializeField]
    public GlobalValues.GameObjs.FontDictClass FontDict = new GlobalValues.GameObjs.FontDictClass()
    {
        {GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0]/*"TW"*/,null },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1]/*"English"*/,null },
        { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2]/*"JP"*/,null }
    };
    /// <summary>
    /// 每一種語言的字型大小設定 -1代表使用原本字型大小
    /// </summary>
    [SerializeField]
    public GlobalValues.GameObjs.FontSizeDictClass FontSizeDict = new GlobalValues.GameObjs.FontSizeDictClass()
    {
        {GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0]/*"TW"*/,-1 },
        {GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1]/*"English"*/,-1 },
        {GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2]/*"JP"*/,-1 }
    };
    /// <summary>
    /// The steps run in this order so the presence check sees the padded dictionaries and the size
    /// check also counts the -1 entries that the padding added.
    /// </summary>
    private void Awake()
    {
        // 判定每一個物件字型設定的語言字串數量
        if (FontDict.Count != GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length &&
            GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length > FontDict.Count)
        {
            // The lists are padded by language: each language string that is not yet a key is
            // added, whatever the order of the existing keys. For example, with 3 entries and 5
            // languages, the two missing languages are added.
            for (int i = 0; i < GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length; i++)
            {
                // Languages already present as keys are kept as they are.
                if (FontDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false)
                    FontDict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]/*語言字串*/, null/*字型*/);
            }
        }
        // Sizes are padded the same way, and each added language gets -1 so it keeps the original
        // size.
        if (FontSizeDict.Count != GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length &&
            GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length > FontSizeDict.Count)
        {
            for (int i = 0; i < GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length; i++)
            {
                if (FontSizeDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false)
                    FontSizeDict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]/*語言字串*/, -1/*字型大小*/);
            }
        }
        // 檢查每一個字型設定跟所有的語言確定是否有存在

        for (int i = 0; i < GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length; i++)
        {
            // Each missing language is logged once per dictionary, and transform.name identifies
            // the object.
            if (FontDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false)
            {
                Debug.LogError(transform.name + " FontDict:語言[" + GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i] + "]在此物件的[" + GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i] + "]語言可能有動到,字串和GlobalValues.SETTING_PARAMETER不一樣");
            }
            if (FontSizeDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false)
            {
                Debug.LogError(transform.name + " FontSizeDict:語言[" + GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i] + "]在此物件的[" + GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i] + "]語言可能有動到,字串和GlobalValues.SETTING_PARAMETER不一樣");
            }
        }

        // 當字型大小使用其中的語言有設定,但其他沒有設定時
        int UsedSizeNum = 0;
        // Counts the languages that have an explicit size.
        foreach (var item in FontSizeDict)
        {
            if (item.Value != -1)
            {

                UsedSizeNum++;
            }
        }
        // Mixed settings are rejected. With sizes {TW: 30, English: -1, JP: -1}, UsedSizeNum is 1,
        // so each of the two -1 entries logs its own error. All -1 or none -1 passes silently.
        if (UsedSizeNum >= 1)
        {
            foreach (var item in FontSizeDict)
            {
                if (item.Value == -1)
                {
                    Debug.LogError(transform.name + ":這物件所有的FontSize都要有設定,不然會變不回來");
                }
            }
        }

    }
}
