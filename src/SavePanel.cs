/*
 * Fills the save screen's slot list the same way as the load panel, from
 * GlobalValues.GameValues.SaveFileJSONNodeArr. Here every slot stays interactable, and empty slots
 * show a no-data label instead of a date. The list is rebuilt when the panel is enabled, on page
 * change, and after a save. Disabling the panel also disables the separate save-execute button.
 */
using Doozy.Engine.UI;
using Doozy.Engine;
using System.Collections;
using UnityEngine;
using GlobalValues;

public class SavePanel : CreateListParent
{
    public override void Awake()
    {
        //CreateTableScrollView
        base.Awake();
    }

    void initData()
    {
        // Passes 100 to the shared list setup.
        commonInitData(100);
    }

   

    /// <summary>
    /// Slots with a save show their "Date"; empty ones turn on the no-data text so an empty slot
    /// can be chosen.
    /// </summary>
    protected override void commonDealDataInfor(int index)
    {
        Hashtable unit_date = new System.Collections.Hashtable();

        string dateStr = "";
        if (GlobalValues.GameValues.SaveFileJSONNodeArr[index] != null)
        {
            dateStr = (string)GlobalValues.GameValues.SaveFileJSONNodeArr[index]["Date"];
            unit_date.Add("TextmeshNotChangeFont_name", dateStr);
            unit_date.Add("active_TextmeshNotChangeFont_name", true);
            unit_date.Add("active_textmesh_noData", false);
        }
        else
        {
            unit_date.Add("active_TextmeshNotChangeFont_name", false);
            unit_date.Add("active_textmesh_noData", true);
        }

        string saveStr = "";
        // Three-digit padding: index 5 gives "No.005", 57 gives "No.057", 100 gives "No.100".
        if (index < 10)
        {
            saveStr = "00" + index;
        }
        else if (index < 100 && index >= 10)
        {
            saveStr = "0" + index;
        }
        else
        {
            saveStr = "" + index;
        }

        unit_date.Add("TextmeshNotChangeFont_number", "No." + saveStr);
        // Set for every slot, so existing saves can be overwritten.
        unit_date.Add("unitInteractable", true);

        unit_lists_data.Add(unit_date);
    }

   

    /// <summary>
    /// Adds one extra entry past the real slots; "activeAll" false hides it unless no-data units
    /// are to be shown.
    /// </summary>
    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable unit_field = new System.Collections.Hashtable();
        if (is_show_the_no_data_unit == false)
        {
            unit_field.Add("activeAll", false);
        }
        unit_lists_data.Add(unit_field);
    }
    protected override void OnEnable()
    {
        // Refreshes before base.OnEnable so the list matches the current save files.
        updateNewData();
        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    private void OnDisable()
    {
        // Leaves the save-execute button disabled whenever the save panel closes.
        GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SaveBtnExecute].GetComponent<UnityEngine.UI.Button>().interactable = false;
    }


    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
