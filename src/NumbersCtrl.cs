/*
 * Draws an integer with digit sprites on the Image children of groupObj, and child 0 holds the
 * ones digit. Because of ExecuteInEditMode, Awake also draws inputNumber in the editor when isInit
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class NumbersCtrl : MonoBehaviour
{
    public bool isInit = true;
    public int inputNumber;
    public Sprite[] numbers = new Sprite[10];
    public GameObject groupObj;
    /// <summary>
    /// Controls empty slots: 1 makes them transparent, 2 shows the zero sprite, and any other value
    /// leaves them unchanged.
    /// </summary>
    public int noNumberDisplayType = 1;
    public Color color;

    private void Awake()
    {
        if (isInit)
        {
            setNumber(inputNumber, color);
        }

    }

    public void setNumber(int number)
    {
        string numString = number.ToString();
        int numLength = numString.Length;
        // Digits beyond the child count are not drawn: 12345 with four children shows 2345.
        int count = groupObj.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            if (i < numLength)
            {
                // Reads digits from the right: for 42, child 0 gets numbers[2] and child 1 gets
                // numbers[4].
                int tempIndex = int.Parse(numString[numString.Length - 1 - i].ToString());
                groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = numbers[tempIndex];
                // This overload uses the color field with alpha forced to 1; in mode 2 it keeps
                // the slot's existing color.
                groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 1f);
            }
            else
            {
                if (noNumberDisplayType == 1)
                {
                    groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 0f);
                }
                else if (noNumberDisplayType == 2)
                {
                    groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = numbers[0];
                }
            }
        }
    }
    /// <summary>
    /// The color parameter hides the field; hidden slots become fully transparent black, and
    /// zero-filled slots take the given color.
    /// </summary>
    public void setNumber(int number, Color color)
    {
        string numString = number.ToString();
        int numLength = numString.Length;
        int count = groupObj.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            if (i < numLength)
            {
                int tempIndex = int.Parse(numString[numString.Length - 1 - i].ToString());
                groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = numbers[tempIndex];
                groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().color = color;
            }
            else
            {
                if (noNumberDisplayType == 1)
                {
                    groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                }
                else if (noNumberDisplayType == 2)
                {
                    groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = numbers[0];
                    groupObj.transform.GetChild(i).gameObject.GetComponent<Image>().color = color;
                }
            }
        }
    }
}
