/*
 * Keeps the player's debuffs in step with the bug count. DebuffCheck maps Bugs to a level in
 * LEVEL_DEBUFF, then adds or removes random debuff indices in HasDebuffList until the list length
 * equals that level's count. It also starts or cancels the game-over countdown depending on
 * whether every debuff is held. Each list change is mirrored by an image under Group_Debuff: new
 * images go to the next slot, and removed images are destroyed only after their hide animation.
 * After a removal the remaining images slide back, and OnComplete realigns each image's sprite
 * with HasDebuffList by position, since each sprite name ends with its debuff index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Doozy.Engine.UI;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class DebuffHandle
{
    /// <summary>
    /// 依照Bug數量動態增加或減少Debuff
    /// </summary>
    public static void DebuffCheck()
    {
        // The value stays -1 when Bugs falls in no range, which gives a debuff count of 0.
        int T_DebuffIndex = -1;
        int T_DebuffLength = GlobalValues.DEBUFF_PARAMETER.LEVEL_DEBUFF.Count;

        System.Collections.Generic.List<int> T_Enforce_DebuffIndex = new System.Collections.Generic.List<int>();

        // T_Enforce_DebuffIndex collects every debuff index from 0 to n-1 as the candidate pool.
        // The level is the last range with Item1 <= Bugs < Item2, and the count is that position
        // plus one; for example, Bugs inside the third range gives a count of 3.
        for (int i = 0; i < T_DebuffLength; i++)
        {
            T_Enforce_DebuffIndex.Add(i);

            if (GlobalValues.GameValues.PlayerData.Bugs >= GlobalValues.DEBUFF_PARAMETER.LEVEL_DEBUFF[i].Item1
                && GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.DEBUFF_PARAMETER.LEVEL_DEBUFF[i].Item2)
            { T_DebuffIndex = i; }
        }

        int T_DebuffCount = T_DebuffIndex + 1;

        GlobalFuncs.SystemMsgAddWords("目前的Debuff個數:" + T_DebuffCount, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        //保留目前的debuff ICON，已有的debuff討論下去
        //debuff > hasdebuffcount，補足
        //debuff < hasdebuffcount,去除
        if (T_DebuffCount > 0)
        {
            if (T_DebuffCount > GlobalValues.GameValues.PlayerData.HasDebuffList.Count)
            {
                //去除那些目前已有的debuff
                T_Enforce_DebuffIndex = T_Enforce_DebuffIndex.Except(GlobalValues.GameValues.PlayerData.HasDebuffList).ToList();

                GlobalFuncs.SystemMsgAddWords("隨機新增Debuff,請看右邊的HasDebuffList", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                // Held indices were taken out of the pool just above, and each pick is removed
                // from the pool below, so no debuff is added twice. The number of picks is the
                // count minus the held number; for example, 3 - 1 gives 2 picks.
                int T_Debuff_ADD_Count = T_DebuffCount - GlobalValues.GameValues.PlayerData.HasDebuffList.Count;
                // In each pass the image is created before the index is appended. This matters
                // because addDebuffImage places the image at slot HasDebuffList.Count, the
                // position just past the held debuffs.
                for (int i = 0; i < T_Debuff_ADD_Count; i++)
                {
                    //產生隨機數取得debuff編號
                    int T_TargetIndex = Random.Range(0, T_Enforce_DebuffIndex.Count);
                    // Unity's integer Random.Range excludes its upper bound, so the pick is a
                    // valid pool index whenever the pool is not empty.
                    int T_DebuffIconIndex = T_Enforce_DebuffIndex[T_TargetIndex];
                    //剔除該debuff編號
                    T_Enforce_DebuffIndex.RemoveAt(T_TargetIndex);

                    //加入debuff圖案，另外個創一個副程式集中產生和UI動畫與管理
                    addDebuffImage(T_DebuffIconIndex);

                    //加入GlobalValues紀錄
                    GlobalValues.GameValues.PlayerData.HasDebuffList.Add(T_DebuffIconIndex);
                }
            }
            else if (T_DebuffCount < GlobalValues.GameValues.PlayerData.HasDebuffList.Count)
            {
                GlobalFuncs.SystemMsgAddWords("隨機刪除Debuff,請看右邊的HasDebuffList", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                //移除有的debuff，另外個創一個副程式集中產生和UI動畫與管理
                int T_Debuff_Subtract_Count = GlobalValues.GameValues.PlayerData.HasDebuffList.Count - T_DebuffCount;
                for (int i = 0; i < T_Debuff_Subtract_Count; i++)
                {
                    // Removes random held entries and starts the hide of the image at the same
                    // child position. That image is destroyed only when its animation ends, and
                    // OnComplete later restores the sprite-to-list pairing.
                    int T_TargetIndex = Random.Range(0, GlobalValues.GameValues.PlayerData.HasDebuffList.Count);
                    removeDebuffImage(T_TargetIndex);
                    GlobalValues.GameValues.PlayerData.HasDebuffList.RemoveAt(T_TargetIndex);
                }
            }
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("Debuff全清空,請看右邊的HasDebuffList", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // Every image starts hiding before the list is cleared.
            for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasDebuffList.Count; i++)
            {
                removeDebuffImage(i);
            }

            GlobalValues.GameValues.PlayerData.HasDebuffList.Clear();
        }

        //Debuff計算倒數是否要GameOver
        if (GlobalValues.GameValues.PlayerData.HasDebuffList.Count >= T_DebuffLength)
        {
            GlobalFuncs.SystemMsgAddWords("Debuff全滿開始要啟動倒數GameOver:\n" + GlobalValues.DEBUFF_PARAMETER.GAMEOVER_TURN + "回合", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // -1 means no countdown is running. An active countdown is not restarted by later
            // checks while all debuffs stay held.
            if (GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown == -1)
            {
                GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown = GlobalValues.DEBUFF_PARAMETER.GAMEOVER_TURN;
            }
        }
        else
        {
            // Falling below the full set cancels a running countdown.
            if (GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown != -1)
            {
                GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown = -1;
            }
        }

        GlobalFuncs.CheckJobBtn();
    }

    private static void addDebuffImage(int imageNumber)
    {
        addDebuffImagePosition(imageNumber, GlobalValues.GameValues.PlayerData.HasDebuffList.Count);
    }
    /// <summary>
    /// x is IMG_0_POS.x plus positionIndex times IMG_ADD_DISTANCE, so slot 2 sits two distances
    /// along x from slot 0. y comes from IMG_0_POS.y.
    /// </summary>
    public static void addDebuffImagePosition(int imageNumber, int positionIndex)
    {
        // Both resource dictionaries are looked up with lowercased keys, and the sprite key ends
        // with the debuff index.
        GameObject T_Image = GameObject.Instantiate(GlobalValues.GameObjs.PrefabResLoadDic["Debuff_Image".ToLower()]);
        T_Image.GetComponentInChildren<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic["Debuff_".ToLower() + imageNumber];

        //用canvas做的(會因為解析度不同而有所偏差)
        T_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(GlobalValues.DEBUFF_PARAMETER.IMG_0_POS.x + positionIndex * GlobalValues.DEBUFF_PARAMETER.IMG_ADD_DISTANCE, GlobalValues.DEBUFF_PARAMETER.IMG_0_POS.y);

        //用Doozy.Engine.UI.UIView外加行為
        T_Image.transform.SetParent(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform, false);

        // Parenting with worldPositionStays false keeps the anchoredPosition set above. When the
        // show animation finishes, every child is placed again by its sibling order, which closes
        // any gaps left by removals.
        T_Image.GetComponentInChildren<UIView>().ShowBehavior.OnFinished.Action = delegate
        {
            //重新遞增設定位置
            int T_TargetRectCount = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.childCount;
            for (int i = 0; i < T_TargetRectCount; i++)
            {
                GameObject T_EachImage = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.GetChild(i).gameObject;
                T_EachImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(GlobalValues.DEBUFF_PARAMETER.IMG_0_POS.x + i * GlobalValues.DEBUFF_PARAMETER.IMG_ADD_DISTANCE, GlobalValues.DEBUFF_PARAMETER.IMG_0_POS.y);
            }
        };
    }

    /// <summary>
    /// This only starts the removal. The child at index is hidden, and the destroy and relayout
    /// happen in the callback after the hide animation ends.
    /// </summary>
    private static void removeDebuffImage(int index)
    {
        //抓debuff效果圖片的位置，設定其他位置控制來源
        Transform T_DebuffImageTransform = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.GetChild(index);
        UIView T_Target = T_DebuffImageTransform.GetComponentInChildren<UIView>();
        // The callback is assigned before Hide is called below, so it is already in place when the
        // animation finishes.
        T_Target.HideBehavior.OnFinished.Action = delegate
        {
            //消失以後，摧毀Debuff圖片
            GameObject.Destroy(T_DebuffImageTransform.gameObject);

            //將其後其他的Debuff圖片遞增設定位置
            UnityAction action = ()=> {

                int T_DebuffImageCount = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.childCount;
                Tweener[] T_Tweeners = new Tweener[T_DebuffImageCount];
                for (int i = 0; i < T_DebuffImageCount; i++)
                {
                    // Each remaining image tweens to the slot for its sibling index over
                    // IMG_REMOVE_DURATION. Each tween calls OnComplete when it ends, so OnComplete
                    // runs once per remaining image.
                    T_Tweeners[i] = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(GlobalValues.DEBUFF_PARAMETER.IMG_0_POS.x + GlobalValues.DEBUFF_PARAMETER.IMG_ADD_DISTANCE * i, GlobalValues.DEBUFF_PARAMETER.IMG_0_POS.y, GlobalValues.DEBUFF_PARAMETER.IMG_0_POS.z), GlobalValues.DEBUFF_PARAMETER.IMG_REMOVE_DURATION,false);
                    T_Tweeners[i].OnComplete(OnComplete);
                }
            };

            // The relayout is passed to RunMyCoroutine with 0.5f instead of running at once.
            // Destroy only takes effect at the end of the frame, so an immediate childCount would
            // still include the removed image.
            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff], action, 0.5f);
        };
        // Starts the animated hide rather than an instant one; the callback above runs when the
        // animation finishes.
        T_Target.Hide(false);
    }

    /// <summary>
    /// DebuffImage已產生之後,把剩餘DebuffImage的SPR、MYDEBUFFID和GameValues.HasDebuffList中的相同debuffid的值再對齊
    /// </summary>
    private static void OnComplete()
    {
        // Images past the list length are destroyed. For each other image, the trailing number of
        // its sprite name is compared with the list entry at the same position (debuff_3 gives 3),
        // and the sprite is swapped when they differ.
        int T_DebuffTargetImageCount = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.childCount;
        for (int i = 0; i < T_DebuffTargetImageCount; i++)
        {
            GameObject T_TargetDebuffImage = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.GetChild(i).gameObject;

            //已超出目前debuff持有量的就直接破壞debuff
            if (i >= GlobalValues.GameValues.PlayerData.HasDebuffList.Count)
            {
                GameObject.Destroy(T_TargetDebuffImage);
            }
            else
            {
                //檢查是否要與圖片編號相對應
                string[] T_DebuffSpriteNameSplit = T_TargetDebuffImage.GetComponentInChildren<Image>().sprite.name.Split('_');
                // int.Parse throws if a sprite name does not end in a number after its last
                // underscore.
                int ImageIndex = int.Parse(T_DebuffSpriteNameSplit[T_DebuffSpriteNameSplit.Length - 1]);
                if (ImageIndex != GlobalValues.GameValues.PlayerData.HasDebuffList[i])//object(每個gameobject效果圖物件)的狀態和數量都不會和container連動
                {
                    //更換到對應的ID圖片
                    T_TargetDebuffImage.GetComponentInChildren<Image>().sprite =
                    GlobalValues.GameObjs.SprResLoadDic[("Debuff_" + GlobalValues.GameValues.PlayerData.HasDebuffList[i]).ToLower()];
                }
            }
        }


        //目前已有的debuff比debuff效果圖片的數量大，就在帶new的debuff特效出來
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasDebuffList.Count; i++)
        {
            // An image is added only when exactly one is missing. addDebuffImage parents the new
            // image at once, so later passes see equal counts and add nothing more.
            int T_DebuffTargetImageCount2 = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.childCount;
            if (T_DebuffTargetImageCount2 < GlobalValues.GameValues.PlayerData.HasDebuffList.Count && T_DebuffTargetImageCount2 == (GlobalValues.GameValues.PlayerData.HasDebuffList.Count - 1))
            {
                addDebuffImage(GlobalValues.GameValues.PlayerData.HasDebuffList[i]);
            }
        }
    }
}
