/*
 * Animator state behaviour that plays the configured sound through GlobalFuncs.PlayAudio on state
 * entry, skipping empty names.
 */
using UnityEngine;

public class AnimeNodeAudioPlay : StateMachineBehaviour
{
    public string Kind, AudioName;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(Kind != "" && AudioName != ""){
            GlobalFuncs.PlayAudio(Kind, AudioName, 0.5f, 0.5f);
        }
    }
}
