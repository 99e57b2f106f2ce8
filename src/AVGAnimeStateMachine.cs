using UnityEngine;
using Doozy.Engine.UI;

/// <summary>
/// Animator state hook; when the BeforeAVGExit state is entered, it hides the pre-dialogue panel
/// and then starts the dialogue.
/// </summary>
public class AVGAnimeStateMachine : StateMachineBehaviour
{  
    //  OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
        if (stateInfo.IsName("BeforeAVGExit")){//有側寫過所以使用ischnaging 操作
            
            //setactive(false)
            UIView BeforeAVGPanelUIView = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<UIView>();
            // The callback is attached before Hide so that the panel is turned off and
            // BeforeAVGEndHandle runs only after the hide animation finishes. It replaces any
            // earlier callback.
            BeforeAVGPanelUIView.HideBehavior.OnFinished.Action = (x)=>{
                GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].SetActive(false);
                GlobalFuncs.BeforeAVGEndHandle();
            };
            BeforeAVGPanelUIView.Hide(false);
        }

        
    }

}
