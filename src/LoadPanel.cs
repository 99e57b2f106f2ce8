/*
 * Fills the load screen's slot list. For each slot, commonDealDataInfor builds a Hashtable of
 * display fields from GlobalValues.GameValues.SaveFileJSONNodeArr and appends it to
 * unit_lists_data. setAllData then applies that data to the units. The list is rebuilt whenever
 * the panel is enabled or its page changes.
 */
using Doozy.Engine.UI;
using Doozy.Engine;
using System.Collections;
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class LoadPanel : CreateListParent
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
    /// Slots with a save show its "Date" and can be clicked. Empty slots hide the date and are not
    /// interactable, so no empty file can be loaded.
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
            unit_date.Add("Interactable", true);//property
        }
        else
        {
            unit_date.Add("active_TextmeshNotChangeFont_name", false);
            unit_date.Add("active_textmesh_noData", false);
            unit_date.Add("Interactable", false);//property
        }

        string saveStr = "";
        // Pads the slot number to three digits: 7 becomes "No.007", 42 becomes "No.042", 123 stays
        // "No.123".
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

        unit_lists_data.Add(unit_date);
    }

   

    /// <summary>
    /// Adds a filler entry; when no-data units are not shown, the "activeAll" flag set to false
    /// hides it.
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
        // Data is rebuilt before base.OnEnable, so the list reflects save files written while the
        // panel was hidden.
        updateNewData();
        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    public void updateNewData()
    {
        initData();
        setAllData();
    }

}
