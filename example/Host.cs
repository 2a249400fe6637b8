// The host's part of a player's actions: finding what is on screen, clicking it as the pointer
// would, and describing objects so that a change can be shown.
using System.Collections.Generic;
using System.Linq;
using Doozy.Engine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The scene's object by name, or by a path of names such as "SavePanel/BtnNextPage"; a part
    /// such as "UnitTemplate[Bugs]" is the object of that name that shows the text Bugs.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        return Engine.AllObjects(true).FirstOrDefault(go =>
        {
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || !Fits(t.gameObject, parts[i])) return false;
            return true;
        });
    }

    static bool Fits(GameObject go, string part)
    {
        int open = part.IndexOf('[');
        if (open < 0) return go.name == part;
        string text = part.Substring(open + 1).TrimEnd(']');
        return go.name == part.Substring(0, open) && go.GetComponentsInChildren<MonoBehaviour>(true).Any(c =>
            (c as TextMeshProUGUI)?.text == text || (c as Text)?.text == text);
    }

    /// <summary>What the pointer reaches: active, interactable, under no hidden view or blocking canvas group.</summary>
    public static bool CanClick(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        var selectable = go.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            var view = t.GetComponent<UIView>();
            var group = t.GetComponent<CanvasGroup>();
            if ((view != null && view.IsHidden) || (group != null && !group.blocksRaycasts)) return false;
        }
        return true;
    }

    /// <summary>Clicks the object as the player would, then runs a frame; false when it cannot be clicked.</summary>
    public static bool Click(string path)
    {
        var go = Find(path);
        if (!CanClick(go)) return false;
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) toggle.isOn = !toggle.isOn;
        else go.GetComponent<Button>()?.onClick.Invoke();
        Engine.Frame();
        return true;
    }

    /// <summary>Types or sets a value on an input field, slider or dropdown, as the player would.</summary>
    public static void Set(string path, string value)
    {
        var go = Find(path);
        if (go.GetComponent<InputField>() != null) go.GetComponent<InputField>().text = value;
        else if (go.GetComponent<Slider>() != null) go.GetComponent<Slider>().value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        else go.GetComponent<Dropdown>().value = int.Parse(value);
        Engine.Frame();
    }

    /// <summary>The object's path; where siblings share its name, the part names the first text it shows too.</summary>
    public static string PathOf(GameObject go)
    {
        Transform parent = go.transform.parent;
        string part = go.name;
        if (parent != null && parent.Cast<Transform>().Count(t => t.name == go.name) > 1)
            part += "[" + go.GetComponentsInChildren<MonoBehaviour>(true).Select(c => (c as TextMeshProUGUI)?.text ?? (c as Text)?.text).FirstOrDefault(t => t != null) + "]";
        return parent == null ? part : PathOf(parent.gameObject) + "/" + part;
    }

    /// <summary>One line of what the object shows: active state, text, clickability, sprite, toggle, effect.</summary>
    public static string Describe(GameObject go)
    {
        var parts = new List<string> { go.activeInHierarchy ? "shown" : "hidden" };
        string text = go.GetComponent<TextMeshProUGUI>()?.text ?? go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
        if (text != null) parts.Add("\"" + text.Replace("\n", "\\n") + "\"");
        var selectable = go.GetComponent<Selectable>();
        if (selectable != null) parts.Add(selectable.interactable ? "interactable" : "not interactable");
        if (go.GetComponent<Toggle>() != null) parts.Add(go.GetComponent<Toggle>().isOn ? "on" : "off");
        if (go.GetComponent<Slider>() != null) parts.Add("value " + go.GetComponent<Slider>().value);
        if (go.GetComponent<Dropdown>() != null) parts.Add("option " + go.GetComponent<Dropdown>().value);
        if (go.GetComponent<Image>() != null) parts.Add("sprite " + (go.GetComponent<Image>().sprite?.name ?? "none"));
        if (go.GetComponent<UIView>() != null && go.GetComponent<UIView>().IsHidden) parts.Add("view hidden");
        if (go.GetComponent<CanvasGroup>() != null) parts.Add("alpha " + go.GetComponent<CanvasGroup>().alpha);
        var animator = go.GetComponent<Animator>();
        if (animator != null) parts.Add("playing " + string.Join(",", Enumerable.Range(0, animator.layerCount).Select(animator.PlayingState)));
        foreach (var effect in go.GetComponents<MonoBehaviour>().Where(m => m.GetType().Name.StartsWith("CameraFilterPack_")))
            parts.Add(effect.GetType().Name.Substring("CameraFilterPack_".Length) + (effect.enabled ? " on" : " off"));
        return string.Join(", ", parts);
    }

    /// <summary>What each object shows, leaving out what lies under a hidden object.</summary>
    public static Dictionary<string, string> Snapshot()
    {
        var result = new Dictionary<string, string>();
        foreach (var go in Engine.AllObjects(true))
            if (go.transform.parent == null || go.transform.parent.gameObject.activeInHierarchy) result[PathOf(go)] = Describe(go);
        return result;
    }
}
