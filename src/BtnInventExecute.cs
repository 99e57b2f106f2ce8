/*
 * Invent button; Awake installs InventExecute, which base OnBtn then runs.
 */
using UnityEngine;

public class BtnInventExecute : BtnPlayerActionExecute
{
    void Awake()
    {
        playerActionExecute = new InventExecute();
    }

    public override void OnBtn()
    {

    	base.OnBtn();
    }
}
