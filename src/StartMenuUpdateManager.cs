/*
 * On every frame that Escape is held, activates and shows StartMenuInit's static end-confirmation
 * panel.
 */
using UnityEngine;

public class StartMenuUpdateManager : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKey("escape"))
        {
            StartMenuInit.EndConfirmPanel.SetActive(true);
            StartMenuInit.EndConfirmPanel.GetComponent<Doozy.Engine.UI.UIView>().Show(false);
        }
    }
}
