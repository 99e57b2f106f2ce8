/*
 * Static helpers over the game's shared state in GlobalValues.GameValues and
 * GlobalValues.GameObjs. They cover reflection copying and text dumps, delayed coroutines,
 * Addressables loading, PlayerPrefs settings, Soundy volume and fades, equipment swapping on the
 * robot, and parsing of quest, AVG and achievement conditions. LoadAddressableListRes fills
 * name-keyed dictionaries and pushes each load handle into GameObjs.LoadTaskList, which
 * AddressableLoading polls until every handle is done. Delayed and fading work runs on a
 * ForMyCoroutine component added on demand to a chosen GameObject, so StopMyAllCoroutine cancels
 * only work started through these helpers. Resource lookups here use lowercased names, matching
 * the keys the loader writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GlobalValues;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using TMPro;
using DG.Tweening;
using UnityEngine.Localization;
using Doozy.Engine;
using Doozy.Engine.Nody;
using Doozy.Engine.Soundy;
using Doozy.Engine.UI;
using UnityEngine.Video;
using Steamworks;

public static class GlobalFuncs
{
    /// <summary>
    /// Scrolls the system message view to its bottom, since a vertical normalized position of 0 is
    /// the lower end of a ScrollRect; SystemMsgAddWords schedules it through RunMyCoroutine after
    /// appending text.
    /// </summary>
    static UnityAction systemMsgAddWordsAction = delegate
    {
        GlobalValues.GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().verticalNormalizedPosition = 0f;
    };

    public static UnityAction TimeAnimeEndHandle;

    public static UnityAction BeforeAVGEndHandle;


    /// <summary>
    /// Empty component used only as a coroutine host, because a static class cannot start
    /// coroutines itself. StopAllCoroutines acts per component, so stopping this host cancels only
    /// work started through these helpers and leaves other scripts on the same GameObject running.
    /// </summary>
    private class ForMyCoroutine : MyMonoBehaviour
    {
    }

    /// <summary>
    /// 自訂浮點數的捨棄位數
    /// </summary>
    /// <param name="value1">需要捨去位數的浮點數</param>
    /// <param name="value2">要捨去的小數第幾位</param>
    public static float ToDecimalPlace(float value1, int value2)
    {
        // Rounds by scaling with 10^value2, rounding to a whole number and scaling back: 3.14159
        // with 2 becomes 314.159, then 314, then 3.14. A negative value2 rounds to tens or
        // hundreds instead, so 1234 with -1 gives 1230. Float precision still limits the digits
        // that survive.
        float num = Mathf.Pow(10f, value2);
        return Mathf.Round(value1 * num) / num;
    }

    /// <summary>
    /// Extension method: "abc" becomes "Abc" and the rest keeps its case. Null and empty input are
    /// rejected before any indexing, so callers get an argument exception rather than an index
    /// error.
    /// </summary>
    public static string FirstCharToUpper(this string input)
    {
        if (input == null)
            throw new ArgumentNullException("input");
        if (input.Length <= 0)
            throw new ArgumentException("input cannot be empty", "input");
        return input.First().ToString().ToUpper() + input.Substring(1);
    }

    /// <summary>
    /// Resolves a dotted reference of the form GlobalValues.GeneralValues.Name to the string held
    /// in that static field of GeneralValues, read through reflection; any other input comes back
    /// unchanged. The named field must exist and hold a string, or the lookup or the cast throws.
    /// </summary>
    public static string FindGlobalValues(string inputStr)
    {
        string result = inputStr;

        string[] strArr = inputStr.Split('.');
        if (strArr[0] == "GlobalValues" && strArr[1] == "GeneralValues")
        {
            // The field is static, so GetValue ignores its argument and the FieldInfo passed in
            // has no effect on the result.
            result = (string)typeof(GlobalValues.GeneralValues).GetField(strArr[2]).GetValue(typeof(GlobalValues.GeneralValues).GetField(strArr[2]));
        }

        return result;
    }

    /// <summary>
    /// Runs action once after delay seconds on a host component, which is added to gameObj when
    /// missing. When gameObj is inactive in the hierarchy nothing is started and the action never
    /// runs, since Unity cannot run coroutines on inactive objects.
    /// </summary>
    public static void RunMyCoroutine(GameObject gameObj, UnityAction action, float delay)
    {
        ForMyCoroutine tmpObj = gameObj.GetComponent<ForMyCoroutine>();
        if (tmpObj == null)
        {
            tmpObj = gameObj.AddComponent<ForMyCoroutine>();
        }

        if (gameObj.activeInHierarchy)
        {
            tmpObj.StartCoroutine(MyCoroutine(action, delay));
        }
    }

    /// <summary>
    /// Cancels every pending delayed action and fade started on gameObj through these helpers; an
    /// object without the host component is left untouched.
    /// </summary>
    public static void StopMyAllCoroutine(GameObject gameObj)
    {
        ForMyCoroutine tmpObj = gameObj.GetComponent<ForMyCoroutine>();
        if (tmpObj != null)
        {
            tmpObj.StopAllCoroutines();
        }
    }

    /// <summary>
    /// Stops the coroutine that was started with this exact IEnumerator instance on the host
    /// component; objects without the host are ignored.
    /// </summary>
    public static void StopMyCoroutine(GameObject gameObj, IEnumerator routine)
    {
        ForMyCoroutine tmpObj = gameObj.GetComponent<ForMyCoroutine>();
        if (tmpObj != null)
        {
            tmpObj.StopCoroutine(routine);
        }
    }

    /// <summary>
    /// The string overload stops only coroutines that were started by method name, so it does not
    /// cancel the IEnumerator-based work that RunMyCoroutine and PlayAudio start.
    /// </summary>
    public static void StopMyCoroutine(GameObject gameObj, string routine)
    {
        ForMyCoroutine tmpObj = gameObj.GetComponent<ForMyCoroutine>();
        if (tmpObj != null)
        {
            tmpObj.StopCoroutine(routine);
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so with Time.timeScale at 0 the action is held back
    /// until time runs again.
    /// </summary>
    private static IEnumerator MyCoroutine(UnityAction action, float delay)
    {
        yield return new WaitForSeconds(delay);

        action();
    }

    /// <summary>
    /// Builds a new T through its parameterless constructor, then copies every public property and
    /// afterwards every public field from cloneObj. Values are assigned as they are, so
    /// reference-typed members end up shared between the original and the copy. T needs a public
    /// parameterless constructor and every public property must have a setter, or SetValue throws.
    /// </summary>
    public static T Clone<T>(T cloneObj)
    {
        //使用无参构造函数创造T对象
        T retval = (T)Activator.CreateInstance(typeof(T));

        MemberInfo[] tmp = cloneObj.GetType().GetProperties();
        RunAllClassVar(tmp, ref retval, cloneObj);
        tmp = cloneObj.GetType().GetFields();
        RunAllClassVar(tmp, ref retval, cloneObj);

        return retval;
    }

    /// <summary>
    /// Copies one member kind per call: infoArr holds either only properties or only fields, so the
    /// first element's MemberType decides which cast and SetValue path the whole loop takes. The
    /// casts work because GetFields and GetProperties return arrays whose runtime types really are
    /// FieldInfo[] and PropertyInfo[]. Targets are looked up again by index on cloneObj's type, the
    /// same type infoArr came from.
    /// </summary>
    private static void RunAllClassVar<T>(MemberInfo[] infoArr, ref T sourceObj,T cloneObj)
    {
        int infoLength = 0;
        // An empty array means the type has no public members of this kind, so there is nothing to
        // copy.
        if (infoArr.Length == 0) { return; }
        if (infoArr[0].MemberType == MemberTypes.Field) { infoLength = ((FieldInfo[])infoArr).Length; }
        if (infoArr[0].MemberType == MemberTypes.Property) { infoLength = ((PropertyInfo[])infoArr).Length; }
        for (int i = 0; i < infoLength; i++)
        {
            if (infoArr[0].MemberType == MemberTypes.Field)
            {
                // sourceObj is the new object being filled and cloneObj the original being read;
                // the parameter names run opposite to those roles.
                cloneObj.GetType().GetFields()[i].SetValue(sourceObj, ((FieldInfo[])infoArr)[i].GetValue(cloneObj));
            }
            if (infoArr[0].MemberType == MemberTypes.Property)
            {
                cloneObj.GetType().GetProperties()[i].SetValue(sourceObj, ((PropertyInfo[])infoArr)[i].GetValue(cloneObj));
            }
        }
    }

    /// <summary>
    /// 算Addressable讀取的進度
    /// </summary>
    /// <param name="asyncOperation"></param>
    public static float CalculatePercentComplete(AsyncOperationHandle asyncOperation)
    {
        // Averages PercentComplete over the operation's dependency handles, so each dependency
        // counts equally whatever its size: three dependencies at 1.0, 0.5 and 0 give 0.5.
        List<AsyncOperationHandle> deps = new List<AsyncOperationHandle>();
        asyncOperation.GetDependencies(deps);
        float val = 0.0f;
        foreach (AsyncOperationHandle dep in deps)
        {
            val += dep.PercentComplete;
        }
        val /= deps.Count;
        return val;
    }

    /// <summary>
    /// 用來共用的讀取Addressable裡的資料
    /// </summary>
    /// <typeparam name="T">要讀取的物件型態</typeparam>
    /// <param name="setObj">要塞到那個字典裡</param>
    /// <param name="addressName">讀取的Addressable名字</param>
    public static async void LoadAddressableListRes<T>(Dictionary<string, T> setObj, string addressName)
    {
        // Loads every asset of type T under an Addressables key or label into setObj, keyed by
        // lowercased asset name, but only while setObj is still empty, so a second call on a
        // filled dictionary does nothing. The method is async void: it returns to the caller at
        // the first await, and the dictionary fills later inside the Completed callback.
        // Completion is visible through GameObjs.LoadTaskList, which AddressableLoading polls.
        if (setObj.Count == 0)
        {
            // Completion callback: each loaded asset's name is read by casting it to the concrete
            // Unity type that matches T, then the asset is stored under the lowercased name. An
            // invalid handle adds nothing.
            Action<AsyncOperationHandle<IList<T>>> myAction = delegate (AsyncOperationHandle<IList<T>> obj)
            {
                if (obj.IsValid())
                {
                    int resCount = (obj.Result).Count;
                    for (int i = 0; i < resCount; i++)
                    {
                        string objName = "";
                        if (typeof(T) == typeof(Sprite))
                        {
                            objName = ((obj.Result[i] as Sprite) as UnityEngine.Object).name;
                        }
                        if (typeof(T) == typeof(GameObject))
                        {
                            objName = ((obj.Result[i] as GameObject) as UnityEngine.Object).name;
                        }
                        if (typeof(T) == typeof(DialogueDatabase))
                        {
                            objName = ((obj.Result[i] as DialogueDatabase) as UnityEngine.Object).name;
                        }
                        if (typeof(T) == typeof(PixelCrushers.TextTable))
                        {
                            objName = ((obj.Result[i] as PixelCrushers.TextTable) as UnityEngine.Object).name;
                        }
                        if (typeof(T) == typeof(TextAsset))
                        {
                            objName = ((obj.Result[i] as TextAsset) as UnityEngine.Object).name;
                        }
                        if (typeof(T) == typeof(AudioClip))
                        {
                            objName = ((obj.Result[i] as AudioClip) as UnityEngine.Object).name;
                        }
                        if (typeof(T) == typeof(Material))
                        {
                            objName = ((obj.Result[i] as Material) as UnityEngine.Object).name;
                        }
                        // Names are compared lowercased, so Icon and icon count as the same key;
                        // the first asset loaded keeps the entry and later ones are only logged.
                        if (setObj.ContainsKey(objName.ToLower()))
                        {
                            Debug.Log("Type:[" + typeof(T).Name + "]:Dictionary有重複的key:" + objName.ToLower());
                        }
                        else
                        {
                            setObj.Add(objName.ToLower(), obj.Result[i]);
                        }
                    }
                }
            };

            // Resource locations are looked up first so that an address with nothing behind it is
            // detected before any load starts; only a non-empty result triggers LoadAssetsAsync.
            AsyncOperationHandle<IList<IResourceLocation>> handle = Addressables.LoadResourceLocationsAsync(addressName);
            await handle.Task;
            // For the HImage address the location count also sets GameValues.IsR18: true when at
            // least one location exists, false when none does.
            if (handle.Result.Count != 0)
            {

                //如果R18圖讀取成功，則順便設定遊戲裡的R18資料有效
                if(addressName == "HImage")
                {
                    GlobalValues.GameValues.IsR18 = true;
                }

                // The null per-asset callback means naming happens only in myAction once the whole
                // batch completes. The handle goes into the shared LoadTaskList so
                // AddressableLoading can wait on it.
                AsyncOperationHandle<IList<T>> ao = Addressables.LoadAssetsAsync<T>(addressName, null);
                ao.Completed += myAction;
                GlobalValues.GameObjs.LoadTaskList.Add(ao);
            }
            else
            {
                //如果R18讀取失敗則順便設定成沒有關係ㄎㄎ
                if (addressName == "HImage")
                {
                    GlobalValues.GameValues.IsR18 = false;
                }
            }
        }

    }

    /// <summary>
    /// 等Addressable讀取完成 讓頭位圖有辦法吃到讀取完的image資料
    /// </summary>
    /// <returns></returns>
    public static IEnumerator AddressableLoading()
    {
        // Coroutine that waits, after an initial 0.1 second pause, until every handle in
        // GameObjs.LoadTaskList reports IsDone, checking once per frame. Each pass also writes a
        // combined progress value into GameValues.LoadingPercent and logs it.
        yield return new WaitForSeconds(0.1f);

        bool isAddressableLoaded= false;
        while (!isAddressableLoaded)
        {
            // A fresh flag array is built each pass from the current list length, so handles added
            // while this coroutine runs are counted from the next frame on.
            bool[] isTaskDoneArr = new bool[GlobalValues.GameObjs.LoadTaskList.Count];
            for (int i = 0; i < GlobalValues.GameObjs.LoadTaskList.Count; i++)
            {
                // Progress is the first handle's percent divided by 1.1, multiplied by every later
                // handle's percent. Two handles at 0.5 and 0.8 give 0.5 / 1.1 × 0.8 ≈ 0.36, and
                // with every handle at 1 the value tops out at about 0.91.
                if (i == 0)
                {
                    GlobalValues.GameValues.LoadingPercent = (GlobalValues.GameObjs.LoadTaskList[i].PercentComplete / 1.1f);
                }
                else
                {
                    GlobalValues.GameValues.LoadingPercent *= (GlobalValues.GameObjs.LoadTaskList[i].PercentComplete);
                }
                
                if (GlobalValues.GameObjs.LoadTaskList[i].IsDone)
                {
                    isTaskDoneArr[i] = true;
                }
                else
                {
                    isTaskDoneArr[i] = false;
                }
            }

            Debug.Log(GlobalValues.GameValues.LoadingPercent);

            //假如全部陣列裡的都是true及讀取完成 ，則isAddressableLoaded就評斷true

            for (int i = 0; i < isTaskDoneArr.Length; i++)
            {
                // The scan breaks at the first unfinished handle, and the flag is set only on
                // reaching the last index with that handle done, so all handles must be done
                // within the same pass.
                if (isTaskDoneArr[i] == false)
                {
                    break;
                }

                if (i == isTaskDoneArr.Length - 1 && isTaskDoneArr[i])
                {
                    isAddressableLoaded = true;
                }
            }
                

            // Yielding null resumes on the next frame, so the whole check repeats once per frame.
            yield return null;
        }

    }

    /// <summary>
    /// Linear search returning the first element whose ID matches, or null. On a miss with
    /// isNotFindShowError true, a red error block naming the ID is posted to the system message
    /// panel; the caller still receives null and has to handle it.
    /// </summary>
    public static DataParent IDFindData(int ID,DataParent[] datasArr,bool isNotFindShowError = true)
    {
        DataParent tmpCopiedDatas = null;
        //找索引
        int tmpLength = datasArr.Length;

        for (int i = 0; i < tmpLength; i++)
        {
            if (datasArr[i].ID == ID)
            {
                tmpCopiedDatas = datasArr[i];
                break;
            }
        }
        if(tmpCopiedDatas == null & isNotFindShowError)
        {
            SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" +
                "您的資料中有找不到的ID:" + ID + "\n" +
                "*****Error*****</color></i>");
        }
        return tmpCopiedDatas;
    }

    /// <summary>
    /// Takes the equipment category from the second decimal digit of ID: 41000 gives digit 1, the
    /// enum member at index 1. A digit at or beyond the enum's member count is logged as an error
    /// and HEAD is returned. ID needs at least two digits, or Substring throws.
    /// </summary>
    public static GlobalValues.GAME_PARAMETER.EquipmentType_ENUM CheckEquipmentType(int ID)
    {
        GlobalValues.GAME_PARAMETER.EquipmentType_ENUM result = GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD;

        //用第二位去裝備種類
        int eqType = int.Parse(ID.ToString().Substring(1, 1));

        if(eqType>= Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length)
        {
            Debug.LogError("傳了超過該有的裝備種類數值,傳了裝備種類第2碼為:"+ eqType);
        }
        else
        {
            result = (GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)Enum.ToObject(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM),eqType);
        }

        

        return result;
    }

    /// <summary>
    /// Disables btnObj's Button when the action would run past the day's slots, using the limit
    /// ACTION_TIME_STATE_ARR.Length + 1. With four slots and ActionTimeNow 3, a cost of 3 gives 6
    /// &gt; 5 and disables it, while a cost of 2 gives 5 and passes. The method never sets
    /// interactable back to true.
    /// </summary>
    public static void CheckPlayerActionBtnExecute(int costTime , GameObject btnObj)
    {
        //判斷有沒有消耗時間大於數值
        if (costTime + GlobalValues.GameValues.PlayerData.ActionTimeNow > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
        {
            SystemMsgAddWords("<i><color='#ff0000'>*****Warnning*****\n此活動至少會消耗"+ costTime + "時間,\n所以目前時間不夠執行唷~\n*****Warnning*****</color></i>");
            btnObj.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// 取得玩家不重複的技能list
    /// </summary>
    /// <param name="playerData"></param>
    /// <returns></returns>
    public static List<int> GetNoRepeatPlayerSkillList(PlayerData playerData)
    {
        // Returns the skills in first-seen order with repeats dropped: [3, 1, 3, 2] becomes [3, 1,
        // 2]. Contains scans the growing result, so the cost rises with the square of the list
        // length.
        List<int> retVal = new List<int>();

        int tmpListCount = playerData.HasSkillList.Count;
        for (int i = 0; i < tmpListCount; i++)
        {
            //如果最後回傳的list沒有該技能則塞進去
            if(!retVal.Contains(playerData.HasSkillList[i]))
            {
                retVal.Add(playerData.HasSkillList[i]);
            }
        }

        return retVal;
    }

    /// <summary>
    /// True only when the runtime type is a constructed List&lt;T&gt; itself; an array, or a class
    /// deriving from List&lt;T&gt;, gives false because its type is either not generic or has
    /// another generic definition. Null gives false.
    /// </summary>
    public static bool IsList(object o)
    {
        if (o == null) return false;
        return o is IList &&
               o.GetType().IsGenericType &&
               o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>));
    }

    /// <summary>
    /// Same test as IsList for Dictionary&lt;TKey, TValue&gt;: only that exact generic type passes,
    /// and null gives false.
    /// </summary>
    public static bool IsDictionary(object o)
    {
        if (o == null) return false;
        return o is IDictionary &&
               o.GetType().IsGenericType &&
               o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(Dictionary<,>));
    }

    /// <summary>
    /// 返回主選單畫面
    /// </summary>
    public static void ReturnMainPanel()
    {
        //當沒有找到目前主選單用的NodeGraph Controller時則重新Get
        if (GlobalValues.GameValues.DoozyMainGameCtrl == null)
        {
            // The graph controller is fetched by its name only while the cached reference is null,
            // then kept in GameValues.DoozyMainGameCtrl for later calls.
            GlobalValues.GameValues.DoozyMainGameCtrl = GraphController.Get("MainGameUI");
        }

        // Only nodes wired to the currently active node are searched; the first one named In Game
        // Main Menu becomes active, and when no connected node carries that name the graph stays
        // where it is.
        List<string> connectedOutputIds = GlobalValues.GameValues.DoozyMainGameCtrl.Graph.ActiveNode.GetConnectedOutputNodesIds();

        int connectedOutputIdsCount = connectedOutputIds.Count;
        for (int i = 0; i < connectedOutputIdsCount; i++)
        {
            if(GlobalValues.GameValues.DoozyMainGameCtrl.Graph.GetNodeNameFromNodeId(connectedOutputIds[i]) == "In Game Main Menu")
            {
                GlobalValues.GameValues.DoozyMainGameCtrl.Graph.SetActiveNodeById(connectedOutputIds[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Clears every trigger parameter currently set on animator. Reading a trigger through GetBool
    /// reports whether it is pending, so only set triggers are reset, and float, int and bool
    /// parameters are never touched.
    /// </summary>
    public static void ResetAllTriggers(Animator animator)
    {
        //只會去把為true的triger過濾來disable
        //後續只要check目前triger是否為啟動還是已啟動則直接拿ResetTrigger去disable
        foreach (AnimatorControllerParameter param in animator.parameters)
        {
            if (param.type == AnimatorControllerParameterType.Trigger)
            {
                var paramName = param.name;
                if (animator.GetBool(paramName))
                {
                    animator.ResetTrigger(paramName);
                }
            }
        }
    }

    /// <summary>
    /// 把message顯示出來及包的功能
    /// </summary>
    /// <param name="obj">MessageToMainEvent</param>
    /// <param name="text">顯示的文字</param>
    /// <param name="btnAction">按下Ok後做的事情</param>
    /// <param name="afterHideAction">跳窗隱藏後該去做的事</param>
    /// <param name="showAction">顯示跳窗的事情</param>
    public static void MainMessage(GameObject obj, string text, UnityAction btnAction , UnityAction afterHideAction,UnityAction showAction = null)
    {
        //開啟message通知souce
        obj.SetActive(true);

        //避免重複執行這個function而重複註冊ok的event而導致loop
        Button btn = obj.GetComponentInChildren<Button>();
        // Shows a message popup in two phases. First the view is shown and the text typed out;
        // when the typewriter finishes, the OK button turns interactable and gets its listeners.
        // Pressing OK hides the view, re-enables the settings toggle and, once the hide animation
        // ends, clears the text and runs afterHideAction. Listeners are removed first so a
        // repeated call does not stack a second set of OK handlers on the same button.
        // afterHideAction is invoked without a null check, so callers pass a real action.
        btn.onClick.RemoveAllListeners();

        // GetComponentInChildren returns the first match in obj's hierarchy, so with several
        // buttons, views or typewriters under obj the first one found is used.
        UIView uiview = obj.GetComponentInChildren<UIView>();
        UITextMeshProTypeWriter typeWriter = obj.GetComponentInChildren<UITextMeshProTypeWriter>();
        //實現瞬間顯示文字
        typeWriter.speed = 0f;

        //如果View是隱藏或是正在隱藏則開啟物件
        if (uiview.IsHidden | uiview.IsHiding)
        {
            // A hidden or hiding view is shown and its text starts only from the show-finished
            // callback set below; an already visible view types the text at once, because Show is
            // not called on that path.
            uiview.Show();
        }
        else if (uiview.isActiveAndEnabled)//如果是kic out後則因圖型會時間是持續顯示狀態
        {
            typeWriter.PlayText(text);
        }

        //自動填寫main message上面的文字
        uiview.ShowBehavior.OnFinished.Action = (o) =>
        {
            // The show-finished callback is replaced, not added to, on every call, so only the
            // latest text is typed when the show animation ends.
            typeWriter.PlayText(text);
        };

        // MyAction is registered as a typewriter finished action, so OK stays disabled while text
        // is still appearing.
        UnityAction MyAction = delegate ()
        {
            //等文字顯示出來再開啟OK Btn
            btn.interactable = true;

            //按OK後應該根據下一個要顯示的字串決定是否需要呼叫hide來clean up底下文字
            UnityAction hideAction = delegate ()
            {
                btn.interactable = false;

                // Hide only starts the animation; clearing the text and running afterHideAction
                // wait for the hide-finished callback, which is replaced on every press.
                uiview.Hide();

                //等把hide動畫放完再清掉裡面文字
                uiview.HideBehavior.OnFinished.Action = (o) =>
                {
                    obj.GetComponentInChildren<TextMeshProUGUI>().text = "";

                    afterHideAction();
                };

                //開啟設定Btn可以被使用
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
            };
            // hideAction is registered ahead of btnAction on the same click event, and both stay
            // registered until the next MainMessage call removes all listeners.
            btn.onClick.AddListener(hideAction);
            btn.onClick.AddListener(btnAction);
        };

        //避免重複註冊到TypeWrite的完成事件
        typeWriter.clearAction();

        //當需要在typeWriter顯示後執行的Action不為空值則執行
        if (showAction != null)
        {
            // The typewriter's finished actions were cleared just above, so showAction, when
            // given, is registered ahead of MyAction and repeated calls do not pile up handlers.
            typeWriter.AddFinishedFunc(showAction);
        }
        
        typeWriter.AddFinishedFunc(MyAction);
    }

    /// <summary>
    /// 把目標物件內的數字轉換成數字漸變效果
    /// </summary>
    /// <param name="obj">目標物件</param>
    /// <param name="goalNumber">目標數字</param>
    /// <param name="isMoney">是否需要做人民幣標示</param>
    /// <param name="speed">數字跳動的速度，越小越快</param>
    /// <param name="kind">前面要加的識別符號</param>
    public static void NumberChange(GameObject obj, int goalNumber, bool isMoney = false, float speed = 0.01f, string kind = "")
    {
        //需要再目標物件上有UITextMeshProNumberChange的component
        UITextMeshProNumberChange txtNumChange = obj.GetComponent<UITextMeshProNumberChange>();
        // Looks for UITextMeshProNumberChange on obj itself, not its children. Without it an error
        // is logged and nothing changes; otherwise prefix, money flag and speed are written before
        // PlayText, so the new run toward goalNumber uses them.
        if(txtNumChange == null)
        {
            Debug.LogError(obj.name + " must has <UITextMeshProNumberChange> Component");
            return;
        }

        //做設定塞到UITextMeshProNumberChange裡
        txtNumChange.kind = kind;
        txtNumChange.isMoney = isMoney;
        txtNumChange.Speed = speed;

        //把數字傳到UITextMeshProNumberChange 開始執行
        txtNumChange.PlayText(goalNumber);
    }

    /// <summary>
    /// 把目標物件內的滑桿按照目標數字好一個移動效果
    /// </summary>
    /// <param name="obj">目標物件</param>
    /// <param name="goalNumber">目標數字</param>
    /// <param name="speed">數字跳動的速度，越小越快</param>
    public static void MoveSliderChange(GameObject obj, int goalNumber, float speed = 0.01f)
    {
        //需要再目標物件上有MoveSliderControl的component
        MoveSliderControl sliderChange = obj.GetComponent<MoveSliderControl>();
        // Same pattern for MoveSliderControl on obj itself: a missing component is logged and
        // skipped, otherwise the speed is set before SetValue starts moving toward goalNumber.
        if (sliderChange == null)
        {
            Debug.LogError(obj.name + " must has <MoveSliderControl> Component");
            return;
        }
        sliderChange.Speed = speed;
        sliderChange.SetValue(goalNumber);
    }

    /// <summary>
    /// 在MainMenu裡的工作按鈕的切換需要做
    /// </summary>
    public static void CheckJobBtn()
    {
        // Decides whether the job button can be used and records the result both in
        // PlayerData.SetActiveDict and on the button itself. On week day 7 the normal menu button
        // is swapped for the holiday one and a notice is posted, without clearing isWork; on other
        // days the normal button shows and an empty job list disables work. The debuff with ID 4
        // in HasDebuffList disables it on any day and posts its own notice.
        bool isWork = true;

        if (GlobalValues.GameValues.PlayerData.Week == 7)
        {
            SystemMsgAddWords("<color='#EC8516'>今天是星期天,所以玩家不能選擇工作</color>");
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtn].SetActive(false);
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtnHoloday].SetActive(true);
        }
        else
        {
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtn].SetActive(true);
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtnHoloday].SetActive(false);

            //假如沒有工作的話直接關閉按鈕
            if (GlobalValues.GameValues.PlayerData.HasJobList.Count == 0)
            {
                isWork = false;
            }
        }

        //檢查是否目前為壞掉debuff  是的話強制關閉並show訊息
        if (GlobalValues.GameValues.PlayerData.HasDebuffList.Contains(4))
        {
            SystemMsgAddWords("<color='#ff0000'>機器人不穩定 所以不能工作</color>");
            isWork = false;
        }

        // The enum member's name is the key in SetActiveDict; parsing that name back yields the
        // same member, which then indexes SetActivePanelObjsDict.
        string thisGameObjName = Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen);

        GlobalValues.GameValues.PlayerData.SetActiveDict[thisGameObjName] = isWork;
        GlobalValues.GameObjs.SetActivePanelObjsDict[(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), thisGameObjName)].GetComponent<Button>().interactable = isWork;
    }

    /// <summary>
    /// Returns the name of the first controller clip whose name matches the current state on layer,
    /// or null. This relies on states sharing their clips' names; a state named otherwise yields
    /// null even while it plays.
    /// </summary>
    public static string GetCurrentAnimeName(Animator animator, int layer = 0)
    {
        AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(layer);
        AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
        foreach (AnimationClip clip in clips)
        {
            if (animatorStateInfo.IsName(clip.name))
                return clip.name;
        }
        return null;
    }
    
    /// <summary>
    /// 傳入要修改字串的物件上，之後抓那個物件下的TextMeshPro並修改字串(修改'會自動關閉文字動畫)
    /// </summary>
    /// <param name="obj">帶有TextMeshPro的物件</param>
    /// <param name="str">要修改上去的字串</param>
    public static void SetText(GameObject obj, string str,bool isDialogueVar = false , bool isChangeFont = true)
    {
        // Writes str into the first TextMeshProUGUI under obj, optionally filling placeholders
        // from player data and then switching the font to the current language. With
        // isDialogueVar, str goes through SmartFormat against a dictionary built from PlayerData:
        // the DialogueVarDict entries, then every non-generic property by name with its ToString
        // value, then one entry per job unit and member. Keys already present win, so a
        // DialogueVarDict entry hides a property of the same name.
        TextMeshProUGUI tmp = obj.GetComponentInChildren<TextMeshProUGUI>();
        
        if (tmp)
        {
            #region 設定對話字串可以換成playerData裡存的暫存值
            if (GlobalValues.GameValues.PlayerData != null & isDialogueVar)
            {
                // DialogueVarDict is copied into a new dictionary so the added property entries
                // never write into PlayerData.DialogueVarDict.
                Dictionary<string, string> scapegoat = GlobalValues.GameValues.PlayerData.DialogueVarDict.Keys.ToDictionary(i => i, i => GlobalValues.GameValues.PlayerData.DialogueVarDict[i]);

                //加入對話可轉使用的字串
                Type dialogueURLType = GlobalValues.GameValues.PlayerData.GetType();

                //先確定母類別裡的所有的type是不是為泛型
                int tmpForClas = dialogueURLType.GetProperties().Length;
                for (int i = 0; i < tmpForClas; i++)
                {
                    // Each property value's runtime type picks the branch: non-generic values are
                    // stored as text, and generic ones go to the list handling below, where only
                    // List<PlayerHasJobUnit> is expanded and other generic types are skipped.
                    Type typeForNormalClass = dialogueURLType.GetProperties()[i].GetValue(GlobalValues.GameValues.PlayerData).GetType();

                    //假設是泛型則先跳過後續再幫处理該泛型裡的字串
                    if (typeForNormalClass.IsGenericType == false)
                    {
                        if (!scapegoat.ContainsKey(dialogueURLType.GetProperties()[i].Name))
                        {
                            scapegoat.Add(dialogueURLType.GetProperties()[i].Name, dialogueURLType.GetProperties()[i].GetValue(GlobalValues.GameValues.PlayerData).ToString());
                        }
                    }
                    else
                    {
                        //玩家持有職業list
                        if (dialogueURLType.GetProperties()[i].GetValue(GlobalValues.GameValues.PlayerData).GetType() == typeof(List<PlayerHasJobUnit>))
                        {
                            List<PlayerHasJobUnit> tmpObj = dialogueURLType.GetProperties()[i].GetValue(GlobalValues.GameValues.PlayerData) as List<PlayerHasJobUnit>;
                            Type tmpNoGenericClass = typeof(PlayerHasJobUnit);

                            int tmpListCount = tmpObj.Count;
                            //這個GenericClass裡有多少opject
                            int tmpClassCount = tmpNoGenericClass.GetProperties().Length;

                            for (int j = 0; j < tmpListCount; j++)
                            {
                                for (int k = 0; k < tmpClassCount; k++)
                                {
                                    // Each job unit expands into one key per PlayerHasJobUnit
                                    // property, built as property_ID=unitID_member; for a list
                                    // property P, a unit with ID 3 gives keys such as
                                    // P_ID=3_GoodTime.
                                    string varName = dialogueURLType.GetProperties()[i].Name + "_";
                                    varName = varName + "ID=" + tmpObj[j].ID + "_";
                                    varName = varName + tmpNoGenericClass.GetProperties()[k].Name;

                                    if (!scapegoat.ContainsKey(varName))
                                    {
                                        scapegoat.Add(varName, tmpNoGenericClass.GetProperties()[k].GetValue(tmpObj[j]).ToString());
                                    }
                                }
                            }
                        }
                    }
                }

                // Placeholders in braces are looked up by key in the assembled dictionary; without
                // isDialogueVar, or with no PlayerData, str is written unformatted.
                str = UnityEngine.Localization.SmartFormat.Smart.Format(str, scapegoat);
            }

            #endregion

            tmp.text = str;

            #region 設定文字切換字體
            if (isChangeFont)
            {
                // The global font for the current language is applied first; a CustomFont
                // component under obj can then override the font and the size for that same
                // language, and FontDict must hold an entry for every language that can be
                // selected.
                tmp.font = GlobalValues.GameObjs.FontDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

                CustomFont tmpCustomFont = obj.GetComponentInChildren<CustomFont>();
                if (tmpCustomFont != null)
                {
                    // CustomFont entries hold null or -1 for a language that keeps the global font
                    // or the current size, and any other value replaces it.
                    if (tmpCustomFont.FontDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != null)
                    {
                        tmp.font = tmpCustomFont.FontDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    }


                    if (tmpCustomFont.FontSizeDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != -1)
                    {
                        // Both the maximum and the current font size take the language's value.
                        tmp.fontSizeMax = tmpCustomFont.FontSizeDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                        tmp.fontSize = tmpCustomFont.FontSizeDict[GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

                    }

                }
            }

            #endregion
            
        }
        else
        {
            Debug.LogError(obj.name + " has no TextMeshPro Component");
        }
    }

    /// <summary>
    /// 用於設定畫面上的數字，先到物件上掛上數字的元件，之後改設定數字即可(會自動關閉動畫)
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="number"></param>
    public static void SetMyNumber(GameObject obj,int number)
    {
        // Forwards number to the first NumbersCtrl under obj, logging an error when there is none.
        NumbersCtrl numberCtrl = obj.GetComponentInChildren<NumbersCtrl>();

        if (numberCtrl)
        {
            numberCtrl.setNumber(number);
        }
        else
        {
            Debug.LogError(obj.name+ " has no NumbersCtrl Component");
        }
    }

    /// <summary>
    /// 會根據你所給的選擇值給幾個時間區塊開啟動畫顯示被選擇目前推進時間(尚未把時間推進，只有事前告知玩家此活動所需要時間)，
    /// 時間為在主畫面的左下角的方框 使用此function後記得在推時間後記得恢復
    /// </summary>
    /// <param name="needTime">此活動所需要消耗的時間</param>
    public static void ActionTimePreview(int needTime)
    {
        //取出此活動到最終須耗費到多少時間數(取值為根據目前player擁有多少時間為基線去判斷需要多少時間)
        int needActionTimeIndex = GlobalValues.GameValues.PlayerData.ActionTimeNow + needTime - 1;

        // Highlights the slots an action would use, from ActionTimeNow through ActionTimeNow +
        // needTime - 1, by swapping each slot's sprite to its ActionTimeNew_ image and starting
        // the view's looping fade. With ActionTimeNow 2 and needTime 2, slots 2 and 3 light up.
        // When the last slot would pass ACTION_TIME_STATE_ARR.Length nothing is highlighted at
        // all. RevertActionTimeImage restores the slots afterwards.
        if (needActionTimeIndex <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length)
        {
            for (int i = GlobalValues.GameValues.PlayerData.ActionTimeNow; i <= needActionTimeIndex; i++)
            {
                //取出時間畫面時間設定長度用
                if (i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length)
                {
                    // Slot i is found by parsing the enum member named ActionTime plus i, and its
                    // sprite by the lowercased key actiontimenew_ plus i, so both must exist for
                    // every slot number up to the array length.
                    GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i)].GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[("ActionTimeNew_" + i).ToLower()];

                    UIView tmpUi = GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i)].GetComponent<UIView>();
                    tmpUi.Show(false);
                    tmpUi.StartLoopAnimation();
                    tmpUi.LoopBehavior.Animation.Fade.Enabled = true;
                }

            }
        }

    }

    /// <summary>
    /// 同ActionTimePreview功能性，只是把目前開啟起來的動畫恢復回來
    /// </summary>
    public static void RevertActionTimeImage()
    {
        // Resets every slot from ActionTimeNow to the last one, not only those a preview lit: the
        // loop animation stops, the fade is disabled, the view is hidden and the sprite returns to
        // its ActionTimeNow_ image. Slots before ActionTimeNow are left as they are.
        for (int i = GlobalValues.GameValues.PlayerData.ActionTimeNow; i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length; i++)
        {
            //取出時間長度用
            UIView tmpUi = GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i)].GetComponent<UIView>();
            tmpUi.StopLoopAnimation();
            tmpUi.Hide(false);
            tmpUi.LoopBehavior.Animation.Fade.Enabled = false;
            tmpUi.gameObject.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[("ActionTimeNow_" + i).ToLower()];
        }
    }

    /// <summary>
    /// 根據傳過來的裝備ID進行裝備的切換
    /// </summary>
    /// <param name="thiseqID">裝備ID</param>
    public static void EquipSurface(int thiseqID)
    {
        //直接一般裝備
        justEquipSurface(thiseqID);


        //要檢查假如有顯示手臂的裝備(泛用或是fell)現在要穿泛用裝備則要把泛用的手臂暫時設定隱藏(現在要穿一件衣服 所以不適用第二部分之臨時緊急狀況，當初意設計是為了q版有兩個身體)
        int tmpChildCount = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform.childCount;
        // After applying thiseqID, fixes up the limbs. When either thiseqID or the body last
        // chosen in the equipment panel is in SPECIAL_BODY_LIST, every part under EquipmentRoot
        // whose name starts with Limbs_ is hidden. Otherwise the last-chosen items of categories 0
        // to 2 are applied again, except the category of thiseqID from its second digit: for 41000
        // that is 1, so categories 0 and 2 are re-applied. EquipmentPanelLastChooseIDList must be
        // current before the call.
        for (int i = 0; i < tmpChildCount; i++)
        {
            Transform tmpChild = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform.GetChild(i);

            //是否並排穿兩件衣服
            if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(thiseqID) || GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY]))
            {
                // Only the text before the first underscore is compared, so any child named Limbs_
                // followed by anything matches.
                if (tmpChild.name.Split('_')[0] == "Limbs")
                {
                    tmpChild.gameObject.SetActive(false);
                }
            }
        }

        //此情況是非穿一件衣服 所以把泛用裝備的臨時緊急狀況拿掉(隱藏設定)
        if (!GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(thiseqID) && !GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY]))
        {
            for (int i = 0; i < 3; i++)
            {
                //把不物件的裝備做設定
                if (i.ToString() != thiseqID.ToString().Substring(1, 1))
                {
                    // Re-applying replaces parts on EquipmentRoot with fresh copies from each
                    // item's prefab, which brings back Limbs_ parts hidden earlier in the
                    // special-body case when the limbs item provides them.
                    justEquipSurface(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
                }
            }
        }
    

    }

    /// <summary>
    /// 檢查目前狀態是否為要改為bug狀態(會根據玩家目前執行外來bug的值來畫面呈現)
    /// </summary>
    /// <param name="nowBodyEq">目前穿的身體裝備</param>
    /// <param name="defaultLimbs">預設的手臂置換裝備</param>
    public static void CheckEquipBug(int nowBodyEq, int defaultLimbs = 0)
    {
        // Overlays bug-state equipment according to PlayerData.Bugs. The first EquipBugDataArr
        // entry whose range holds Bugs, Min inclusive and Max exclusive, wins: with Bugs 5 and
        // ranges 0–5 and 5–10, the second applies. Each of its listed IDs is applied, except that
        // with a special body, IDs whose second digit equals the limbs category constant are
        // skipped. When no range matches and a limbs item is worn, the normal look comes back
        // instead.
        bool hasBug = false;
        //要檢查目前是否要呈現bug化
        int tmpBugArrLength = GlobalValues.GameValues.EquipBugDataArr.Length;
        for (int i = 0; i < tmpBugArrLength; i++)
        {
            //假如目前bug數介於歸列到min與max則執行執行對應裝備表徵用何種裝備置換
            if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[i].Max && GlobalValues.GameValues.PlayerData.Bugs >= GlobalValues.GameValues.EquipBugDataArr[i].Min)
            {
                int tmpBugEquipmentFileNameListCount = GlobalValues.GameValues.EquipBugDataArr[i].FileNameList.Count;
                for (int j = 0; j < tmpBugEquipmentFileNameListCount; j++)
                {
                    //假如目前有穿並排的衣服則他會把泛用手臂裝備清不顯示會造成手還是一般裝備，但身體是異常裝備
                    if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(nowBodyEq))
                    {
                        if (GlobalValues.GameValues.EquipBugDataArr[i].FileNameList[j].ToString().Substring(1, 1) != GlobalValues.EQUIPMENT_PARAMETER.STRING_FOR_EQUIPMENTTYPE_CENTENS_VAL_OF_LIMBS)
                        {
                            justEquipSurface(GlobalValues.GameValues.EquipBugDataArr[i].FileNameList[j]);
                        }
                    }
                    else//否則就直接主要未並排衣服的切換
                    {
                        justEquipSurface(GlobalValues.GameValues.EquipBugDataArr[i].FileNameList[j]);
                    }
                }
                hasBug = true;
                break;
            }
        }

        //假如沒找到"目前"適合的bug裝備則顯示成正常的手臂(需查看裝備清單是不是有手臂穿戴)
        if (!hasBug) 
        {
            // Index 2 is the category whose digit justEquipSurface maps to Limbs, and 0 there
            // leaves everything as is. Otherwise defaultLimbs, or the worn limbs item when it is
            // 0, is applied unless the body is special, and 43000 and 44000 are applied too; their
            // second digits 3 and 4 make justEquipSurface change only Face and Effect parts.
            if (GlobalValues.GameValues.PlayerData.EquipNowList[2] != 0)
            {
                //塞進來的預設臨時手臂裝備如果有塞東西則直接穿這件
                if(defaultLimbs == 0)
                {
                    defaultLimbs = GlobalValues.GameValues.PlayerData.EquipNowList[2];
                }

                if (!GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(nowBodyEq))
                {
                    justEquipSurface(defaultLimbs);
                }
                justEquipSurface(43000);
                justEquipSurface(44000);
            }
            
        }
    }

    /// <summary>
    /// 根據傳過來的裝備ID進行裝備的切換
    /// </summary>
    /// <param name="thiseqID">裝備ID</param>
    private static void justEquipSurface(int thiseqID)
    {
        //抓到那個最外層的裝備檔
        Transform mainEquipmentTransform = GlobalValues.GameObjs.EquipmentResLoadDic[thiseqID.ToString().ToLower()].transform;

        //抓到裝備內子裝備檔數量
        int tmpChildCount = mainEquipmentTransform.childCount;

        //處理此方法 只能執行指定種類的裝備，避免又一次全執行時，把其他種類的裝備蓋掉(導致貼圖互為取代或是出現A塊的子物件出現B塊該有的物件)
        string shortEquipmentKind = thiseqID.ToString().Substring(1, 1);
        // Copies the parts of one item onto the robot. The prefab comes from EquipmentResLoadDic
        // by the ID as text, and the category from the ID's second digit: 0 Head, 1 Body, 2 Limbs,
        // 3 Face, 4 Effect, anything else Head. A prefab child changes the robot only when its
        // name prefix matches that category and a same-named child exists under EquipmentRoot, so
        // applying one item never overwrites another category's parts.
        string tmpKindWords = "Head";
        if (shortEquipmentKind == "0")
        {
            tmpKindWords = "Head";
        }
        else if (shortEquipmentKind == "1")
        {
            tmpKindWords = "Body";
        }
        else if (shortEquipmentKind == "2")
        {
            tmpKindWords = "Limbs";
        }
        else if (shortEquipmentKind == "3")
        {
            tmpKindWords = "Face";
        }
        else if (shortEquipmentKind == "4")
        {
            tmpKindWords = "Effect";
        }

        //走訪最外層的裝備檔內的子裝備檔數量
        for (int i = 0; i < tmpChildCount; i++)
        {
            Transform childTrans = mainEquipmentTransform.GetChild(i);
            string tmpEquipPartName = childTrans.name;
            string[] strArr = tmpEquipPartName.Split('_');

            // Transform.Find with a plain name searches only the direct children of EquipmentRoot,
            // and it finds inactive ones as well, so a part hidden earlier can still be replaced.
            Transform targetTransform = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform.Find(tmpEquipPartName);

            if (targetTransform != null && strArr[0] == tmpKindWords)
            {
                //假如子物件下沒有隔物件了則代表不能取得原本圖的顯示大小所以先給他關起來就好
                if (childTrans.childCount == 0)
                {
                    // The robot's part is deactivated rather than destroyed, so it keeps its name
                    // and a later item can still find and replace it.
                    targetTransform.gameObject.SetActive(false);
                }
                else  //否則把原本的子物件destroy掉改成新的物件
                {
                    int tmpIndex = targetTransform.GetSiblingIndex();
                    // Destroy takes effect only at the end of the frame, so the old part still
                    // holds index tmpIndex when the copy is moved there; the copy sits just before
                    // it and ends up in the same slot once the old part is gone. The copy's name
                    // then drops the seven-character (Clone) suffix so later Find calls match the
                    // prefab's part name.
                    GameObject.Destroy(targetTransform.gameObject);
                    GameObject tmpTarget = UnityEngine.Object.Instantiate(childTrans.gameObject);
                    // SetParent with false keeps the prefab's local position, rotation and scale
                    // instead of preserving the copy's world placement.
                    tmpTarget.transform.SetParent(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.EquipmentRoot].transform, false);
                    //遊戲裡用複製的方式更換圖片時，名字會自動被加上(Clone)故將此名字抽掉
                    tmpTarget.name = tmpTarget.name.Substring(0, tmpTarget.name.Length - 7);
                    tmpTarget.transform.SetSiblingIndex(tmpIndex);
                }
            }
        }
    }


    /// <summary>
    /// 改變人物名字
    /// </summary>
    /// <param name="actorName">目前要換因為怎樣名字</param>
    /// <param name="newDisplayName">要改什麼名字</param>
    public static void ChangeActorName(string actorName, string newDisplayName)
    {
        // Sets the actor's Display Name field in the Lua data; during an active conversation the
        // actor's CharacterInfo in the conversation model is renamed as well. An actor missing
        // from the master database, or one without character info, is skipped there.
        if (DialogueDebug.LogInfo) Debug.Log("Dialogue System: Changing " + actorName + "'s Display Name to " + newDisplayName);
        DialogueLua.SetActorField(actorName, "Display Name", newDisplayName);
        if (DialogueManager.IsConversationActive)
        {
            var actor = DialogueManager.MasterDatabase.GetActor(actorName);
            if (actor != null)
            {
                var characterInfo = DialogueManager.ConversationModel.GetCharacterInfo(actor.id);
                if (characterInfo != null) characterInfo.Name = newDisplayName;
            }
        }
    }

    /// <summary>
    /// 把原本的SE名字都改打底為site的名子
    /// </summary>
    /// <param name="volume">要設定的音量數值</param>
    public static void SetDatabaseSoundsVolume(float volume)
    {
        // Writes one fixed volume in decibels into every sound group that has sounds, in every
        // Soundy database except SoundDatabase_BGM. The linear value is converted with 20 × log10:
        // 1 gives 0 dB, 0.5 about -6 dB and 0.1 -20 dB. Zero would give negative infinity, so it
        // maps to -144 dB instead. Min and max are set equal, so each group plays at a single
        // level.
        for (int i = 0; i < SoundySettings.Database.SoundDatabases.Count; ++i)
        {
            for (int j = 0; j < SoundySettings.Database.SoundDatabases[i].SoundNames.Count; ++j)
            {
                // The BGM database is skipped by name; its volume is handled by
                // SetDatabaseBGMsVolume.
                if (SoundySettings.Database.SoundDatabases[i].name == "SoundDatabase_BGM")
                    continue;
                SoundGroupData soundData = SoundySettings.Database.SoundDatabases[i].GetData(SoundySettings.Database.SoundDatabases[i].SoundNames[j]);
                if (soundData.HasSound)
                {
                    for (int k = 0; k < soundData.Sounds.Count; k++)
                    {
                        float volumeNow = 0f;
                        if (volume != 0f)
                            volumeNow = 20 * Mathf.Log10(volume);
                        else
                            volumeNow = -144;
                        soundData.Volume.MinValue = volumeNow;
                        soundData.Volume.MaxValue = volumeNow;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 把原本的BGM名字都改打底為BGM的名子
    /// </summary>
    /// <param name="volume">要設定的音量數值</param>
    public static void SetDatabaseBGMsVolume(float volume)
    {
        // Same conversion as SetDatabaseSoundsVolume, limited to the database named
        // SoundDatabase_BGM, with the -144 dB floor for 0.
        for (int i = 0; i < SoundySettings.Database.SoundDatabases.Count; ++i)
        {
            for (int j = 0; j < SoundySettings.Database.SoundDatabases[i].SoundNames.Count; ++j)
            {
                if (SoundySettings.Database.SoundDatabases[i].name != "SoundDatabase_BGM")
                    continue;
                SoundGroupData soundData = SoundySettings.Database.SoundDatabases[i].GetData(SoundySettings.Database.SoundDatabases[i].SoundNames[j]);
                if (soundData.HasSound)
                {
                    for (int k = 0; k < soundData.Sounds.Count; k++)
                    {
                        float volumeNow = 0f;
                        if (volume != 0f)
                            volumeNow = 20 * Mathf.Log10(volume);
                        else
                            volumeNow = -144;
                        soundData.Volume.MinValue = volumeNow;
                        soundData.Volume.MaxValue = volumeNow;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 把背景音樂條到目標值
    /// </summary>
    /// <param name="volume">要設定的音量數值</param>
    public static void SetNowBGMVolume(float volume)
    {
        // Applies the linear volume to the music now playing, when there is any, and the same
        // volume converted to decibels to the BGM database entries. Before the game has started,
        // the video player's first audio track takes the linear volume too.
        if (GlobalValues.GameObjs.AudioBGMCtrl != null)
        {
            GlobalValues.GameObjs.AudioBGMCtrl.AudioSource.volume = volume;
        }

        SetDatabaseBGMsVolume(volume);

        //遊戲開始前才用此方式設定
        if (!GlobalValues.GameValues.isGameStart)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].GetComponent<VideoPlayer>().SetDirectAudioVolume(0, volume);
        }
    }

    /// <summary>
    /// 根據傳入的泛型與數值把數值設定到player pref裡
    /// </summary>
    /// <typeparam name="T">數值的類型</typeparam>
    /// <param name="enumType">要get的暫存</param>
    /// <param name="setValue">要設定的值</param>
    public static void SetSettingValue<T>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM enumType,T setValue)
    {
        // Stores setValue in PlayerPrefs under the enum member's name, choosing SetFloat,
        // SetString or SetInt by the value's runtime type; a value of any other type, such as a
        // double, is not stored. GetSettingValue reads the same keys as literal strings, so the
        // enum member names and those literals must stay equal.
        if (setValue.GetType() == typeof(float))
        {
            PlayerPrefs.SetFloat(Enum.GetName(typeof(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM), enumType), (float)Convert.ChangeType(setValue, typeof(float)));
        }
        else if (setValue.GetType() == typeof(string))
        {
            string tmp = (string)Convert.ChangeType(setValue, typeof(string));
            PlayerPrefs.SetString(Enum.GetName(typeof(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM), enumType), tmp);

            //當目前為要設定字串的enum型態裡則使用此language語言轉換!
            if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
            {
                // Saving LANGUAGE also switches the Dialogue System language right away.
                DialogueManager.SetLanguage(tmp);
            }
        }
        else if (setValue.GetType() == typeof(int))
        {
            PlayerPrefs.SetInt(Enum.GetName(typeof(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM), enumType), (int)Convert.ChangeType(setValue, typeof(int)));
        }
    }

    /// <summary>
    /// 根據目前玩家系統語系來回傳應該要做為預設值的語系為何 (會抓取setting triggerable裡支援的語系)
    /// </summary>
    /// <returns>要被抓的語系</returns>
    public static string GetDefaultLanguage()
    {
        //預設設定值 ( 實際畫面時抓游戲setting triggerable的eng內容文字 )
        string retVal = GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0];

        //依照玩家當初系統語系做細部語系清單的才對                     
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            // Traditional Chinese maps to the first entry, Simplified Chinese to the second and
            // every other system language to the third, so LanguageTypeArr needs at least three
            // entries.
            retVal = GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0];
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            retVal = GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1];
        }
        else
        {
            retVal = GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2];
        }

        return retVal;
    } 

    /// <summary>
    /// 根據enum裡的參數來分辨要從player pref裡撈取哪個屬性
    /// ps.此setting的預設值定義都是實際在setting triggerable裡指定的
    /// </summary>
    /// <typeparam name="T">要撈出來的類型</typeparam>
    /// <param name="enumType">要選取的enum</param>
    public static T GetSettingValue<T>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM enumType)
    {
        //防止在判斷的type為float卻用int的方式去取值
        object tmpValue = null;

        // Reads one setting from PlayerPrefs, falling back to a default when the key was never
        // saved, then converts it to T with Convert.ChangeType. Each setting uses its own getter,
        // so T only changes the returned type: asking for a stored float as int rounds it.
        // PASS_TIME and PASS_MONEY default to 0 and TALK_CPS to the second entry of
        // DEFAULT_TALK_SPEED_RANGE_ARR. LANGUAGE is tested in its own if and then passes through
        // the else-if chain without a match.
        if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
        {
            if (PlayerPrefs.HasKey("LANGUAGE"))
            {
                tmpValue = PlayerPrefs.GetString("LANGUAGE");
            }
            else
            {
                // An unsaved language falls back to GetDefaultLanguage, so a first run follows the
                // system language.
                tmpValue = GetDefaultLanguage();
            }
        }

        if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA)
        {

            if (PlayerPrefs.HasKey("TALK_FRAME_ALPHA"))
            {
                tmpValue = PlayerPrefs.GetFloat("TALK_FRAME_ALPHA");
            }
            else
            {
                tmpValue = GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_FRAME_ALPHA;
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED)
        {

            if (PlayerPrefs.HasKey("TALK_SPEED"))
            {
                tmpValue = PlayerPrefs.GetFloat("TALK_SPEED");
            }
            else
            {
                tmpValue = GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED;
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS)
        {

            if (PlayerPrefs.HasKey("TALK_CPS"))
            {
                tmpValue = PlayerPrefs.GetFloat("TALK_CPS");
            }
            else
            {
                tmpValue = GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1];
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL)
        {

            if (PlayerPrefs.HasKey("VOLUME_ALL"))
            {
                tmpValue = PlayerPrefs.GetFloat("VOLUME_ALL");
            }
            else
            {
                tmpValue = GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_ALL;
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM)
        {

            if (PlayerPrefs.HasKey("VOLUME_BGM"))
            {
                tmpValue = PlayerPrefs.GetFloat("VOLUME_BGM");
            }
            else
            {
                tmpValue = GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_BGM;
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND)
        {

            if (PlayerPrefs.HasKey("VOLUME_SOUND"))
            {
                tmpValue = PlayerPrefs.GetFloat("VOLUME_SOUND");
            }
            else
            {
                tmpValue = GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_SOUND;
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX)
        {

            if (PlayerPrefs.HasKey("RESOLUTION_INDEX"))
            {
                tmpValue = PlayerPrefs.GetInt("RESOLUTION_INDEX");
            }
            else
            {
                tmpValue = GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX;
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.PASS_TIME)
        {

            if (PlayerPrefs.HasKey("PASS_TIME"))
            {
                tmpValue = PlayerPrefs.GetInt("PASS_TIME");
            }
            else
            {
                tmpValue = 0;
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.PASS_MONEY)
        {

            if (PlayerPrefs.HasKey("PASS_MONEY"))
            {
                tmpValue = PlayerPrefs.GetInt("PASS_MONEY");
            }
            else
            {
                tmpValue = 0;
            }
        }
        else if (enumType == GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED)
        {

            if (PlayerPrefs.HasKey("AUTO_WAIT_SPEED"))
            {
                tmpValue = PlayerPrefs.GetFloat("AUTO_WAIT_SPEED");
            }
            else
            {
                tmpValue = GlobalValues.SETTING_PARAMETER.DEFAULT_AUTO_WAIT_SPEED;
            }
        }



        // A member handled by none of the branches leaves tmpValue null; converting null to a
        // value type such as int or float throws, while a string T gets null.
        return (T)Convert.ChangeType(tmpValue, typeof(T));
    }


    /// <summary>
    /// 使用前先在soundy database的不同kind去新增不同db database kind
    /// 根據你要播放的音效類型去呼叫此方法，並給予其撥放音效的名稱，即可進行音效撥放(播放到音效系統名稱要用內部音效系統的名子)
    /// </summary>
    /// <param name="kind">播的聲音類型</param>
    /// <param name="AudioName">要播的聲音名稱</param>
    /// <param name="fadeOutLastDuration">fadeout音樂時間(0 則不執行fadeout)</param>
    /// <param name="fadeInThisDuration">fadein音樂時間(0則不執行fadeout)</param>
    public static void PlayAudio(string kind, string AudioName,float fadeOutLastDuration = 0.5f, float fadeInThisDuration = 0.5f)
    {
        //檢查並取得指定類型的資料庫(database src)
        SoundDatabase tmpSoundDatabase = SoundySettings.Database.SoundDatabases.Find(value => value.name == "SoundDatabase_" + kind);
        
        // Plays AudioName from the Soundy database named SoundDatabase_ plus kind, logging and
        // returning when the database or the sound is missing; that lookup is case-sensitive. Any
        // kind other than bgm, compared in any case, plays at once. Music goes through a hand-off:
        // the current track fades out over fadeOutLastDuration, or stops at once when that is 0,
        // then playAction starts the new track and fades it in over fadeInThisDuration.
        if (tmpSoundDatabase == null)
        {
            Debug.LogError("Soundy has no this database:[" + kind+"]");
            return;
        }

        if (tmpSoundDatabase.GetData(AudioName) == null)
        {
            Debug.LogError("Soundy database["+ kind + "]has no this Audio:[" + AudioName+ "]");
            return;
        }

        //音效撥放位置物件
        GameObject setASAudioObj = GlobalValues.AudioValues.AudioPlayerObj;

        if (kind.ToLower() == "bgm")
        {

            //當背景音樂要換時，不要換太快，否則會出現同時音的情況
            UnityAction playAction = delegate ()
            {
                //在播放新音樂時，假如有需要fadein時間則啟動協程(時間內慢慢變動音量)
                //反之就直接撥放
                if (fadeInThisDuration > 0)
                {
                    ForMyCoroutine tmpFor = setASAudioObj.GetComponent<ForMyCoroutine>();
                    if (tmpFor == null)
                    {
                        tmpFor = setASAudioObj.AddComponent<ForMyCoroutine>();
                    }

                    // StartCoroutine runs MusicFadeIn up to its first yield at once, so the new
                    // track's volume drops to 0 in the same frame it starts.
                    GlobalValues.GameObjs.AudioBGMCtrl = SoundyManager.Play("BGM", AudioName);

                    // Any fade still running on the audio object is stopped. When playAction is
                    // itself called at the end of MusicFadeOut, that fade-out is stopped too, and
                    // nothing in MusicFadeOut follows the call.
                    StopMyAllCoroutine(setASAudioObj);

                    tmpFor.StartCoroutine(MusicFadeIn(GlobalValues.GameObjs.AudioBGMCtrl, fadeInThisDuration));
                }
                else
                {
                    //把訊息停完，避免因協程不協調而有音樂繼續撥放的情況
                    StopMyAllCoroutine(setASAudioObj);

                    GlobalValues.GameObjs.AudioBGMCtrl = SoundyManager.Play("BGM", AudioName);

                    GlobalValues.GameObjs.AudioBGMCtrl.Play();
                }
            };

            //假如當指定效果遊戲物件上有撥放音樂則強制關閉 否則直接撥放新音樂
            if (GlobalValues.GameObjs.AudioBGMCtrl != null)
            {
                //在關閉上一首音樂時，假如有需要fadeOut時間則啟動協程(時間內慢慢變動音量)
                //反之就直接關閉
                if (fadeOutLastDuration > 0)
                {
                    ForMyCoroutine tmpFor = setASAudioObj.GetComponent<ForMyCoroutine>();
                    if (tmpFor == null)
                    {
                        tmpFor = setASAudioObj.AddComponent<ForMyCoroutine>();
                    }

                    // Older fades are stopped first so they do not keep adjusting the volume
                    // alongside the new one; the fade-out calls playAction when it ends.
                    StopMyAllCoroutine(setASAudioObj);

                    tmpFor.StartCoroutine(MusicFadeOut(GlobalValues.GameObjs.AudioBGMCtrl, fadeOutLastDuration, playAction));


                }
                else
                {
                    StopMyAllCoroutine(setASAudioObj);

                    // Without a fade-out the current track stops immediately and the new one
                    // starts within the same call.
                    GlobalValues.GameObjs.AudioBGMCtrl.Stop();

                    playAction();
                }
            }
            else
            {
                // With no current track there is nothing to fade out, so the new one starts
                // directly.
                playAction();
            }
        }
        else
        {
            // Other kinds play by kind and name, and their controller is not kept.
            SoundyManager.Play(kind, AudioName);
        }

    }

    /// <summary>
    /// 把背景音樂降為0的協程
    /// </summary>
    /// <param name="controller">目標物件</param>
    /// <param name="MusicFadeDuration">FadeOut需要的時間</param>
    /// <param name="playAction">調整完背景音樂要執行的事情</param>
    /// <returns></returns>
    private static IEnumerator MusicFadeOut(SoundyController controller, float MusicFadeDuration, UnityAction playAction)
    {
        // Lowers the volume linearly from its starting level to 0 over MusicFadeDuration seconds
        // of scaled frame time, then stops the track and runs playAction. A 1 second fade from 0.8
        // leaves about 0.4 after half a second. Frame steps rarely land on the end, so the volume
        // is forced to 0 after the loop; a zero duration skips the loop and stops at once.
        float initialVolume = controller.AudioSource.volume;

        //evertFrame 一次要Clamp01的數值(他是一幀兩幀在執行)
        for (float playTime = 0; playTime < MusicFadeDuration; playTime += Time.deltaTime)
        {
            //Clamp01: Clamps a value between 0 and 1 and returns value
            float evertFrame = Mathf.Clamp01(1 - (playTime / MusicFadeDuration));

            //調整最後音量
            controller.AudioSource.volume = initialVolume * evertFrame;

            yield return null;
        }

        //將音量設為0、關閉原本聲音並撥放新聲音

        controller.Stop();

        controller.AudioSource.volume = 0;

        //執行完後要傳進來的EVENT
        playAction();
    }

    /// <summary>
    /// 把背景音樂升到戰前音量的協程
    /// </summary>
    /// <param name="controller">目標物件的</param>
    /// <param name="MusicFadeDuration">FadeOut需要的時間</param>
    private static IEnumerator MusicFadeIn(SoundyController controller, float MusicFadeDuration)
    {
        //設定初始音量
        float initialVolume = GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL) * GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM);

        // Raises the volume from 0 to VOLUME_ALL × VOLUME_BGM over MusicFadeDuration seconds; with
        // 0.8 and 0.5 the target is 0.4. The target comes from the saved settings, not from the
        // volume the track had before, and is set exactly after the loop because frame steps
        // rarely land on the end.
        controller.AudioSource.volume = 0;
        //evertFrame 一次要Clamp01的數值(他是一幀兩幀在執行)
        for (float playTime = 0; playTime < MusicFadeDuration; playTime += Time.deltaTime)
        {
            //Clamp01: Clamps a value between 0 and 1 and returns value
            float evertFrame = Mathf.Clamp01(playTime / MusicFadeDuration);

            //調整最後音量
            controller.AudioSource.volume = initialVolume * evertFrame;

            yield return null;
        }

        controller.AudioSource.volume = initialVolume;
    }

    /// <summary>
    /// 對條件串的字串做檢查(可傳入特殊符號為"&" ,"or"),並回傳
    /// </summary>
    /// <param name="playerHasIDList">要去檢查持有的list</param>
    /// <param name="conditionStr">原始條件字串</param>
    /// <param name="DattaExcellName">資料表名稱</param>
    /// <param name="ID">ID</param>
    /// <param name="conditionType">檢查條件字串的參數項目(頁面顯示的才不會被誤解為錯誤訊息)</param>
    /// <returns>傳回是否有無通過條件檢查</returns>
    public static bool CheckMyAndOrCondition(List<int> playerHasIDList, string conditionStr, string DattaExcellName, int ID,string conditionType)
    {
        //預設為成立狀態
        bool isAccess = true;

        //把條件檢查各個裡面的AVG條件取出分開
        string[] tmpConditionStrArr = conditionStr.Split('&');

        //檢查複數個條件都要成立
        int tmpArrLength = tmpConditionStrArr.Length;
        // Evaluates an AND-of-OR condition against playerHasIDList. & separates groups that must
        // all pass; within a group, IDs joined by or in any letter case pass when the list holds
        // any one of them. For 101or102&200 with the list {102, 200} both groups pass and the
        // result is true; without 200 it is false. A group that fails to parse is reported with
        // the table name, row ID and condition type, then counts as passing, because its empty ID
        // array never reaches the failure check.
        for (int i = 0; i < tmpArrLength; i++)
        {
            //在like SQL 判斷式 對or有興趣可以去 readme/各種備忘錄的like Sql做法查看 (此處為用like SQL的原理做的寫法)
            //把條件裡為or 的部分做判別，假如你的玩家有持有or裡給定條件IDlist的任一個則為同時成立(有任一OR條件IDlist持有則可以當成成立)
            int[] tmpConditionOrArr = null;
            try
            {
                // int.Parse accepts surrounding spaces, so 101 or 102 parses, but other text, or
                // an empty piece from a doubled, leading or trailing &, makes the group fail to
                // parse; an empty conditionStr reports a parse error too.
                tmpConditionOrArr = Regex.Split(tmpConditionStrArr[i], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (Exception e)
            {
                tmpConditionOrArr = new int[0];
                string errorMsg = e.ToString() + "\n格式有誤，請檢查" + DattaExcellName + ",ID為[" + ID + "]的觸發條件裡種類為[" + conditionType + "]的是否參數有打錯[非中文字或多打&與or]";
                SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(errorMsg);
            }
            int tmpSmallConditionCountLength = tmpConditionOrArr.Length;
            for (int m = 0; m < tmpSmallConditionCountLength; m++)
            {
                //判斷是否有持有 or條件裡的表，假如有則就可以提前跳出不用檢查是否有持有or條件表的其他ID
                if (playerHasIDList.Contains(tmpConditionOrArr[m]))
                {
                    break;
                }
                // A miss is recorded only at the last ID, after every earlier one was checked; a
                // hit at any index breaks out first.
                if (m == tmpSmallConditionCountLength - 1)
                {
                    isAccess = false;
                }
            }

        }

        return isAccess;
    }

    /// <summary>
    /// 對目前player的三個冒險地點的AVG進行確認並回傳檢查是否有完成條件AVG，如果有則會到玩家全域變數尾部(假如不是取判斷性質的話)
    /// </summary>
    /// <param name="isJustCheck">該方式只有去判斷目前是否有可顯示並未閱讀AVG，而給予需求為true，假如false則會到玩家全域變數尾部</param>
    /// <param name="isFromPlayerData">要從playerData尾的變數抓還是全新判斷</param>
    /// <returns>是否有check到負號條件AVG</returns>
    public static bool CheckAdventureAVG(bool isJustCheck = true,bool isFromPlayerData = false)
    {
        // Walks every adventure, asks AVGManager.CheckAndGetAVGEvent for its current AVG and
        // returns true when any of them may show the main-menu tip: its type allows a tip, the
        // player owns the adventure, the week matches, enough time remains and the AVG is unread.
        // With isJustCheck false, the found ID or -1 is also stored per adventure in
        // ThisTurnAdventureAVGIDList. With isFromPlayerData true, the stored IDs are the starting
        // point and are re-checked.
        bool isCheckMyAVGID = false;

        //初始化玩家方方塊內的暫存字串
        if (GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Count == 0)
        {
            // The per-adventure list is filled with -1 once, sized to AdventureDataArr, so every
            // adventure index has a slot before the writes below.
            int tmpArrLength = GlobalValues.GameValues.AdventureDataArr.Length;
            for (int i = 0; i < tmpArrLength; i++)
            {
                GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Add(-1);
            }
        }

        int tmpAdventureDataLength = GlobalValues.GameValues.AdventureDataArr.Length;
        for (int i = 0; i < tmpAdventureDataLength; i++)
        {
            bool isHasAdventureTime = false;
            bool isHasAdventure = false;
            //判斷是否持有當過程開啟方塊
            if (GlobalValues.GameValues.PlayerData.HasAdventureList.Any(ListUnit => ListUnit == GlobalValues.GameValues.AdventureDataArr[i].ID))
            {
                isHasAdventure = true;
            }

            //判斷是否為指定周數活動
            if (GlobalValues.GameValues.AdventureDataArr[i].OpenWeek != 0 && GlobalValues.GameValues.PlayerData.Week != GlobalValues.GameValues.AdventureDataArr[i].OpenWeek)
            {
                // An OpenWeek of 0 means any week; otherwise the adventure counts only in that
                // week.
                isHasAdventure = false;
            }

            //判斷是否當剩餘時間大於消耗所需時間(有剩餘夠冒險時間)
            if (GlobalValues.GameValues.AdventureDataArr[i].NeedActionTime + GlobalValues.GameValues.PlayerData.ActionTimeNow <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
            {
                // Same limit as CheckPlayerActionBtnExecute: NeedActionTime plus ActionTimeNow
                // must not exceed ACTION_TIME_STATE_ARR.Length + 1.
                isHasAdventureTime = true;
            }

            // AdventureBtnIndex and PlayerActionNow are set before asking AVGManager;
            // PlayerActionNow returns to NOTHING at the end of each iteration, while
            // AdventureBtnIndex keeps the last adventure's index after the loop.
            GlobalValues.GameValues.AdventureBtnIndex = i;

            //設定玩家目前的行為，讓玩家device的冒險區塊去抓到個別的AVGid(抓那個事件完成的)
            GlobalValues.GameValues.PlayerActionNow = GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;

            AVGData avgData = null;

            //要不要從PlayerData.ThisTurnAdventureAVGIDList這個list去抓(7/30改:看起來是抓Playerdata暫存AVGID目的地 初始值設定-1 ，事件發生條件尚未滿足或是當週已經事件完成
            //詳細既在之前寫在else內容是當時寫在instantiate prefap prefap/UIBtnFourTimesOneDay.prefap attach to script
            if (isFromPlayerData)
            {
                // A stored -1, or an ID with no AVGData, gives null and skips the re-check.
                avgData = Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[i]);

                if (avgData != null)
                {
                    AVGData tmpAVGData = AVGManager.CheckAndGetAVGEvent();

                    // A stored AVG already in ThisCheckAVGList is kept as it is; any other is
                    // re-evaluated, and the stored ID is overwritten with the fresh result or -1,
                    // even when isJustCheck is true.
                    if(!GlobalValues.GameValues.ThisCheckAVGList.Contains(avgData))
                    {
                        //假如該avg event的判斷符合條件則pass 否則就直接把原本儲存的ID覆蓋掉
                        if (tmpAVGData != null)
                        {
                            GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[i] = tmpAVGData.ID;
                        }
                        else//而這認為尚未完成所以參數歸-1
                        {
                            GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[i] = -1;
                        }
                        avgData = tmpAVGData;
                    }
                    
                }
            }
            else
            {
                avgData = AVGManager.CheckAndGetAVGEvent();
            }

            //這邊要取出目前周数排程是哪一個avgdata
            if (avgData != null)
            {
                //假如多留會使得按鈕顯示圖像需要驚歎號時，為與時間有相關則告訴畫面要開啟驚歎號，不過目前AVG開放條件的判斷都不是取決於週數
                //所以該判斷是配合舊檔保底 type 4不出現驚嘆號->未來新的事件型態且舊檔相容，KEY有可能是決策點(選擇或是轉換劇情)或是AVG作者要強制玩家閱讀而呈現驚嘆號的type
                if (GlobalValues.AVG_PARAMETER.TYPE_COULD_SHOW_TIP_IN_MAIN_MENU[avgData.Type] && isHasAdventureTime && isHasAdventure && !GlobalValues.GameValues.PlayerData.HasAVGList.Contains(avgData.ID))
                {
                    isCheckMyAVGID = true;
                }

                //假如輸入false則是存入玩家global var裡記錄，如果是true他會在檢查當週avg檢查不到後next的時候存到global var上
                if (!isJustCheck)
                {
                    // Only isJustCheck false stores the result here; with true, the list changes
                    // only through the isFromPlayerData refresh above.
                    GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[i] = avgData.ID;
                }
                
            }
            else
            {
                if (!isJustCheck)
                {
                    GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[i] = -1;
                }
                    
            }

            GlobalValues.GameValues.PlayerActionNow = GAME_PARAMETER.PlayerAction_ENUM.NOTHING;

        }

        return isCheckMyAVGID;
    }

    /// <summary>
    /// 新任務出現時，把玩家持有任務list裡的任務依捷音執行檢查，看看哪個任務要換
    /// </summary>
    /// <param name="newAVGID">新w事件id</param>
    public static void NewQuest(int newAVGID)
    {
        // Advances quest slots when the AVG with ID newAVGID is reached. Every quest whose AVGID
        // matches is taken in table order, and its Type picks the 1-based slot in HasQuestList, so
        // Type 2 writes index 1. That slot takes the new quest ID, the matching HasQuestNewTipList
        // entry is set to 1 and the new-quest tip is shown. A quest is skipped when HasQuestList
        // has fewer than Type entries.
        List<QuestData> newQuests = new List<QuestData>();

        //檢查partid來鎖定需要換何種活動，假如過於複雜渴望需要以其他判別方式來來判定是否要換最短時間歷遍則直接給 ID_quest裡存partid
        int tmpQuestDataArrLength = GlobalValues.GameValues.QuestDataArr.Length;
        for (int i = 0; i < tmpQuestDataArrLength; i++)
        {
            if(newAVGID == GlobalValues.GameValues.QuestDataArr[i].AVGID)
            {
                newQuests.Add(GlobalValues.GameValues.QuestDataArr[i]);
            }
        }

        int tmpNewQuestsLength = newQuests.Count;
        for (int i = 0; i < tmpNewQuestsLength; i++)
        {
            if (newQuests[i] != null && GlobalValues.GameValues.PlayerData.HasQuestList.Count >= newQuests[i].Type)
            {
                //把目前持有的小於type的歸0(code歸0是等於顯示已完成的活動)
                int preIndex = 0;
                int tmpQuestDataLength = GlobalValues.GameValues.QuestDataArr.Length;
                for (int j = 0; j < tmpQuestDataLength; j++)
                {
                    if (GlobalValues.GameValues.QuestDataArr[j].Type == newQuests[i].Type)
                    {
                        // preIndex ends as the ID of the last quest in QuestDataArr with this
                        // Type, because each later match overwrites it.
                        preIndex = GlobalValues.GameValues.QuestDataArr[j].ID;
                    }
                }

                // When the slot already holds that last quest of its Type, break ends the loop, so
                // any further matching quests are not processed either.
                if (GlobalValues.GameValues.PlayerData.HasQuestList[newQuests[i].Type - 1] == preIndex)
                {
                    break;
                }

                //最後再設定塞入下一個活動ID值
                GlobalValues.GameValues.PlayerData.HasQuestList[newQuests[i].Type - 1] = newQuests[i].ID;
                GlobalValues.GameValues.PlayerData.HasQuestNewTipList[newQuests[i].Type - 1] = 1;

                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 用於傳入名字來置換robot上image的材質球，若名字為null則為清除材質球設定
    /// 判斷有任一執行type時，是判斷其名字是否開頭為type裡的值
    /// 如果有兩個以上為指定的材質則會都被更換
    /// </summary>
    /// <param name="name">材質的名字(name : null為清除材質設定)不需要lower去判斷是因為在該方法內會 parse成小寫</param>
    /// <param name="kind">要執行更換指定區域的材質球type:Head/Body/else</param>
    public static void RobotMaterial(string name, string kind ="")
    {
        // Sets the material of every Image under the robot. The string null, not a null reference,
        // clears all materials. With an empty kind every image takes the named material; Head,
        // Body and Limbs limit it to images whose names start with HD, BD and HA, and any other
        // kind changes nothing. The name is lowercased for the MaterialResLoadDic lookup, so the
        // key must be stored in lower case.
        Image[] subImages = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot].GetComponentsInChildren<Image>();
        int tmpSubImagesLength = subImages.Length;
        for (int i = 0; i < tmpSubImagesLength; i++)
        {
            if (name == "null")
            {
                subImages[i].material = null;
            }
            else if (kind == "")
            {
                subImages[i].material = GlobalValues.GameObjs.MaterialResLoadDic[name.ToLower()];
            }
            else
            {
                if (kind == "Head" && subImages[i].transform.name.Substring(0, 2) == "HD")
                {
                    subImages[i].material = GlobalValues.GameObjs.MaterialResLoadDic[name.ToLower()];
                }
                if (kind == "Body" && subImages[i].transform.name.Substring(0, 2) == "BD")
                {
                    subImages[i].material = GlobalValues.GameObjs.MaterialResLoadDic[name.ToLower()];
                }
                if (kind == "Limbs" && subImages[i].transform.name.Substring(0, 2) == "HA")
                {
                    subImages[i].material = GlobalValues.GameObjs.MaterialResLoadDic[name.ToLower()];
                }
            }
            
            
        }
    }

    /// <summary>
    /// 給定eq 把eq裡各雖能力咖依比較判斷並回傳最大值的能力咖數值字串(失敗則回傳第一個能量數值字串)
    /// </summary>
    /// <param name="eq"></param>
    /// <returns></returns>
    public static string GetEqAttrMaxStr(EquipmentData eq)
    {
        // Returns the name of the highest of the four attributes. Aggregate keeps x only when it
        // is strictly greater, so a tie goes to the entry compared later: with entries enumerated
        // in the order added, Strength 5, Drive 5, Calculation 3 and Performance 1 give Drive.
        Dictionary<string, int> dictionaryForAttr = new Dictionary<string, int>();
        dictionaryForAttr.Add("Strength", eq.Strength);
        dictionaryForAttr.Add("Drive", eq.Drive);
        dictionaryForAttr.Add("Calculation", eq.Calculation);
        dictionaryForAttr.Add("Performance", eq.Performance);

        return dictionaryForAttr.Aggregate((x,y) => x.Value > y.Value ? x : y).Key;
    }

    /// <summary>
    /// 把目前開啟的詳細遊戲說明強制關閉，給restart或是其他目前所有遊戲模式逕往此restart功能去做設定用
    /// </summary>
    public static void CheckToCloseWithReStasrt()
    {
        //Close 詳細商店說明window
        if (GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].activeInHierarchy)
        {
            // Hides the shop, quest and backpack description panels that are currently active;
            // inactive ones are left alone.
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].GetComponent<UIView>().Hide(true);
        }


        //Close 詳細任務說明window
        if (GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionPanel].activeInHierarchy)
        {
            GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>().Hide(true);
        }


        //Close 背包資料說明window
        if (GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].activeInHierarchy)
        {
            GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>().Hide(true);
        }
    }

    /// <summary>
    /// 把角色身上外貌給設定回到匪根原本的外貌(穿著與材質)
    /// </summary>
    public static void ResetAinoEQAndMaterial()
    {
        //把目前身上穿戴的東西抓出來並穿在身上，不是Reset裡念經
        int equipArrLength = Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
        // Dresses the robot in what PlayerData.EquipNowList says is worn, one category at a time.
        // EquipmentPanelLastChooseIDList is updated for each category before EquipSurface runs,
        // because EquipSurface reads that list. CheckEquipBug follows every category with the worn
        // body, so the bug overlay is applied again on top each time; all robot materials are
        // cleared at the end.
        for (int i = 0; i < equipArrLength; i++)
        {
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i] = GlobalValues.GameValues.PlayerData.EquipNowList[i];

            EquipSurface(GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY]);
        }

        //零時指定材質的地方也給他Reset(這是靠背景position、牆壁tag去判斷眼睛分解?)
        RobotMaterial("null");
    }

    /// <summary>
    /// 因為有這個遊戲需要restart後重新開始的機制，所以把restart轉為一種方式，可以根據程式不同地方呼叫進來，把里待deley解條。
    /// 讓其可以在各地方做一些restart的方法撰寫
    /// </summary>
    public static void ReStart()
    {
        // Returns the game to the start menu: closes description panels, ends any running
        // conversation, hides the log, switches music to BGM_START_MENU with half-second fades,
        // closes the system panel, turns off the settings and auto-play toggles, shows the start
        // menu and plays its intro animation. onConversationEnd listeners are removed before the
        // conversation is closed, so closing it does not run those handlers.
        CheckToCloseWithReStasrt();

        //為了防止意外發生，先判別一次如果partner還有對話則把對話強制結束
        if (DialogueManager.currentConversationState != null)
        {
            //強制跳過AVG
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].GetComponentInChildren<Toggle>().isOn = false;

            //把整個事件結束關閉reset flag 轉換language預設值為系統值
            GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();

            PixelCrushers.DialogueSystem.DialogueManager.ConversationController.Close();

        }

        if (GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Log].activeInHierarchy)
        {
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Log].SetActive(false);
        }


        //回復最開始背景資料(bgm、battle場景所移動向素材回復原狀、legacy原先設定材質球，動作全部回復原狀)
        PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_START_MENU, 0.5f, 0.5f);

        //關閉可能存在的 system panel
        GameEventMessage.SendEvent("CloseSystemPanel");

        //取消手動式設定快速轉換
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().isOn = false;

        //設定為start貴在按鈕不可用
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(true);

        //restart新遊戲泪滴技術前先把game scene 泪滴號碼回到原本
        ReturnMainPanel();

        //重設目前為可以右鍵狀態
        GlobalValues.GameValues.isCouldRightClick = true;

        //把load group給進來展示狀態
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuPanelLoadGroup].SetActive(false);

        //把開始狀態做開啟
        GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Show(false);

        //設定AVG畫面重新初始並關閉自動播放
        GlobalValues.GameValues.IsAutoPlay = false;
        // The auto-play toggle mirrors IsAutoPlay, which was just set to false.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.IsAutoPlay;

        //把robot原本身上材質刷新(眼睛、身體)
        RobotMaterial("null");

        //按下後把暫存字串優先播出來
        StartMenuAnime();
    }


    /// <summary>
    /// 根據是否有通關判斷播放匪根坐下的動畫
    /// </summary>
    public static void StartMenuAnime()
    {
        //如果當通關時間大於0 則執行專屬空無的通關畫面
        if (GetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.PASS_TIME) > 0)
        {
            // A saved PASS_TIME above 0 selects the AinoFloat_2 start animation; otherwise
            // AinoFloat_1 plays.
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartAnimeObj].GetComponent<Animator>().Play("AinoFloat_2");
        }
        else
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartAnimeObj].GetComponent<Animator>().Play("AinoFloat_1");
        }
    }

    /// <summary>
    /// 撥放好結局底下text fade ouit的動畫
    /// </summary>
    public static void GoodEnddingFadeOutState()
    {
        // Jumps the ending animator straight to its FadeOut state.
        GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.EnddingObj].GetComponent<Animator>().Play("FadeOut");
    }

    /// <summary>
    /// 把好結局的計算後結果做顯示動畫
    /// </summary>
    public static void GoodEnddingResultState()
    {
        // Jumps the ending animator straight to its Result state.
        GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.EnddingObj].GetComponent<Animator>().Play("Result");
    }

    /// <summary>
    /// 給予一個條件字串的list，檢查各資料表裡的條件式，假如都合乎條件則執行steam achievement的執行(執行時要先確定steam app是否有啟動)
    /// </summary>
    /// <param name="ConditionList">要檢查的條件list</param>
    public static void SteamAchievement(List<string> ConditionList)
    {
        // Matches game conditions of the form kind_value against each SteamData entry's
        // ConditionList and unlocks the achievements that pass. For each input condition, each of
        // an entry's conditions with the same kind is checked: AVG-kind values must be equal,
        // SCORE-kind input must be at least the table value. A failing check breaks out of that
        // entry, conditions of another kind are skipped, and an entry is added only when the
        // passing check is its last condition.
        List<string> achievementNameList = new List<string>();

        int conditionCount = ConditionList.Count;
        for (int i = 0; i < conditionCount; i++)
        {
            // The part before the first underscore is the kind and the part after it the value, so
            // every condition needs an underscore.
            string[] conditionParamsStrArr = ConditionList[i].Split('_');
            string conditionKindStr = conditionParamsStrArr[0];
            int steamDataArrLength = GlobalValues.GameValues.SteamDataArr.Length;
            for (int j = 0; j < steamDataArrLength; j++)
            {
                int dataConditionListCount = GlobalValues.GameValues.SteamDataArr[j].ConditionList.Count;
                for (int k = 0; k < dataConditionListCount; k++)
                {
                    string[] dataConditionParamsStrArr = GlobalValues.GameValues.SteamDataArr[j].ConditionList[k].Split('_');
                    string dataConditionKindStr = dataConditionParamsStrArr[0];

                    if(conditionKindStr == dataConditionKindStr)
                    {
                        //假如該條件式的分類為AVG系列(累積通關場次然後獲得成就或是因某原因造成玩家沒且只去玩某系列指定作者遊戲造成的玩家通關成就)
                        if(conditionKindStr == GlobalValues.GAME_PARAMETER.STEAM_ACHIEVEMENT_KIND_AVG)
                        {
                            //判斷是否有持有資料表裡的清單，假如沒持有則可以直接break 否則轉至繼續去判斷其他條件式
                            //目前判斷一定是同時判斷(AND)
                            if(conditionParamsStrArr[1] != dataConditionParamsStrArr[1])
                            {
                                // break leaves only this entry's condition loop; the outer loop
                                // goes on with the next SteamData entry.
                                break;
                            }
                            else
                            {
                                //當跑至最後一個條件時，如果還繼續執行表示持有有該結局
                                if(k == GlobalValues.GameValues.SteamDataArr[j].ConditionList.Count - 1)
                                {
                                    //假如判斷完持有則塞入符合的持有清單裡
                                    achievementNameList.Add(GlobalValues.GameValues.SteamDataArr[j].APIName);
                                }
                            }
                        }
                        else if(conditionKindStr == GlobalValues.GAME_PARAMETER.STEAM_ACHIEVEMENT_KIND_SCORE)//假如是判斷分數項目則要
                        {
                            // Scores compare as integers: an input value of 80 passes a table
                            // value of 50 and fails one of 100.
                            int conditionVal = 0;
                            int dataConditionVal = 0;

                            //玩家目前條件要Parse到整數並成功
                            if (int.TryParse(conditionParamsStrArr[1], out conditionVal))
                            {
                                //資料條件式裡要Parse到整數且也成功
                                if (int.TryParse(dataConditionParamsStrArr[1], out dataConditionVal))
                                {
                                    //假如玩家目前條件小於資料表裡的數值則直接跳出(不符合)
                                    if (conditionVal < dataConditionVal)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        //判斷到最後一個條件時仍有做到才加入achievement表
                                        if (k == GlobalValues.GameValues.SteamDataArr[j].ConditionList.Count - 1)
                                        {
                                            //假如判斷完持有則塞入符合的持有清單裡
                                            achievementNameList.Add(GlobalValues.GameValues.SteamDataArr[j].APIName);
                                        }
                                    }
                                }
                                else
                                {
                                    // Either value failing to parse is logged, and that check
                                    // neither adds the entry nor breaks out.
                                    Debug.LogError("SteamData裡APIName為:["+ GlobalValues.GameValues.SteamDataArr[j].APIName+ "]的條件式裡["+dataConditionParamsStrArr[1]+ "]無法轉成整數");
                                }
                            }
                            else
                            {
                                Debug.LogError("傳入的參數:["+ conditionParamsStrArr[1] + "]無法轉成整數");
                            }

                        }
                    }
                    

                }


            }
        }


        //執行成就功能 (要在steam app該機器啟用狀態下執行才可以)
        if (achievementNameList.Count != 0)
        {
            int achievementNameListCount = achievementNameList.Count;
            for (int i = 0; i < achievementNameListCount; i++)
            {
                // SteamAPI.Init is attempted before each achievement, and an achievement whose
                // attempt fails is skipped. StoreStats follows every SetAchievement, and the same
                // name can appear more than once when several input conditions match one entry.
                if (SteamAPI.Init())
                {
                    //執行匪根裡的achievement
                    SteamUserStats.SetAchievement(achievementNameList[i]);

                    //儲存數值
                    SteamUserStats.StoreStats();
                }
            }
            
        }

    }

    /// <summary>
    /// 把訊息加到player 的message清單裡，並開啟message 顯示到玩家螢幕上(目前思考沒有需要在使用此方式傳遞BUG訊息，BUG訊息只能有手機做為輔助)
    /// </summary>
    /// <param name="addWords">要加的訊息</param>
    public static void SystemMsgAddWords(string addWords, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM msgKind = GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING)
    {
        // Appends a message to the on-screen system log when GameValues.IsLog is on, and does
        // nothing otherwise. Once the existing text reaches 10000 characters it is written to a
        // timestamped file through DataManager.WriteLog and the panel restarts with a notice
        // pointing to that file. ERROR and WARNNING messages are wrapped in a red italic banner,
        // messages are separated by a blank line, and the view then scrolls to the bottom.
        if (GlobalValues.GameValues.IsLog)
        {
            GameObject setGameObject;
            setGameObject = GlobalValues.GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.gameObject;

            string preWords = setGameObject.GetComponent<Text>().text;

            //假如原先字串超過10000字則存取為log檔並順便把目前預設檔案清除(目前user端並沒有刪除文件或是手動清除功能，只能進入檔案刪除，未來可以新增)
            if (preWords.Length >= 10000)
            {
                // The file name carries the date and the time to the second, so two rollovers
                // within the same second share one name.
                string noteLogTitle = "PrototypeClearLog_" + DateTime.Now.ToString("yyyy-MM-dd[HH：mm：ss]") + ".txt";
                DataManager.WriteLog(noteLogTitle, preWords);

                preWords = "<color='#3bcdb2'>[資料清空]將其檔案放在" + GlobalValues.SYSTEM_PARAMETER.FILE_PATH + "Logs/" + noteLogTitle+ "</color>";
                setGameObject.GetComponent<Text>().text = preWords;
            }

            //假如為 error log訊息則依照規則做附加條件字串，讓後續方便做顯示
            if (msgKind == GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR)
            {
                addWords = "<i><color='#ff0000'>*****Error*****\n"+addWords+ "\n*****Error*****</color></i>";
            }
            else if (msgKind == GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.WARNNING)
            {
                addWords = "<i><color='#ff0000'>*****Warnning*****\n" + addWords + "\n*****Warnning*****</color></i>";
            }

            //加入現在的系統訊息到系統資訊欄上
            if (preWords == "")
            {
                setGameObject.GetComponent<Text>().text = addWords;
            }else
            {
                setGameObject.GetComponent<Text>().text = preWords + "\n\n" + addWords;

            }

            // Stopping first means only the latest scroll stays scheduled; when several messages
            // arrive within 0.01 s, the view scrolls once after the last. Any other helper
            // coroutine on the scroll view object is stopped too.
            StopMyAllCoroutine(GlobalValues.GameObjs.SystemMsgScrollViewObj);
            RunMyCoroutine(GlobalValues.GameObjs.SystemMsgScrollViewObj, systemMsgAddWordsAction, 0.01f);
        }
        
    }

    /// <summary>
    /// 把潘卡細顯示到字串上(基本上字串VAR型態 , property型態才會被抓取，還有方式可以private欄位去獲取，但波及層面過廣，沒必要為偷看方便把所有方法欄位都給public/protect/internal方式讓外界可讀取)
    /// ps.只有project類別裡的項目
    /// </summary>
    public static void ShowAllPlayerData()
    {
        // Clears the player data panel and lists, for each type in VarForGodMode.ClassType, its
        // public properties and fields through showClassVar. Only the PlayerData type is given an
        // instance; every other type receives null as its target object.
        GameObject setGameObject;
        setGameObject = GlobalValues.GameObjs.PlayerDataScrollViewObj.GetComponent<ScrollRect>().content.gameObject;
        setGameObject.GetComponent<Text>().text = "";


        Type dataClassType = GlobalValues.GameValues.PlayerData.GetType();

        int tmpClassCount = GlobalValues.VarForGodMode.ClassType.Length;
        for (int i = 0; i < tmpClassCount; i++)
        {
            object forObj = null;
            if (GlobalValues.VarForGodMode.ClassType[i] == typeof(PlayerData))
            {
                forObj = (PlayerData)GlobalValues.GameValues.PlayerData;
            }

            showClassVar(GlobalValues.VarForGodMode.ClassType[i],forObj, setGameObject);
        }
    }

    /// <summary>
    /// 把傳入的參數物件(泛用型，取決於enum) 取出對方的public屬性名稱並顯示到傳入的物件(一般textobj會出傳出相當大的字數need popup/dropdow)上顯示出來(參數限制不含list有的型態判斷)
    /// </summary>
    /// <param name="type"></param>
    /// <param name="obj"></param>
    /// <param name="textObj"></param>
    private static void showClassVar(Type type, object obj, GameObject textObj)
    {
        // Appends one line per public property, then per public field, of type as Name:value,
        // skipping names in NotShowInPlayerPanel. Integer and string lists print comma-separated,
        // so [1, 2, 3] becomes 1,2,3; dictionaries print key->value pairs, equipment units ID(LVn)
        // and job units ID Success:n. Any other value uses its string form, so a null shows as
        // nothing after the colon.
        Type dataClassType = GlobalValues.GameValues.PlayerData.GetType();

        #region 抓取物件裡的properties為 "值型態" 做文字顯示

        int tmpPropertiesCount = type.GetProperties().Length;
        for (int i = 0; i < tmpPropertiesCount; i++)
        {

            string tmpMsg = "";
            PropertyInfo tmpInfo = type.GetProperties()[i];
            string tmpVarName = tmpInfo.Name;
            if (GlobalValues.VarForGodMode.NotShowInPlayerPanel.Contains(tmpVarName))
            {
                continue;
            }

            if (tmpInfo.PropertyType == typeof(List<int>))
            {
                string listStr = "";
                List<int> tmpListVal = (List<int>)tmpInfo.GetValue(obj);
                int tmpListValCount = tmpListVal.Count;
                for (int j = 0; j < tmpListValCount; j++)
                {
                    if (j != tmpListValCount - 1)
                    {
                        listStr += tmpListVal[j] + ",";
                    }
                    else
                    {
                        listStr += tmpListVal[j];
                    }
                }
                tmpMsg = tmpVarName + ":" + listStr;
            }
            else if (tmpInfo.PropertyType == typeof(List<string>))
            {
                string listStr = "";
                List<string> tmpListVal = (List<string>)tmpInfo.GetValue(obj);
                if (tmpListVal != null)
                {
                    int tmpListValCount = tmpListVal.Count;
                    for (int j = 0; j < tmpListValCount; j++)
                    {
                        if (j != tmpListValCount - 1)
                        {
                            listStr += tmpListVal[j] + ",";
                        }
                        else
                        {
                            listStr += tmpListVal[j];
                        }
                    }
                }

                tmpMsg = tmpVarName + ":" + listStr;
            }
            else if (tmpInfo.PropertyType == typeof(Dictionary<int, int>))
            {
                string resultStr = "";
                Dictionary<int, int> tmpListVal = (Dictionary<int, int>)tmpInfo.GetValue(obj);
                int j = 0;

                foreach (KeyValuePair<int, int> unit in tmpListVal)
                {
                    if (j != tmpListVal.Count - 1)
                    {
                        resultStr += unit.Key + "->" + unit.Value + ",";
                    }
                    else
                    {
                        resultStr += unit.Key + "->" + unit.Value;
                    }

                    j++;
                }

                tmpMsg = tmpVarName + ":" + resultStr;
            }
            else if (tmpInfo.PropertyType == typeof(Dictionary<string, bool>))
            {
                string resultStr = "";
                Dictionary<string, bool> tmpListVal = (Dictionary<string, bool>)tmpInfo.GetValue(obj);
                int j = 0;

                foreach (KeyValuePair<string, bool> unit in tmpListVal)
                {
                    if (j != tmpListVal.Count - 1)
                    {
                        resultStr += unit.Key + "->" + unit.Value.ToString() + ",";
                    }
                    else
                    {
                        resultStr += unit.Key + "->" + unit.Value.ToString();
                    }

                    j++;
                }

                tmpMsg = tmpVarName + ":" + resultStr;

            }
            else if (tmpInfo.PropertyType == typeof(List<PlayerHasEquipItemUnit>))
            {
                string listStr = "";
                List<PlayerHasEquipItemUnit> tmpListVal = (List<PlayerHasEquipItemUnit>)tmpInfo.GetValue(obj);

                int tmpListValCount = tmpListVal.Count;
                for (int j = 0; j < tmpListValCount; j++)
                {
                    if (j != tmpListValCount - 1)
                    {
                        listStr += tmpListVal[j].ID + "(LV" + tmpListVal[j].LV + "),";
                    }
                    else
                    {
                        listStr += tmpListVal[j].ID + "(LV" + tmpListVal[j].LV + ")";
                    }
                }
                tmpMsg = tmpVarName + ":" + listStr;
            }
            else if (tmpInfo.PropertyType == typeof(List<PlayerHasJobUnit>))
            {
                string listStr = "";
                List<PlayerHasJobUnit> tmpListVal = (List<PlayerHasJobUnit>)tmpInfo.GetValue(obj);

                int tmpListValCount = tmpListVal.Count;
                for (int j = 0; j < tmpListValCount; j++)
                {
                    if (j != tmpListValCount - 1)
                    {
                        listStr += tmpListVal[j].ID + " Success:" + tmpListVal[j].GoodTime + ",";
                    }
                    else
                    {
                        listStr += tmpListVal[j].ID + " Success:" + tmpListVal[j].GoodTime;
                    }
                }
                tmpMsg = tmpVarName + ":" + listStr;
            }
            else
            {
                tmpMsg = tmpVarName + ":" + tmpInfo.GetValue(obj);

            }

            // Each line is appended by reading and rewriting the whole Text, so the panel text is
            // rebuilt once per member.
            Text tmpTxt = textObj.GetComponent<Text>();
            string preWord = tmpTxt.text;
            tmpTxt.text = preWord + tmpMsg + "\n";
        }
        #endregion

        #region 抓取物件裡的欄位 "值型態" 做文字顯示

        // Fields get the same treatment, with only List<int> formatted specially and everything
        // else printed in its string form.
        int tmpFieldsCount = type.GetFields().Length;
        for (int i = 0; i < tmpFieldsCount; i++)
        {

            string tmpMsg = "";
            FieldInfo tmpInfo = type.GetFields()[i];
            string tmpVarName = tmpInfo.Name;
            if (GlobalValues.VarForGodMode.NotShowInPlayerPanel.Contains(tmpVarName))
            {
                continue;
            }

            if (tmpInfo.FieldType == typeof(List<int>))
            {
                string listStr = "";
                List<int> tmpListVal = (List<int>)tmpInfo.GetValue(obj);
                int tmpListValCount = tmpListVal.Count;
                for (int j = 0; j < tmpListValCount; j++)
                {
                    if (j != tmpListValCount - 1)
                    {
                        listStr += tmpListVal[j] + ",";
                    }
                    else
                    {
                        listStr += tmpListVal[j];
                    }
                }
                tmpMsg = tmpVarName + ":" + listStr;
            }
            else
            {
                tmpMsg = tmpVarName + ":" + tmpInfo.GetValue(obj);
            }

            Text tmpTxt = textObj.GetComponent<Text>();
            string preWord = tmpTxt.text;
            tmpTxt.text = preWord + tmpMsg + "\n";
        }
        #endregion
    }

    /// <summary>
    /// 傳入任何繼承DataParent的物件，把裡面的物件(fields)行列值顯示出來再任何指定的texrt上
    /// ps.只有project類別裡的項目
    /// </summary>
    /// <param name="chosenData">要印出來的DataParent</param>
    /// <param name="setTextObj">即將要顯示的文字物件(搭配tmp/text使用)</param>
    /// <param name="isAddBefore">目前要顯示的文字物件裡是否需要辨識先前的文字</param>
    /// <param name="addWords">假如要加先前的文字要對先前文字加上相關注釋文字</param>
    public static void showAllVarValue(DataParent chosenData, GameObject setTextObj,bool isAddBefore = false,string addWords = "")
    {
        // Formats every public property of chosenData's runtime type as Name:value lines.
        // Non-generic values print their string form, List<int> and List<string> go through
        // showListVar, and other generic types are left out. The result replaces setTextObj's
        // Text, or with isAddBefore is appended after addWords to the text already there.
        string tmpVarMsg = "";

        Type dataClassType = chosenData.GetType();

        #region 抓取物件裡的properties為 "值型態" 做文字顯示

        int tmpLength = dataClassType.GetProperties().Length;

        for (int i = 0; i < tmpLength; i++)
        {

            //假如沒有找到是泛型則強制塞入;類型後續不要擺一起
            if (!dataClassType.GetProperties()[i].GetValue(chosenData).GetType().IsGenericType)
            {
                // The branch is chosen by the runtime type of each value rather than the declared
                // property type, so every property needs a non-null value for GetType.
                tmpVarMsg += dataClassType.GetProperties()[i].Name + ":" + dataClassType.GetProperties()[i].GetValue(chosenData)+"\n";
            }
            else if(dataClassType.GetProperties()[i].GetValue(chosenData).GetType() == typeof(List<int>))
            {
                showListVar<int>(chosenData, dataClassType, ref tmpVarMsg, i);
            }
            else if (dataClassType.GetProperties()[i].GetValue(chosenData).GetType() == typeof(List<string>))
            {
                showListVar<string>(chosenData, dataClassType, ref tmpVarMsg, i);
            }
        }

        #endregion

        if (isAddBefore)
        {
            Text tmpTxt = setTextObj.GetComponent<Text>();
            string preString = tmpTxt.text;
            tmpTxt.text = preString + addWords + tmpVarMsg;
        }
        else
        {
            setTextObj.GetComponent<Text>().text = tmpVarMsg;
        }
    }

    /// <summary>
    /// 抓取傳入物件的欄位為list<></>泛型集合去顯示資訊
    /// </summary>
    /// <param name="chosenData">資料集合物件</param>
    /// <param name="dataType">要注意中的variable在哪個物件類型裡，不能丟null，getType是最佳做法</param>
    /// <param name="tmpStr">要塞字串的字串庫</param>
    /// <param name="varIndex">要存入的property位置</param>
    private static void showListVar<T>(DataParent chosenData,Type dataType, ref string tmpStr, int varIndex)
    {
        // Appends Name: and then the items separated by commas, ending with a line break; an empty
        // list writes a fixed placeholder word on its own line instead. varIndex indexes the same
        // GetProperties array that showAllVarValue walked, since both read it from the same type.
        tmpStr += dataType.GetProperties()[varIndex].Name + ":";
        List<T> tmpListValues = (List<T>)dataType.GetProperties()[varIndex].GetValue(chosenData);
        int tmpListValuesCount = tmpListValues.Count;
        for (int j = 0; j < tmpListValuesCount; j++)
        {
            if (j != tmpListValuesCount - 1)
            {
                tmpStr += tmpListValues[j] + ",";
            }
            else
            {
                tmpStr += tmpListValues[j]+"\n";
            }
        }
        if (tmpListValuesCount == 0)
        {
            tmpStr += "沒有\n";
        }
    }

    /// <summary>
    /// 顯示沒有個別的改裝資碼
    /// </summary>
    public static void ShowModifyNoData()
    {
        // Replaces the invention info text with No Data.
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text = "No Data";
    }

    /// <summary>
    /// 顯示所選中裝備的實際資料項目
    /// </summary>
    /// <param name="thisEqIndexInData">該裝備於datasource中的資料</param>
    /// <param name="thiseqID">裝備id</param>
    public static void ShowEquipmentData(EquipmentData thisEqIndexInData, int thiseqID)
    {
        // Shows the selected equipment's properties in the equipment info panel through
        // showAllVarValue, replacing the previous text; only the data object feeds the output.
        showAllVarValue(thisEqIndexInData, GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentInfo]);
    }

    /// <summary>
    /// 給定動態設定滑桿數值為模式，讓滑桿呈現彈跳剛開始快，最後再越來越慢，當移動到0.7時彈跳，讓其看起來像有多段彈跳般
    /// </summary>
    /// <param name="value">input滑桿目前的值</param>
    /// <param name="isAdd">判斷該事件是否為加</param>
    /// <param name="var1">彈跳最高點1傳入值</param>
    /// <param name="var2">原點</param>
    /// <param name="var3">彈跳最高點2傳入值</param>
    /// <returns></returns>
    public static float GetMySliderRealValue(float value, float var1, float var2, float var3, bool isAdd = true)
    {
        // Maps a slider value in 0..1 onto two straight segments through three points: var1 at 0,
        // var2 at 0.5 and var3 at 1. With var1 0, var2 1 and var3 0.7, an input of 0.25 gives 0.5
        // and 0.75 gives 0.85, so the output climbs to var2 and then falls back toward var3.
        // Inputs outside 0..1 extend the nearer segment.
        float retVal = 0;

        if (isAdd)
        {
            if (value < 0.5f)
            {
                retVal = var1 + (((value / 0.5f) * (var2 - var1)));
            }
            else
            {
                retVal = var2 + (((value - 0.5f) / 0.5f) * (var3 - var2));
            }
        }
        else
        {
            // This branch works from 1 - value; tracing it, value 0 gives var1, 0.5 gives var2 and
            // 1 gives var3, the same end points as the isAdd branch.
            if (1-value < 0.5f)
            {
                retVal = var3 + (((1 - value) / 0.5f) * (var2 - var3));
            }
            else
            {
                retVal = var2 + (((1 - value - 0.5f) / 0.5f) * (var1 - var2));
            }
        }

        return retVal;
    }

}
