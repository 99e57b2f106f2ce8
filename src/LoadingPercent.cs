/*
 * Loads the InGame scene asynchronously from the coroutine that LogoToInGame starts, and writes a
 * loading fraction into shared game values every frame until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPercent : MonoBehaviour
{
    public GameObject NumberObj;

    public void LogoToInGame()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        yield return null;

        var asyncOper = SceneManager.LoadSceneAsync("InGame");
        asyncOper.allowSceneActivation = false;

        while (!asyncOper.isDone)
        {
            GlobalValues.GameValues.LoadingPercent1 = asyncOper.progress;
            // The published value averages this load with LoadingPercent2: 0.9 and 0.5 give 0.7.
            GlobalValues.GameValues.LoadingPercent = GlobalValues.GameValues.LoadingPercent1 * 0.5f + GlobalValues.GameValues.LoadingPercent2 * 0.5f;

            // Progress stops at 0.9 while activation is held off, so activation is switched on at
            // that point to let the load finish.
            if (asyncOper.progress >= 0.9f)
            {
                asyncOper.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
