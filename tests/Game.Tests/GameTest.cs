/*
 * Base for every game test. Before each test it points persistent data at a new temp folder,
 * reloads prefs, sets the language to English, stops any conversation, clears the log, sets the
 * time scale to 1, and writes back every public static field of the game values as first read. It
 * then loads the in-game scene. Dispose stops any conversation and deletes the folder. Parallel
 * runs are disabled because tests share this static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the in-game scene as the example builds it, with a data folder of its own and
/// the game's static values as a fresh start has them.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Read once, when the class first initializes, and written back by the constructor before each
    /// test.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> StartValues = typeof(GlobalValues.GameValues).GetFields().ToDictionary(f => f, f => f.GetValue(null));
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

    protected GameTest()
    {
        // Set before the scene loads, so that saves and logs land in this test's folder.
        Application.persistentDataPath = dataPath;
        PlayerPrefs.Reload();
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, "en");
        DialogueManager.StopConversation();
        Debug.Lines.Clear();
        Time.timeScale = 1f;
        foreach (var field in StartValues) field.Key.SetValue(null, field.Value);
        Scenes.Register();
        StartGame();
    }

    protected static void StartGame()
    {
        SceneManager.LoadScene("InGame");
        // Runs one frame so the scene's start code has run before the test acts.
        Engine.Frame();
    }

    public void Dispose()
    {
        DialogueManager.StopConversation();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    protected static PlayerData Player { get { return GlobalValues.GameValues.PlayerData; } }
    protected static bool Click(string path) { return Host.Click(path); }
    protected static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }
    protected static string Text(string path) { return Get<TextMeshProUGUI>(path).text; }
    protected static string SpriteOf(string path) { return Get<UnityEngine.UI.Image>(path).sprite?.name; }
    protected static string SystemMessages { get { return GlobalValues.GameObjs.SystemMsgScrollViewObj.GetComponent<UnityEngine.UI.ScrollRect>().content.GetComponent<UnityEngine.UI.Text>().text; } }
    protected static string NowLine { get { return DialogueManager.currentConversationState?.subtitle.formattedText.text; } }

    /// <summary>Waits the seconds of game time.</summary>
    protected static void Wait(float seconds) { Engine.Frames((int)Math.Ceiling(seconds / (Engine.FrameTime * Time.timeScale)) + 1); }
}
