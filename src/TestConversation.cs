/*
 * Sets up conversation testing from inspector fields. Awake always copies the fast-forward and log
 * flags to global values. Outside a published build it also copies the test flags and sets both
 * the language setting and the Dialogue System language. In an unpublished test build, Start loads
 * only the test database, indexes its conversations by title, hides the start menu and passes a
 * launcher to GlobalFuncs.RunMyCoroutine with 1f. The launcher runs the AVG or conversation named
 * by TestTitle, and OnBtn starts that conversation again through the same index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

public class TestConversation : MyMonoBehaviour
{
    public string Language = "Default";
    public bool isPublished = false;
    /// <summary>
    /// Maps the last '/'-separated segment of each test conversation title to the full title; e.g.
    /// "A/B/C" is stored under "C".
    /// </summary>
    private Dictionary<string, string> dataDict = new Dictionary<string, string>();
    public bool IsLog = true;
    public bool IsTest = false;
    public bool IsSkipOP = false;
    public bool IsFastForward = false;
    public DialogueDatabase TestDatabase;
    public string TestTitle;
    public bool IsCheckFile;
    public bool IsGoodEndTest;
    private void Awake()
    {
        GlobalValues.GameValues.IsFastForward = IsFastForward;

        GlobalValues.GameValues.IsLog = IsLog;
        if (!isPublished)
        {
            GlobalValues.GameValues.IsConversationTest = IsTest;
            GlobalValues.GameValues.IsSkipOP = IsSkipOP;
            GlobalValues.GameValues.IsGoodEndTest = IsGoodEndTest;
            GlobalValues.GameValues.IsCheckFile = IsCheckFile;
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, Language);
            DialogueManager.SetLanguage(Language);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (IsTest && !isPublished)
        {
            // The database manager is cleared before the test database is added, so conversation
            // lookups use that database.
            DialogueManager.databaseManager.Clear();
            DialogueManager.AddDatabase(TestDatabase);

            foreach (var asset in TestDatabase.conversations)
            {
                var tempArr = asset.Title.Split('/');
                // When two titles end in the same segment, the first one stays in the map and the
                // clash is logged, so TestTitle can reach only the first.
                if (!dataDict.ContainsKey(tempArr[tempArr.Length - 1]))
                {
                    dataDict.Add(tempArr[tempArr.Length - 1], asset.Title);
                }
                else
                {
                    Debug.LogError("Same Title is:\n" + "[" + asset.Title + "]" + "\n[" + dataDict[tempArr[tempArr.Length - 1]] + "]");
                }
            }


            UnityAction tempMethod = () =>
            {
                GlobalValues.GameValues.IsInAVG = true;

                UnityAction<Transform> tempAction = tra =>
                {
                };


                // TestTitle is first matched as text against AVG data IDs and only falls back to a
                // conversation key when none matches. The dictionary indexer throws
                // KeyNotFoundException if the key is absent.
                GlobalValues.GameValues.NowExecuteAVGData = System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID.ToString() == TestTitle);

                if (GlobalValues.GameValues.NowExecuteAVGData == null)
                {
                    DialogueManager.StartConversation(dataDict[TestTitle]);

                }
                else
                {
                    // A matching AVG entry runs through a new AVGManager with an empty completion
                    // action.
                    AVGManager aVGManager = new AVGManager();
                    aVGManager.AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, tempAction, "測試模式下的AVG:\n", true);
                }

            };
            GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);

            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.GodModeObj, tempMethod, 1f);
        }
    }

    /// <summary>
    /// dataDict is filled only in Start, in an unpublished test build, which is why this is gated.
    /// </summary>
    public void OnBtn()
    {
        if (IsTest && !isPublished)
        {
            // This uses the same lookup as Start's fallback, so a TestTitle with no conversation
            // entry throws here as well.
            DialogueManager.StartConversation(dataDict[TestTitle]);

        }
        else
        {
            Debug.Log("需在測試狀態才能看");
        }

    }



}
