/*
 * Builds a list of UI units under a group object from a list of Hashtables, one table per unit. In
 * the normal mode it clones a template unit as needed, places the clones in a line or a grid
 * (optionally wrapped in page containers), fills each clone's children from prefix-named keys, and
 * then sizes the group and its scroll rect. A subclass first calls commonInitData, which runs the
 * virtual commonDealDataInfor hook for each data index, and then calls setAllData, which drives
 * createUnitList, createUnits and assignUnitUnitValues. Awake caches the template and group sizes
 * those steps rely on. PageBtn and OnEnable keep the page buttons, the page texts and the visible
 * page in step with pageNowNumber. In custom mode a fixed set of units is filled page by page
 * instead of cloned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
/// <summary>
/// Base component for data-driven lists, with virtual hooks (commonDealDataInfor,
/// dealMoreThanAllDataUnit, WhenPageChangeDo) for subclasses to fill data and react to page
/// changes.
/// </summary>
public class CreateListParent : MyMonoBehaviour
{
    /// <summary>
    /// When true, createUnitList uses custom_create_units as the unit list, creates no clones, and
    /// skips the group and scroll rect sizing.
    /// </summary>
    public bool is_custom = false;//是不是自訂義,就是只有下列物件母體一個,下面的母體都不算自訂義

    /// <summary>
    /// Used in array order as the unit list in custom mode; data is only assigned when there are at
    /// least as many of these as data entries.
    /// </summary>
    public GameObject[] custom_create_units;//自訂義的Unit

    /// <summary>
    /// OnEnable updates the page controls only when this is true and all five page objects are
    /// assigned; in custom mode it also makes commonInitData fill exactly one set of custom units
    /// per page.
    /// </summary>
    public bool is_page = false;//相當於grid的type裡面換頁的部分
    public GameObject group_pages_obj;//把換頁的東西包含起來
    public GameObject btn_left_obj;//向左翻
    public GameObject btn_right_obj;//向右翻
    public GameObject text_pageNow_obj;//第幾頁
    public GameObject text_pageMax_obj;//總頁數
    public bool is_show_the_no_data_unit = false;
    /// <summary>
    /// Template unit that createUnits clones; Awake reads its RectTransform size into unit_width
    /// and unit_height, and every position and size calculation builds on those values.
    /// </summary>
    public GameObject create_unit;
    public enum ListType
    {
        InLine,
        Grid,
    }

    /// <summary>
    /// InLine steps each unit by unit_distance along list_direct; Grid places units by column and
    /// row index using the grid distances and page_direct.
    /// </summary>
    public ListType list_type = ListType.Grid;

    public enum UnitType
    {
        Button,
        Image,
    }

    /// <summary>
    /// Only Button units get the on_btn_script components added to the template and the listener
    /// messages sent to each clone.
    /// </summary>
    public UnitType unit_type = UnitType.Button;

    //是換頁的
    public bool isShowAllPage = false;//true表示所有page都創造出來，但只顯示第一頁
    public float grid_distance_x;//按鈕之間的距離
    public float grid_distance_y;//按鈕之間的距離

    public float leaning_dis_x = 0f;//裡面的傾斜(x處)
    public float leaning_dis_y = 0f;//裡面的傾斜(y處)
    /// <summary>
    /// Together with one_page_rows: when both are non-zero the grid is split into page_obj
    /// containers of one_row_nums * one_page_rows units each; when only the rows are set, the units
    /// per row are derived from the data count.
    /// </summary>
    public int one_row_nums = 0;//目前一列有幾個
    public int one_page_rows = 0;//目前一頁有幾列
    /// <summary>
    /// Created in Awake only for a Grid with both one_row_nums and one_page_rows non-zero, and
    /// every access in this class is guarded by that same condition or by a null check.
    /// </summary>
    private List<GameObject> page_obj_list;//排版成好幾页顯示
    public float page_distance_x;//按鈕之間的距離X
    public float page_distance_y;//按鈕之間的距離Y
    /// <summary>
    /// Set by createUnitList only when page_direct is right; PageBtn shifts the group by this width
    /// plus page_distance_x per page step.
    /// </summary>
    float one_page_width;
    float one_page_height;

    public GameObject list_group_obj;


    public enum BtnType
    {
        ChangePanel,
        MsgBox,
        Mydata,
        Etc,
    }
    /// <summary>
    /// Selects the argument array that createUnits sends to each clone's addListener; Etc sends no
    /// addListener message at all.
    /// </summary>
    public BtnType btn_type = BtnType.ChangePanel;
    public bool isAutoAddListener = true;
    /// <summary>
    /// Sent as the only element of the addListener argument array when btn_type is Mydata.
    /// </summary>
    protected System.Object myData = null;

    /// <summary>
    /// Each asset's name is treated as a component type name: it is added to the template before
    /// cloning and removed again afterward.
    /// </summary>
    public TextAsset[] on_btn_script;
    public bool is_add_long_press_func = false;

    public TextAsset[] msg_on_btn_script;

    public enum IsScrollRect
    {
        Yes,
        No,
    }
    public IsScrollRect is_scroll_rect = IsScrollRect.No;
    /// <summary>
    /// When assigned, createUnitList resizes the group and turns each scroll axis on only if the
    /// content is larger than this object's rect on that axis.
    /// </summary>
    public GameObject scroll_rect_obj;
    public bool scroll_rect_horizontal = false;
    public bool scroll_rect_vertical = true;
    /// <summary>
    /// Extra padding added to the computed content width and height before the group is resized.
    /// </summary>
    public float delta_scroll_rect_width = 0;
    public float delta_scroll_rect_height = 0;

    /// <summary>
    /// Step between consecutive inline units: the unit size along list_direct plus delta_dis. For
    /// example, a unit height of 100 with delta_dis 20 gives a step of 120.
    /// </summary>
    protected float unit_distance;
    protected int list_data_count;
    /// <summary>
    /// One Hashtable per unit, consumed by assignUnitUnitValues; commonInitData replaces it with an
    /// empty list, and createUnitList reads its Count, so it must be set before setAllData runs.
    /// </summary>
    protected List<Hashtable> unit_lists_data;
    /// <summary>
    /// Clones are appended in creation order, so units[i] always receives unit_lists_data[i]; in
    /// custom mode createUnitList replaces the list with the custom units.
    /// </summary>
    private List<GameObject> units = new List<GameObject>();
    protected int pages = 1;
    /// <summary>
    /// Defaults that Awake overwrites with the group rect size in non-custom mode.
    /// </summary>
    protected float list_width = 640f;
    protected float list_height = 880f;
    protected int nowChildCounts = 0;
    private int unit_list_nums = 0;
    private int unit_list_display_nums = 0;
    /// <summary>
    /// Template size cached in Awake and used for every offset, page width and content size.
    /// </summary>
    private float unit_width;
    private float unit_height;
    private int display_unit_last_index = 0;



    private Vector2 list_group_oPos;
    /// <summary>
    /// World position of the group captured in Awake before any paging; OnEnable restores it, which
    /// undoes the sideways shifts made by PageBtn.
    /// </summary>
    private Vector3 list_group_obj_o_position;
    private int _pageNowNumber = 1;
    /// <summary>
    /// The setter clamps the value to the range 1..pages. With pages 3, setting 5 stores 3 and
    /// setting 0 stores 1; with pages 0, setting 1 stores 0 and then the second check raises it
    /// back to 1.
    /// </summary>
    protected int pageNowNumber
    {
        set
        {
            if (value <= 0)
            {
                _pageNowNumber = 1;
            }
            else if (value > this.pages)
            {
                _pageNowNumber = this.pages;
            }
            else
            {
                _pageNowNumber = value;
            }
            if (_pageNowNumber <= 0)
            {
                _pageNowNumber = 1;
            }
            else if (_pageNowNumber > this.pages)
            {
                _pageNowNumber = this.pages;
            }
        }
        get
        {

            return _pageNowNumber;
        }
    }

    public GlobalValues.GeneralValues.Direct_ENUM list_direct = GlobalValues.GeneralValues.Direct_ENUM.down;//中間那塊怎麼排下去
    public float delta_dis = 20f;//全部個別間距
    public GlobalValues.GeneralValues.Direct_ENUM page_direct = GlobalValues.GeneralValues.Direct_ENUM.right;//全部頁面間距(依grid)
    public Vector2 init_pos = new Vector2(0f, 0f);//第一個按鈕的位置

    public ChangePanelCtrlValues change_panel_values = new ChangePanelCtrlValues();
    public MsgBoxCtrlValues msg_values = new MsgBoxCtrlValues();

    /// <summary>
    /// Non-custom lists cache the layout sizes here that later steps depend on, and both modes wire
    /// the page buttons to PageBtn.
    /// </summary>
    public virtual void Awake()
    {
        if (this.is_custom)
        {
            if (this.is_page)
            { //目前沒有任何這種需求會使用到的需求, 換頁需求是抽卡來的,所以他是is_custom=false的.

            }
        }
        else
        {

            // Stored as a world position, so OnEnable can put the group back exactly where it
            // started.
            this.list_group_obj_o_position = this.list_group_obj.transform.position;
            RectTransform unit_rt = this.create_unit.GetComponent<RectTransform>();


            unit_width = unit_rt.rect.width;
            unit_height = unit_rt.rect.height;

            RectTransform group_rt = this.list_group_obj.GetComponent<RectTransform>();

            this.list_width = group_rt.rect.width;
            this.list_height = group_rt.rect.height;
            this.list_group_oPos = group_rt.anchoredPosition;
            //大小需要傳進去group的,可是改的時候記得初始的值也要改

            if (this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.down || this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.up)
            {
                // For vertical lists the step uses the unit height; for horizontal lists it uses
                // the unit width.
                this.unit_distance = unit_height + this.delta_dis;
                unit_list_display_nums = Mathf.FloorToInt((this.list_height - (Mathf.Abs(this.init_pos.y) - (unit_height / 2))) / unit_distance);
                display_unit_last_index = unit_list_display_nums - 1;
                unit_list_nums = unit_list_display_nums * 3;

            }
            else if (this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.left || this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
            {
                this.unit_distance = unit_width + this.delta_dis;
            }

            if (this.list_type == ListType.Grid)
            {
                if (this.one_row_nums != 0 && this.one_page_rows != 0)//如果定死了每列有幾個, 和每頁有幾列的話
                {
                    // The only place this list is created, so paged grids need Awake to run before
                    // any units are built.
                    this.page_obj_list = new List<GameObject>();
                }
            }
        }
        // The left button starts non-interactable because paging starts on page one.
        if (this.btn_left_obj != null && this.btn_left_obj.GetComponent<Button>() != null)
        {//左邊按鈕
            UnityEngine.Events.UnityAction newfunc =
            () => { this.PageBtn(GlobalValues.GeneralValues.Direct_ENUM.left); };
            this.btn_left_obj.GetComponent<Button>().onClick.AddListener(newfunc);
            this.btn_left_obj.GetComponent<Button>().interactable = false;
        }
        if (this.btn_right_obj != null && this.btn_right_obj.GetComponent<Button>() != null)
        {//右邊按鈕
            UnityEngine.Events.UnityAction newfunc =
            () => { this.PageBtn(GlobalValues.GeneralValues.Direct_ENUM.right); };
            this.btn_right_obj.GetComponent<Button>().onClick.AddListener(newfunc);
        }
    }

    /// <summary>
    /// Adds each listed component type to the template if it is missing, so every clone made
    /// afterward carries it; the type is resolved from the asset's name with Type.GetType.
    /// </summary>
    private void addPerfabUnitScript()
    {
        if (this.unit_type == UnitType.Button)
        {
            for (int i = 0, _max = this.on_btn_script.Length; i < _max; i++)
            {
                string script_text_name = this.on_btn_script[i].name;
                if (!this.create_unit.GetComponent(script_text_name))
                {
                    System.Type FooType = Type.GetType(script_text_name);
                    this.create_unit.AddComponent(FooType);
                }
            }

        }
    }

    /// <summary>
    /// Entry point that builds the list with the cached settings; unit_lists_data must already be
    /// filled, normally through commonInitData.
    /// </summary>
    public void setAllData()
    {

        createUnitList(this.list_direct, this.delta_dis, this.unit_distance, this.init_pos,
                       this.list_width, this.list_height, this.create_unit);
    }


    /// <summary>
    /// Dispatches on each key's text before its first underscore, compared without case. tf is the
    /// child found by the whole key, so "Text_title" sets the Text on the child named "Text_title";
    /// prefixes such as textColor, visible, active and color instead target the child named by the
    /// rest of the key. Unrecognised prefixes, and size, change nothing.
    /// </summary>
    public void assignUnitUnitValues(GameObject unit_unit, Hashtable unit_unit_datas)
    {
        foreach (DictionaryEntry item in unit_unit_datas)
        {
            string o_key_name = item.Key.ToString();
            Transform tf = unit_unit.transform.Find(o_key_name);
            // "image_item" splits into "image" and "item", and only the first part picks the
            // branch.
            string[] o_key_name_split = o_key_name.Split('_');
            string o_key_name_kind = o_key_name_split[0];
            if (o_key_name_kind.ToLower() == ("Text".ToLower()))    //Text 前綴
            {
                //文字
                Text tf_text = tf.GetComponent<Text>();
                tf_text.text = unit_unit_datas[o_key_name] + "";

            }
            else if (o_key_name_kind.ToLower() == ("textColor".ToLower()))
            {
                // Removes the prefix and its underscore: "textColor_label" targets the child named
                // "label".
                string o_key_name_obj_name = o_key_name.Substring(o_key_name_kind.Length + 1);
                GameObject text_obj = unit_unit.transform.Find(o_key_name_obj_name).gameObject;
                Color text_obj_color = (Color)unit_unit_datas[o_key_name];
                text_obj.GetComponent<Text>().color = text_obj_color;

            }
            else if (o_key_name_kind.ToLower() == ("textMesh".ToLower()))   //textMesh 前綴物件
            {
                //文字
                TMPro.TextMeshProUGUI tf_text_mesh = tf.GetComponent<TMPro.TextMeshProUGUI>();
                tf_text_mesh.text = unit_unit_datas[o_key_name] + "";
                // The font is first taken from the global table for the current language, then a
                // CustomFont on the child or its children can override it.
                tf_text_mesh.font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                CustomFont _cf = tf.GetComponentInChildren<CustomFont>();

                if (_cf != null)
                {
                    #region 变更字体
                    // A null font entry keeps the global font, and a size entry of -1 keeps the
                    // current size; otherwise both fontSize and fontSizeMax are set.
                    if (_cf.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != null)
                        tf_text_mesh.font = _cf.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    #endregion
                    #region 变更字体大小
                    if (_cf.FontSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != -1)
                    {
                        tf_text_mesh.fontSizeMax = _cf.FontSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                        tf_text_mesh.fontSize = _cf.FontSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    }
                    #endregion
                }
            }
            else if (o_key_name_kind.ToLower() == ("textMeshNotChangeFont".ToLower()))
            {
                //文字
                TMPro.TextMeshProUGUI tf_text_mesh = tf.GetComponent<TMPro.TextMeshProUGUI>();
                tf_text_mesh.text = unit_unit_datas[o_key_name] + "";
            }
            else if (o_key_name_kind.ToLower() == ("textMeshColor".ToLower()))
            {
                string o_key_name_obj_name = o_key_name.Substring(o_key_name_kind.Length + 1);
                GameObject text_obj = unit_unit.transform.Find(o_key_name_obj_name).gameObject;
                Color text_obj_color = (Color)unit_unit_datas[o_key_name];
                text_obj.GetComponent<TextMeshProUGUI>().color = text_obj_color;

            }
            else if (o_key_name_kind.ToLower() == ("InputField".ToLower()))
            {
                // The field is cleared first so that the comma joins below start from empty text.
                unit_unit.transform.Find(o_key_name).GetComponent<InputField>().text = "";
                // A plain value is written as its string unless that string is empty; List<int>
                // values are joined with commas, for example [3, 5, 8] gives "3,5,8", and
                // equipment and job lists are joined by their ID in the same way.
                if (!unit_unit_datas[o_key_name].GetType().IsGenericType)
                {   //不是泛用 所以不是(List<>)因為他是某個人List<>長甚麼樣子由後面決定是int,字串,或別的
                    if (unit_unit_datas[o_key_name] + "" != "")
                    {
                        unit_unit.transform.Find(o_key_name).GetComponent<InputField>().text = unit_unit_datas[o_key_name] + "";
                    }
                }
                else if (unit_unit_datas[o_key_name].GetType() == typeof(List<System.Int32>))
                {
                    List<System.Int32> id_list = unit_unit_datas[o_key_name] as List<System.Int32>;
                    for (int j = 0; j < id_list.Count; j++)
                    {
                        if (j != id_list.Count - 1)
                        {
                            var tmp_inp = unit_unit.transform.Find(o_key_name).GetComponent<InputField>();
                            tmp_inp.text = tmp_inp.text + id_list[j] + ",";
                        }
                        else
                        {
                            var tmp_inp = unit_unit.transform.Find(o_key_name).GetComponent<InputField>();
                            tmp_inp.text = tmp_inp.text + id_list[j];
                        }
                    }
                }
                else if (unit_unit_datas[o_key_name].GetType() == typeof(List<PlayerHasEquipItemUnit>))
                {
                    List<PlayerHasEquipItemUnit> id_list = unit_unit_datas[o_key_name] as List<PlayerHasEquipItemUnit>;
                    for (int j = 0; j < id_list.Count; j++)
                    {
                        if (j != id_list.Count - 1)
                        {
                            var tmp_inp = unit_unit.transform.Find(o_key_name).GetComponent<InputField>();
                            tmp_inp.text = tmp_inp.text + id_list[j].ID + ",";
                        }
                        else
                        {
                            var tmp_inp = unit_unit.transform.Find(o_key_name).GetComponent<InputField>();
                            tmp_inp.text = tmp_inp.text + id_list[j].ID;
                        }
                    }
                }
                else if (unit_unit_datas[o_key_name].GetType() == typeof(List<PlayerHasJobUnit>))
                {
                    List<PlayerHasJobUnit> id_list = unit_unit_datas[o_key_name] as List<PlayerHasJobUnit>;
                    for (int j = 0; j < id_list.Count; j++)
                    {
                        if (j != id_list.Count - 1)
                        {
                            var tmp_inp = unit_unit.transform.Find(o_key_name).GetComponent<InputField>();
                            tmp_inp.text = tmp_inp.text + id_list[j].ID + ",";
                        }
                        else
                        {
                            var tmp_inp = unit_unit.transform.Find(o_key_name).GetComponent<InputField>();
                            tmp_inp.text = tmp_inp.text + id_list[j].ID;
                        }
                    }
                }
            }
            else if (o_key_name_kind.ToLower() == ("imageShow".ToLower()))  //show_image 前綴
            {
                // The boxed value is unboxed as bool and sets whether the child is active.
                bool tf_bool = (bool)unit_unit_datas[o_key_name];
                if (tf_bool.GetType() == typeof(bool))   //用於『控制是否顯示』的 bool 成員變數
                {                                        //判斷值是否為 bool 類型
                    tf.gameObject.SetActive(tf_bool);        // true 顯示 / false 隱藏
                }
            }
            else if (o_key_name_kind.ToLower() == ("unitInteractable".ToLower()) || o_key_name_kind.ToLower() == ("interactable".ToLower()))
            {
                // A Button on the unit itself is preferred over a Toggle; if it has neither, the
                // key has no effect.
                Button unit_unit_Button = unit_unit.GetComponent<Button>();
                Toggle unit_unit_Toggle = unit_unit.GetComponent<Toggle>();
                if (unit_unit_Button != null)
                {
                    unit_unit_Button.interactable = (bool)unit_unit_datas[o_key_name];
                }
                else if (unit_unit_Toggle != null)
                {
                    unit_unit_Toggle.interactable = (bool)unit_unit_datas[o_key_name];
                }
            }
            else if (o_key_name_kind.ToLower() == ("image".ToLower()))  // image 前綴    //"image_item" "image_cell" "image_sprite"
            {//如果這個物件的名稱(對應到這個key值的子物件名稱)是image的話
                // A null value leaves the current sprite; otherwise any CanvasGroup on the child
                // is set back to fully opaque before the sprite is assigned.
                if (unit_unit_datas[o_key_name] != null)
                {
                    if (tf.GetComponent<CanvasGroup>() != null)
                    {
                        tf.GetComponent<CanvasGroup>().alpha = 1;
                    }
                    RectTransform tf_rectTransform = tf.GetComponent<RectTransform>();
                    Sprite tf_sprite = (unit_unit_datas[o_key_name] as Sprite);
                    tf.GetComponent<Image>().sprite = tf_sprite;
                }

            }
            else if (o_key_name_kind.ToLower() == ("btnImageChangeNormal".ToLower()))   //btnImageChangeNormal 前綴按鈕通常態圖片
            {
                Sprite the_img = (unit_unit_datas[o_key_name] as Sprite);
                // Changes the Image on the button's target graphic, which is the sprite shown in
                // the normal state.
                unit_unit.GetComponent<Button>().targetGraphic.gameObject.GetComponent<Image>().sprite = the_img;
            }
            else if (o_key_name_kind.ToLower() == ("btnImageChangeHighlighted".ToLower()))  // btnImageChangeHighlighted 前綴按鈕高亮圖片
            {
                Sprite the_img = (unit_unit_datas[o_key_name] as Sprite);
                // SpriteState is a struct, so it is rebuilt from the current state with one sprite
                // replaced and then assigned back; the pressed, selected and disabled branches
                // below follow the same pattern.
                SpriteState set_img = new SpriteState();
                SpriteState original_state = unit_unit.GetComponent<Button>().spriteState;
                set_img.highlightedSprite = the_img;
                set_img.pressedSprite = original_state.pressedSprite;
                set_img.selectedSprite = original_state.selectedSprite;
                set_img.disabledSprite = original_state.disabledSprite;
                unit_unit.GetComponent<Button>().spriteState = set_img;
            }
            else if (o_key_name_kind.ToLower() == ("btnImageChangePressed".ToLower()))      // btnImageChangePressed 前綴按鈕按壓圖片
            {
                Sprite the_img = (unit_unit_datas[o_key_name] as Sprite);
                SpriteState set_img = new SpriteState();
                SpriteState original_state = unit_unit.GetComponent<Button>().spriteState;
                set_img.highlightedSprite = original_state.highlightedSprite;
                set_img.pressedSprite = the_img;
                set_img.selectedSprite = original_state.selectedSprite;
                set_img.disabledSprite = original_state.disabledSprite;
                unit_unit.GetComponent<Button>().spriteState = set_img;
            }
            else if (o_key_name_kind.ToLower() == ("btnImageChangeSelected".ToLower()))     // btnImageChangeSelected 前綴按鈕被選中圖片
            {
                Sprite the_img = (unit_unit_datas[o_key_name] as Sprite);
                SpriteState set_img = new SpriteState();
                SpriteState original_state = unit_unit.GetComponent<Button>().spriteState;
                set_img.highlightedSprite = original_state.highlightedSprite;
                set_img.pressedSprite = original_state.pressedSprite;
                set_img.selectedSprite = the_img;
                set_img.disabledSprite = original_state.disabledSprite;
                unit_unit.GetComponent<Button>().spriteState = set_img;
            }
            else if (o_key_name_kind.ToLower() == ("btnImageChangeDisabled".ToLower()))     // btnImageChangeDisabled 前綴按鈕不可點擊圖片
            {
                Sprite the_img = (unit_unit_datas[o_key_name] as Sprite);
                SpriteState set_img = new SpriteState();
                SpriteState original_state = unit_unit.GetComponent<Button>().spriteState;
                set_img.highlightedSprite = original_state.highlightedSprite;
                set_img.pressedSprite = original_state.pressedSprite;
                set_img.selectedSprite = original_state.selectedSprite;
                set_img.disabledSprite = the_img;
                unit_unit.GetComponent<Button>().spriteState = set_img;
            }
            else if (o_key_name_kind.ToLower() == ("group".ToLower()))      //group 前綴 子群組
            {
                // Recursion with the child as the new root, so the keys inside the nested table
                // are looked up under that child.
                Hashtable group_datas = (Hashtable)unit_unit_datas[o_key_name];
                this.assignUnitUnitValues(tf.gameObject, group_datas);
            }
            else if (o_key_name_kind.ToLower() == ("visible".ToLower()))    //visible 前綴變數控制是否顯示
            {
                // Removes the prefix: "visible_icon" shows or hides the child "icon".
                string o_key_name_obj_name = o_key_name.Substring(o_key_name_kind.Length + 1);
                GameObject o_key_name_kind_value = unit_unit.transform.Find(o_key_name_obj_name).gameObject;
                bool o_key_name_kind_name = (bool)unit_unit_datas[o_key_name];
                o_key_name_kind_value.SetActive(o_key_name_kind_name);
            }
            else if (o_key_name_kind.ToLower() == ("alpha".ToLower()))
            {
                // Sets the CanvasGroup on the unit root; the value must be a boxed float, since
                // unboxing another numeric type throws InvalidCastException.
                unit_unit.GetComponent<CanvasGroup>().alpha = (float)unit_unit_datas[o_key_name];
                // alpha → 修改父物件的透明度
            }
            else if (o_key_name_kind.ToLower() == ("color".ToLower()))
            {
                this.setUnitColor(o_key_name, o_key_name_kind, unit_unit, unit_unit_datas);
            }
            else if (o_key_name_kind.ToLower() == ("size".ToLower()))
            {
            }
            else if (o_key_name_kind.ToLower() == ("active".ToLower()))
            {
                string _key_name = o_key_name.Substring(o_key_name_kind.Length + 1);
                GameObject _key_name_kind_value = unit_unit.transform.Find(_key_name).gameObject;
                bool _key_t = (bool)unit_unit_datas[o_key_name];
                _key_name_kind_value.SetActive(_key_t);
            }
            else if (o_key_name_kind.ToLower() == ("activeAll".ToLower()))
            {
                // Runs after createUnitList has activated the unit, so data can still hide the
                // whole unit.
                unit_unit.SetActive((bool)unit_unit_datas[o_key_name]);
            }
            else if (o_key_name_kind.ToLower() == ("toggleIsOn".ToLower()))
            {
                unit_unit.GetComponent<Toggle>().isOn = (bool)unit_unit_datas[o_key_name];
            }

        }
    }
    /// <summary>
    /// Makes the unit count match the data, fills each unit, and in non-custom mode sizes the group
    /// and sets up the scroll rect. Components are added to the template before any cloning and
    /// removed after layout.
    /// </summary>
    private void createUnitList(GlobalValues.GeneralValues.Direct_ENUM list_direct, float delta_dis, float unit_distance,
                                Vector2 init_pos, float list_width, float list_height, GameObject create_uni)
    {
        addPerfabUnitScript();

        //下面的,物件裡面有,然後現在lists表示照理這個物件應該要弄的份量

        this.list_data_count = this.unit_lists_data.Count;
        // Number of units that already exist under the group before this build.
        int exused_nums = 0;
        if (is_custom)
        {
            units = new List<GameObject>();
            for (int i = 0, _custom_max = this.custom_create_units.Length; i < _custom_max; i++)
            {
                units.Add(this.custom_create_units[i].gameObject);
            }
        }
        else
        {
            Transform list_group_obj_tf = list_group_obj.transform;
            this.nowChildCounts = list_group_obj_tf.childCount;
            //如果物件有份量那為了讓物件份量與實際需求份量,price=實際需求份量-物件已有份量,這之後如果是正數,物件需要創造東西
            if (nowChildCounts > 0)
            {
                // A first child named "page_obj" means units sit inside page containers, so their
                // children are summed; two pages holding 6 and 2 units give 8.
                if (nowChildCounts > 0 && !(list_group_obj_tf.GetChild(0).name == "page_obj"))//不是page「情況一」
                {
                    exused_nums = list_group_obj_tf.childCount;
                }
                else
                {//已經有page根「情況二」
                    for (int ii = 0; ii < nowChildCounts; ii++)
                    {
                        exused_nums = exused_nums + list_group_obj_tf.GetChild(ii).childCount;
                    }
                }
            }
            // With 10 data entries and 8 existing units, 2 clones are created starting at index 8.
            int price = list_data_count - exused_nums;//物件減現有、出數量(如果該物件母體下unit不足的話就會生產)
            int add_index = exused_nums;//第n號東西
            if (price > 0)
            {
                createUnits(add_index, price);
            }
            else
            {
                // Units beyond the data count are hidden rather than destroyed, so they can be
                // used again in a later build.
                for (int i = list_data_count; i < exused_nums; i++)
                {
                    units[i].SetActive(false);
                }
            }
        }
        // Each unit is activated before its values are assigned, so data keys such as activeAll
        // can still change that.
        if (units.Count >= list_data_count)
        {
            for (int i = 0; i < list_data_count; i++)
            {
                if (units[i] != null)
                {
                    units[i].SetActive(true);
                    Hashtable unit_unit = this.unit_lists_data[i];
                    this.assignUnitUnitValues(units[i], unit_unit);
                }
            }
        }
        //最後 以下如果不是is_custom的話
        if (!is_custom)
        {
            float set_width = 0;
            float set_height = 0;
            if (this.list_type == ListType.Grid)
            {
                if (this.one_row_nums != 0 && this.one_page_rows != 0)//如果定死了每列有幾個 和 每頁有幾列的話
                {
                    // In a fixed paged grid the page count is the number of pages the current rows
                    // fill. Every page after the first starts hidden unless isShowAllPage is
                    // set.
                    int one_page_units = this.one_row_nums * this.one_page_rows;
                    // Integer ceiling: 13 units at 12 per page give (13 + 11) / 12 = 2 pages.
                    this.pages = (list_data_count + one_page_units - 1) / one_page_units;
                    if (!this.isShowAllPage)
                    {
                        if (this.pages > 1)
                        {
                            for (int i = 1; i < this.pages; i++)
                            {
                                this.page_obj_list[i].SetActive(false);
                            }
                        }
                    }
                }
            }
            // Removes the components added earlier, now that the clones have been made.
            delPerfabUnitScript();
            if (this.list_type == ListType.InLine)
            {
                if (this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.up ||
                    this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.down)
                {

                    // Vertical inline size: 5 units of height 100 with delta_dis 20 and init_pos.y
                    // -60 give 60 + 500 + 80 = 640, plus the height padding.
                    set_width = this.unit_width + Mathf.Abs(init_pos.x) + this.delta_scroll_rect_width;
                    set_height = Mathf.Abs(init_pos.y) + this.unit_height * list_data_count +
                                           this.delta_dis * (list_data_count - 1) + this.delta_scroll_rect_height;

                }
                else if (this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.left ||
                        this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    set_height = unit_height + Mathf.Abs(init_pos.y) + this.delta_scroll_rect_height;
                    set_width = Mathf.Abs(init_pos.x) + this.unit_width * list_data_count +
                                            this.delta_dis * (list_data_count - 1) + this.delta_scroll_rect_width;
                }
            }
            else if (this.list_type == ListType.Grid)
            {
                if (this.page_direct == GlobalValues.GeneralValues.Direct_ENUM.down)
                {
                    // Grid width counts one_row_nums columns of unit width plus the gap for each
                    // column, starting after the initial x offset.
                    set_width = Mathf.Abs(init_pos.x) + (this.grid_distance_x + this.unit_width) * one_row_nums + this.delta_scroll_rect_width;
                    if (one_page_rows == 0)
                    {
                        // Without a fixed row count per page, height grows to the rows needed,
                        // rounded up. Example: 10 units, 4 per row gives 3 rows. A one_row_nums of
                        // 0 uses as many units per row as fit the list width, as createUnits does.
                        int row_nums = this.one_row_nums != 0 ? this.one_row_nums : Mathf.FloorToInt(this.getListWidth() / this.unit_width);
                        int need_rows = list_data_count / row_nums;
                        if (list_data_count % row_nums != 0)
                        {
                            need_rows += 1;
                        }
                        set_height = Mathf.Abs(init_pos.y) + (this.grid_distance_y + this.unit_height) * need_rows + this.delta_scroll_rect_height;
                    }
                    else
                    {
                        set_height = Mathf.Abs(init_pos.y) + (this.grid_distance_y + this.unit_height) * one_page_rows + this.delta_scroll_rect_height;
                    }
                }
                else if (this.page_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    // For pages laid out to the right, unless the fixed grid above set it, pages is
                    // recounted from the group's direct children, which are the page containers.
                    if (this.page_obj_list == null)
                    {
                        this.pages = this.list_group_obj.transform.childCount;
                    }
                    // Page size: 4 units of width 100 with grid_distance_x 10 give 4 * 100 + 3 *
                    // 10 = 430.
                    this.one_page_width = this.unit_width * one_row_nums + (one_row_nums - 1) * this.grid_distance_x;
                    this.one_page_height = this.unit_height * one_page_rows + (one_page_rows - 1) * this.grid_distance_y;
                    // Total width is the page widths plus the gaps between pages, plus the leaning
                    // offset of the last row.
                    set_width = this.one_page_width *
                                            this.pages + (this.pages - 1) * this.page_distance_x +
                                            this.delta_scroll_rect_width + this.leaning_dis_x * (this.one_page_rows - 1);
                    set_height = this.one_page_height + this.delta_scroll_rect_height;

                }
            }
            if (this.scroll_rect_obj)
            {
                // The group is resized first, and each scroll axis is turned on only when the
                // content is larger than the viewport rect on that axis.
                this.list_group_obj.GetComponent<RectTransform>().sizeDelta = new Vector2(set_width, set_height);
                RectTransform scroll_rect_rt = this.scroll_rect_obj.GetComponent<RectTransform>();
                float scroll_rect_width = scroll_rect_rt.rect.width;
                float scroll_rect_height = scroll_rect_rt.rect.height;
                if (set_height <= scroll_rect_height)
                {
                    this.scroll_rect_vertical = false;
                }
                else
                {
                    this.scroll_rect_vertical = true;
                }
                if (set_width <= scroll_rect_width)
                {
                    this.scroll_rect_horizontal = false;
                }
                else
                {
                    this.scroll_rect_horizontal = true;
                }
                this.scroll_rect_obj.GetComponent<ScrollRect>().horizontal = this.scroll_rect_horizontal;
                this.scroll_rect_obj.GetComponent<ScrollRect>().vertical = this.scroll_rect_vertical;
            }
        }
    }

    //邏輯=>創造多少{ 複製unit,連結新複製的與母體,當新複製的不屬於次物件時移動到次物件上,
    //並從資料內容調整子物件各個屬性 }
    private void createUnits(int add_index, int create_unit_nums)
    {
        // Local copies, because the units per row can be derived below when one_row_nums is zero.
        int per_nums = this.one_row_nums;
        int per_pages = this.one_page_rows;
        for (int i = 0; i < create_unit_nums; i++)
        {
            GameObject unit_unit = Instantiate(create_unit);
            if (this.unit_type == UnitType.Button && this.isAutoAddListener)
            {
                // Messages use DontRequireReceiver, so clones without these methods are skipped
                // without an error.
                unit_unit.SendMessage("setAddLongPressFunc", this.is_add_long_press_func, SendMessageOptions.DontRequireReceiver);
                unit_unit.SendMessage("sendSetLongPress", SendMessageOptions.DontRequireReceiver);
                if (this.btn_type == BtnType.MsgBox)
                {
                    unit_unit.SendMessage("addListener", new System.Object[] {
                        this.change_panel_values.want_data,
                        this.change_panel_values.panel_dis,
                        this.change_panel_values.panel_act,
                        this.msg_values
                    }, SendMessageOptions.DontRequireReceiver);
                }
                if (this.btn_type == BtnType.ChangePanel)
                {
                    unit_unit.SendMessage("addListener", new System.Object[] {
                        this.change_panel_values.want_data,
                        this.change_panel_values.panel_dis,
                        this.change_panel_values.panel_act
                    }, SendMessageOptions.DontRequireReceiver);
                }
                if (this.btn_type == BtnType.Mydata)
                {
                    unit_unit.SendMessage("addListener", new System.Object[] {
                        this.myData
                    }, SendMessageOptions.DontRequireReceiver);
                }
            }

            // Parenting with worldPositionStays false keeps the template's local placement, which
            // the offsets below are applied to.
            unit_unit.transform.SetParent(this.list_group_obj.transform, false);
            this.units.Add(unit_unit);
            if (this.list_type == ListType.Grid)
            {

                int total_unit_nums_in_one_page = this.one_row_nums * this.one_page_rows;//每頁有幾個unit
                int page = 0;
                if (total_unit_nums_in_one_page != 0)
                {
                    // Integer division already floors here: index 13 with 12 units per page gives
                    // page 1.
                    page = Mathf.FloorToInt(add_index / total_unit_nums_in_one_page);//目前在第幾頁
                }
                if (this.one_row_nums != 0 && this.one_page_rows != 0)//如果定死了每列有幾個 和 每頁有幾列的話
                {//新建一頁
                    // A new container is made when the index is the first slot on a page;
                    // containers are appended in page order, so page_obj_list[page] refers to the
                    // container for this index.
                    if (add_index % total_unit_nums_in_one_page == 0)
                    {
                        GameObject obj = new GameObject();
                        obj.name = "page_obj";
                        obj.AddComponent<RectTransform>();
                        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(this.getListWidth(), this.getListHeight());
                        this.page_obj_list.Add(obj);
                    }
                    this.page_obj_list[page].transform.SetParent(this.list_group_obj.transform, false);
                    this.units[add_index].transform.SetParent(this.page_obj_list[page].transform, false);

                }
                else if (this.one_row_nums == 0 && per_pages == 0)
                {
                    //每列有幾個和每頁有幾列都不給定
                    //算scrollview有多長 用長度除以單位全部排列 順著順序創造物件直接能看到的範圍數
                    per_nums = Mathf.FloorToInt(this.getListWidth() / this.unit_width);
                }
                else
                {

                    if (this.one_row_nums == 0)
                    {
                        // When only the rows are fixed, the units per row are the data count
                        // divided by the rows, rounded up: 10 units over 3 rows give 3 + 1 = 4.
                        per_nums = Mathf.RoundToInt(this.list_data_count / per_pages);
                        if (this.list_data_count % per_pages != 0)
                        {
                            per_nums += 1;
                        }
                    }
                }
                // Column and row from the index: index 5 at 4 per row is column 1, row 1.
                int it_at_which_x = add_index % per_nums;

                int it_at_which_y = Mathf.FloorToInt(add_index / per_nums);

                if (this.page_direct == GlobalValues.GeneralValues.Direct_ENUM.down)
                {
                    // The offset goes through the clone's own TransformPoint, so it is applied
                    // from where the clone sits after parenting, in its own scale and rotation.
                    unit_unit.transform.position = unit_unit.transform.TransformPoint(init_pos.x + this.grid_distance_x * it_at_which_x + this.unit_width * it_at_which_x,
                                                                              init_pos.y - this.grid_distance_y * it_at_which_y - this.unit_height * it_at_which_y, 0f);
                }
                else if (this.page_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    // For right-paged grids with a fixed page size the row restarts on every page,
                    // because each page is its own container that is shifted sideways.
                    if (total_unit_nums_in_one_page != 0)
                    {
                        // Row within the page: index 13 with 12 per page and 4 per row gives (13 %
                        // 12) / 4 = row 0.
                        it_at_which_y = Mathf.FloorToInt((add_index % total_unit_nums_in_one_page) / per_nums);
                    }
                    // Leaning moves each row right by leaning_dis_x and each column up by
                    // leaning_dis_y, giving a slanted grid.
                    unit_unit.transform.position = unit_unit.transform.TransformPoint(init_pos.x + this.grid_distance_x * it_at_which_x +
                                                                                this.unit_width * it_at_which_x + it_at_which_y * this.leaning_dis_x,
                                                                                init_pos.y - this.grid_distance_y * it_at_which_y - this.unit_height * it_at_which_y +
                                                                                 it_at_which_x * this.leaning_dis_y, 0f);

                    //傳入的順序是由左到右而不是由上到下
                    if (total_unit_nums_in_one_page != 0)
                    {
                        RectTransform rt = this.page_obj_list[page].GetComponent<RectTransform>();
                        // Top-left anchor and pivot; page n is moved right by n page widths plus n
                        // page gaps, for example 2 * 430 + 2 * page_distance_x for page 2.
                        rt.anchorMin = new Vector2(0f, 1f);
                        rt.anchorMax = new Vector2(0f, 1f);
                        rt.pivot = new Vector2(0f, 1f);
                        rt.sizeDelta = new Vector2(0f, 0f);
                        rt.anchoredPosition = new Vector2(page * (unit_width * one_row_nums + this.grid_distance_x * (one_row_nums - 1)) + page_distance_x * page, 0f);
                    }

                    //頁數已定為一直往右走
                }

            }
            if (this.list_type == ListType.InLine)
            {
                if (this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.up)
                {
                    // Inline units step unit_distance per index along list_direct, starting from
                    // init_pos.
                    unit_unit.transform.position = unit_unit.transform.TransformPoint(init_pos.x, init_pos.y + this.unit_distance * add_index, 0f);
                }
                else if (this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.down)
                {
                    unit_unit.transform.position = unit_unit.transform.TransformPoint(init_pos.x, init_pos.y - this.unit_distance * add_index, 0f);
                }
                else if (this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    unit_unit.transform.position = unit_unit.transform.TransformPoint(init_pos.x + this.unit_distance * add_index, init_pos.y, 0f);
                }
                else if (this.list_direct == GlobalValues.GeneralValues.Direct_ENUM.left)
                {
                    unit_unit.transform.position = unit_unit.transform.TransformPoint(init_pos.x - this.unit_distance * add_index, init_pos.y, 0f);
                }
            }
            // Moves on to the next slot, so each clone gets its own index for layout and for
            // page_obj_list.
            add_index++;
        }

    }
    /// <summary>
    /// Removes the listed components from the template; DestroyImmediate is given true so that
    /// removal also works when the template is an asset.
    /// </summary>
    public void delPerfabUnitScript()
    {
        if (this.unit_type == UnitType.Button)
        {
            for (int i = 0, _max = this.on_btn_script.Length; i < _max; i++)
            {
                string script_text_name = this.on_btn_script[i].name;
                if (this.create_unit.GetComponent(script_text_name))
                {
                    DestroyImmediate(this.create_unit.GetComponent(script_text_name), true);
                }
            }
        }
    }
    /// <summary>
    /// Returns the group size cached in Awake, not a size measured now.
    /// </summary>
    public float getListWidth()
    {
        return this.list_width;
    }
    public float getListHeight()
    {
        return this.list_height;
    }
    /// <summary>
    /// Key "color_icon" sets the Image colour on the child named "icon"; the value must be a boxed
    /// Color.
    /// </summary>
    public void setUnitColor(string key_name, string key_kind, GameObject unit_unit, Hashtable unit_unit_datas)
    {
        string key_name_detail = key_name.Substring(key_kind.Length + 1);
        GameObject kn_value = unit_unit.transform.Find(key_name_detail).gameObject;
        Color tp_color_adj = (Color)unit_unit_datas[key_name];
        kn_value.GetComponent<Image>().color = tp_color_adj;
    }
    public void PageBtn(GlobalValues.GeneralValues.Direct_ENUM direction)
    {
        // dis_of_pages is the sign of the group's sideways shift: going right moves content left
        // by one page width plus the page gap. The shift runs even when the clamp stopped the
        // page changing, so pressing at an edge still moves the group.
        int dis_of_pages = 1;
        if (direction == GlobalValues.GeneralValues.Direct_ENUM.left)
        {
            pageNowNumber = pageNowNumber - 1;
            dis_of_pages = 1;
        }
        else if (direction == GlobalValues.GeneralValues.Direct_ENUM.right)
        {
            pageNowNumber = pageNowNumber + 1;
            dis_of_pages = -1;
        }
        // Button states follow the clamped page: the first page disables left, the last disables
        // right, and a single page disables both.
        if (pageNowNumber <= 1)
        {
            this.btn_left_obj.GetComponent<Button>().interactable = false;
            if (pages == 1)
            {
                this.btn_right_obj.GetComponent<Button>().interactable = false;
            }
            else
            {
                this.btn_right_obj.GetComponent<Button>().interactable = true;
            }
        }
        else if (pageNowNumber >= pages)
        {
            if (pages == 1)
            {
                this.btn_left_obj.GetComponent<Button>().interactable = false;
            }
            else
            {
                this.btn_left_obj.GetComponent<Button>().interactable = true;
            }
            this.btn_right_obj.GetComponent<Button>().interactable = false;
        }
        else
        {
            this.btn_left_obj.GetComponent<Button>().interactable = true;
            this.btn_right_obj.GetComponent<Button>().interactable = true;
        }
        text_pageNow_obj.GetComponent<TextMeshProUGUI>().text = "" + pageNowNumber;
        if (!is_custom)
        {
            // Shows only the child at pageNowNumber - 1 among the first pages children of the
            // group, which are expected to be the page containers.
            for (int i = 0; i < pages; i++)
            {
                if (i == pageNowNumber - 1)
                {
                    this.list_group_obj.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    this.list_group_obj.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            list_group_obj.transform.position = new Vector3(this.list_group_obj.transform.position.x + ((this.one_page_width + this.page_distance_x) * dis_of_pages),
                                                        this.list_group_obj.transform.position.y, 0);
        }
        else
        {
            // Custom lists do not move anything here; the WhenPageChangeDo override has to refresh
            // the units for the new page.
            WhenPageChangeDo();
        }
    }
    /// <summary>
    /// Hook for custom paged lists; the base version does nothing.
    /// </summary>
    public virtual void WhenPageChangeDo()
    {

    }
    /// <summary>
    /// Each time the object is enabled, the page controls are refreshed to match pages and the
    /// current page.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (this.group_pages_obj != null && this.btn_left_obj != null && this.btn_right_obj != null &&
       this.text_pageNow_obj != null && this.text_pageMax_obj != null && this.is_page)
        {
            if (!is_custom)
            {
                // Custom lists keep their current page; other lists always start again at page
                // one.
                this.pageNowNumber = 1;
            }
            if (pages <= 0)
            {
                this.group_pages_obj.SetActive(false);
            }
            else
            {
                this.group_pages_obj.SetActive(true);
            }
            if (pages <= 1)
            {
                this.btn_left_obj.GetComponent<Button>().interactable = false;
                this.btn_right_obj.GetComponent<Button>().interactable = false;
            }
            else if (pageNowNumber <= 1)
            {
                this.btn_left_obj.GetComponent<Button>().interactable = false;
                this.btn_right_obj.GetComponent<Button>().interactable = true;
            }
            else if (pageNowNumber >= pages)
            {
                this.btn_left_obj.GetComponent<Button>().interactable = true;
                this.btn_right_obj.GetComponent<Button>().interactable = false;
            }
            else
            {
                this.btn_left_obj.GetComponent<Button>().interactable = true;
                this.btn_right_obj.GetComponent<Button>().interactable = true;
            }
            text_pageNow_obj.GetComponent<TextMeshProUGUI>().text = "" + pageNowNumber;
            // The max page text is written only here, so it reflects pages as they were when the
            // object was enabled.
            text_pageMax_obj.GetComponent<TextMeshProUGUI>().text = "" + pages;
            if (!is_custom)
            {
                // Non-custom lists go back to their stored position and show page one, and
                // pageNowNumber was reset to one above.
                this.list_group_obj.transform.position = this.list_group_obj_o_position;
                this.list_group_obj.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Current page, kept in the range 1..pages by the setter.
    /// </summary>
    public int GetNowPage()
    {
        return pageNowNumber;
    }

    public int GetPages()
    {
        return pages;
    }

    /// <summary>
    /// Runs the per-index hook over the data. For custom paged lists the loop runs once per custom
    /// unit, starting at (page - 1) * unit count: with 10 entries, 4 units and page 3, indices 8
    /// and 9 go to commonDealDataInfor and 10 and 11 go to dealMoreThanAllDataUnit.
    /// </summary>
    protected void commonInitData(int allDataCount)
    {
        this.unit_lists_data = new List<Hashtable>();
        if (is_custom)
        {
            int customCreateUnitsLength = this.custom_create_units.Length;//物件好像不能用.Count
            int _maxSets = allDataCount;
            if (is_page)
            {
                _maxSets = customCreateUnitsLength;
            }
            int dataIndex = (pageNowNumber - 1) * customCreateUnitsLength;
            for (int i = 0; i < _maxSets; i++)
            {
                if (is_page)
                {
                    // Ceiling of data over units: 10 / 4 + 1 = 3 pages, while 8 / 4 + 1 = 3 is
                    // reduced to 2 because there is no remainder.
                    pages = allDataCount / customCreateUnitsLength + 1;
                    if (allDataCount % customCreateUnitsLength == 0) { pages -= 1; }
                    if (dataIndex >= allDataCount)
                    {
                        dealMoreThanAllDataUnit();
                    }
                    else
                    {
                        commonDealDataInfor(dataIndex);
                    }
                }
                else
                {
                    commonDealDataInfor(dataIndex);
                }

                dataIndex++;
            }
        }
        else
        {
            int _max2 = allDataCount;
            for (int dataIndex = 0; dataIndex < _max2; dataIndex++)
            {
                commonDealDataInfor(dataIndex);
            }
        }
    }

    /// <summary>
    /// Hook called once per data index; the base version adds nothing to unit_lists_data.
    /// </summary>
    protected virtual void commonDealDataInfor(int index)
    {
    }

    /// <summary>
    /// Hook called for custom unit slots on the last page that have no data left.
    /// </summary>
    protected virtual void dealMoreThanAllDataUnit(){
    }


}
