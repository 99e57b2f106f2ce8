/*
 * Copies the two objects set in the inspector into GlobalValues.GameObjs during Awake. Start then
 * asks the loading panel's LoadingPercent to run LogoToInGame, after that global has been set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoInit : MonoBehaviour
{
    public GameObject AllSceneLoadingPanel;
    public GameObject SceneLoaderObj;
    private void Awake()
    {
        GlobalValues.GameObjs.AllSceneLoadingPanel = AllSceneLoadingPanel;
        GlobalValues.GameObjs.SceneLoaderObj = SceneLoaderObj;
    }

    void Start()
    {
        GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<LoadingPercent>().LogoToInGame();
    }
}
