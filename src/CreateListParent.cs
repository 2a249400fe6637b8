/*
 * Fills a list of UI units from rows of Hashtables. commonInitData rebuilds unit_lists_data: it
 * calls commonDealDataInfor once for each item and, for paged custom lists, calls
 * dealMoreThanAllDataUnit until the last page is full. setAllData then writes each row into a
 * unit. Paged custom lists reuse the fixed custom_create_units and show the slice for
 * pageNowNumber, while non-custom lists clone unit_template under content. NextPage and
 * PreviousPage stay within 1..pages and call WhenPageChangeDo, which subclasses can override.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list of units filled from unit_lists_data. Paged custom lists reuse custom_create_units for
/// each page; other lists make one unit a row from unit_template under content.
/// </summary>
public class CreateListParent : MyMonoBehaviour
{
    public bool is_custom = false;
    public bool is_page = false;
    public GameObject[] custom_create_units = new GameObject[0];
    public GameObject unit_template;
    public Transform content;
    public int one_page_rows = 1;
    public int one_row_nums = 1;
    public bool is_show_the_no_data_unit = false;
    public int pages = 1;
    public int pageNowNumber = 1;
    public List<Hashtable> unit_lists_data = new List<Hashtable>();
    /// <summary>Handed to each unit's buttons through addListener.</summary>
    public object myData;

    /// <summary>
    /// These are the child names whose text is filled from the row key of the same name. Other keys
    /// only switch children on or off through the "active_" prefix.
    /// </summary>
    private static readonly string[] textKeys = { "TextMesh_Name", "textMesh_name", "TextmeshNotChangeFont_name",
        "TextmeshNotChangeFont_number", "text_parameterNameAndNowValue", "InputField_value" };

    public virtual void Awake()
    {
        // The rows are reset when the object wakes, so rows set before that are dropped.
        unit_lists_data = new List<Hashtable>();
    }

    protected virtual void OnEnable()
    {
    }

    public int GetNowPage()
    {
        return pageNowNumber;
    }

    /// <summary>Rows for count items, then empty rows up to a whole page.</summary>
    protected void commonInitData(int count)
    {
        unit_lists_data = new List<Hashtable>();
        for (int i = 0; i < count; i++)
        {
            commonDealDataInfor(i);
        }
        if (is_custom && is_page)
        {
            int onePage = custom_create_units.Length;
            // This is a ceiling division with at least one page. With 23 items and 10 units a
            // page, (23 + 9) / 10 gives 3 pages; with 0 items it gives 0, which is clamped to 1.
            pages = Mathf.Clamp((count + onePage - 1) / onePage, 1, int.MaxValue);
            // The current page is kept inside the new range: if it was page 3 and only 2 pages are
            // left, page 2 is shown.
            pageNowNumber = Mathf.Clamp(pageNowNumber, 1, pages);
            // The rows are padded to whole pages, so 23 items become 30 rows. Each
            // dealMoreThanAllDataUnit call must add one row, or this loop does not end.
            while (unit_lists_data.Count < pages * onePage)
            {
                dealMoreThanAllDataUnit();
            }
        }
    }

    protected virtual void commonDealDataInfor(int index)
    {
    }

    protected virtual void dealMoreThanAllDataUnit()
    {
    }

    public virtual void WhenPageChangeDo()
    {
    }

    public void NextPage()
    {
        turnPage(1);
    }

    public void PreviousPage()
    {
        turnPage(-1);
    }

    private void turnPage(int step)
    {
        // The new page is clamped, so a click past the first or last page changes nothing and does
        // not call WhenPageChangeDo.
        int page = Mathf.Clamp(pageNowNumber + step, 1, pages);
        if (page != pageNowNumber)
        {
            pageNowNumber = page;
            WhenPageChangeDo();
        }
    }

    /// <summary>Writes each row of unit_lists_data into its unit.</summary>
    protected void setAllData()
    {
        GameObject[] units;
        int first = 0;
        if (is_custom && is_page)
        {
            units = custom_create_units;
            // This is the index of the page's first row: page 3 with 10 units starts at row 20.
            first = custom_create_units.Length * (pageNowNumber - 1);
        }
        else if (is_custom)
        {
            units = custom_create_units;
        }
        else
        {
            // Clones are only ever added. Children left over from a longer list are hidden further
            // down instead of being destroyed.
            while (content.childCount < unit_lists_data.Count)
            {
                Instantiate(unit_template, content).SetActive(true);
            }
            // The units are the children of content in their transform order, clones and any
            // earlier children alike.
            units = content.Cast<Transform>().Select(t => t.gameObject).ToArray();
        }
        for (int i = 0; i < units.Length; i++)
        {
            // A unit past the last row keeps its old contents if the list is custom and is hidden
            // otherwise. Because paged custom lists are padded, every one of their units normally
            // gets a row.
            if (first + i < unit_lists_data.Count)
            {
                setUnitData(units[i], unit_lists_data[first + i]);
            }
            else if (!is_custom)
            {
                units[i].SetActive(false);
            }
        }
    }

    private void setUnitData(GameObject unit, Hashtable ht)
    {
        // activeAll set to false hides the whole unit; without the key, the unit is shown.
        unit.SetActive(!ht.ContainsKey("activeAll") || (bool)ht["activeAll"]);
        foreach (string key in textKeys.Where(ht.ContainsKey))
        {
            setText(GlobalFuncs.FindChild(unit.transform, key), ht[key]);
        }
        // A key such as "active_textmesh_noData" set to false hides the child named
        // textmesh_noData.
        foreach (string key in ht.Keys.Cast<string>().Where(k => k.StartsWith("active_")))
        {
            GlobalFuncs.FindChild(unit.transform, key.Substring("active_".Length)).SetActive((bool)ht[key]);
        }
        Button btn = unit.GetComponent<Button>();
        if (btn != null)
        {
            // Either flag alone stops a click.
            btn.interactable = (!ht.ContainsKey("Interactable") || (bool)ht["Interactable"]) &&
                (!ht.ContainsKey("unitInteractable") || (bool)ht["unitInteractable"]);
        }
        // Inactive children are included, so every button script in the unit gets the list's
        // myData again.
        foreach (BtnCtrlParent btnCtrl in unit.GetComponentsInChildren<BtnCtrlParent>(true))
        {
            btnCtrl.addListener(new object[] { myData });
        }
    }

    private static void setText(GameObject target, object value)
    {
        // A collection is joined with commas, so a List<int> of 3 and 7 becomes "3,7", and null
        // becomes an empty text. A target that has neither a TextMeshProUGUI nor an InputField is
        // expected to have a Text.
        string str = value is IEnumerable list && !(value is string) ? string.Join(",", list.Cast<object>()) : (value ?? "").ToString();
        if (target.GetComponent<TextMeshProUGUI>() != null)
        {
            target.GetComponent<TextMeshProUGUI>().text = str;
        }
        else if (target.GetComponent<InputField>() != null)
        {
            target.GetComponent<InputField>().text = str;
        }
        else
        {
            target.GetComponent<Text>().text = str;
        }
    }
}
