/*
 * Toggle helpers for button groups in which the chosen button is disabled and the others are
 * enabled. The first overload works on siblings under one parent. The second works on an explicit
 * array with optional paging. BtnCommonFuncMono wires the sibling form to its own object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GlobalValues;

#region Btn共用Func
public class BtnCommonFunc {

    public void Toggle(GameObject gameObj, Transform gameTra)
    {
        // Every sibling under the parent is expected to carry a Button component.
        int rootTraIndex = gameTra.GetSiblingIndex();
        Transform rootTra = gameTra.parent;
        int rootTraChildCount = rootTra.childCount;

        for (int i = 0; i < rootTraChildCount; i++)
        {
            if (i == rootTraIndex)
            {
                gameObj.GetComponent<Button>().interactable = false;
            }
            else
            {
                rootTra.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// A nowPage of -1 means no paging; otherwise pages count from 1 and realDataCounts is the
    /// number of data items.
    /// </summary>
    public void Toggle(GameObject[] btnsArr, int thisBtnIndex, int nowPage=-1, int realDataCounts=0)
    {

        for (int i = 0, ilen = btnsArr.Length; i < ilen; i++)
        {
            if (i == thisBtnIndex)
            {
                btnsArr[i].GetComponent<Button>().interactable = false;
            }
            else
            {
                if (nowPage == -1)
                {
                    btnsArr[i].GetComponent<Button>().interactable = true;
                }
                else
                {
                    // Slot i on page nowPage shows item (nowPage-1)*length+i. For example, 5
                    // buttons on page 3 with 12 items map to items 10 to 14, so slots 0 and 1 are
                    // enabled and slots 2 to 4 keep their previous state.
                    if (((nowPage - 1) * ilen + i) < realDataCounts)
                    {
                        btnsArr[i].GetComponent<Button>().interactable = true;
                    }
                }
            }
        }
    }
}
#endregion

#region Btn共用Func繼承自MonoBehaviour
public class BtnCommonFuncMono : MyMonoBehaviour {
    private BtnCommonFunc btnFunc = new BtnCommonFunc();

    public void Toggle()
    {
        btnFunc.Toggle(CachedGameObject(), CachedTransform());
    }
}
#endregion
