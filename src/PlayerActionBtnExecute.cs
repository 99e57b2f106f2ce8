using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 用來操作該按鈕接下來要執行的事情
/// </summary>
public class PlayerActionBtnExecute
{
    /// <summary>
    /// 關掉按鈕的互動
    /// </summary>
    /// <param name="btnObj">設定的按紐</param>
    public void SetBtnExecuteOff(GameObject btnObj)
    {
        // Only disables interaction. Nothing is re-enabled here.
        btnObj.GetComponent<Button>().interactable = false;
    }
}
