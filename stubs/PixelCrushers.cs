// Stand-in for the Pixel Crushers Dialogue System (not the package itself): a database of
// conversations run one entry after another, subtitle panels, a typewriter effect, conversation
// events, and the game's Lua functions, conditions and scripts run by MoonSharp.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MoonSharp.Interpreter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PixelCrushers
{
    public static class Tools
    {
        public static void SetGameObjectActive(Component component, bool value) { if (component != null) component.gameObject.SetActive(value); }
        public static void SetGameObjectActive(GameObject gameObject, bool value) { if (gameObject != null) gameObject.SetActive(value); }
    }

    /// <summary>A text shown by either a UI Text or a TextMeshProUGUI, whichever is set.</summary>
    [Serializable]
    public class UITextField
    {
        public Text uiText;
        public TMPro.TextMeshProUGUI textMeshProUGUI;

        public string text
        {
            get { return uiText != null ? uiText.text : textMeshProUGUI != null ? textMeshProUGUI.text : string.Empty; }
            set
            {
                if (uiText != null) uiText.text = value;
                else if (textMeshProUGUI != null) textMeshProUGUI.text = value;
            }
        }

        public GameObject gameObject { get { return uiText != null ? uiText.gameObject : textMeshProUGUI != null ? textMeshProUGUI.gameObject : null; } }

        public void SetActive(bool value) { Tools.SetGameObjectActive(gameObject, value); }
    }
}

namespace PixelCrushers.DialogueSystem
{
    public class DialogueDatabase
    {
        public List<Conversation> conversations = new List<Conversation>();
        public Conversation GetConversation(int id) { return conversations.FirstOrDefault(c => c.id == id); }
        public Conversation GetConversation(string title) { return conversations.FirstOrDefault(c => c.Title == title); }
    }

    public class Conversation
    {
        public int id;
        public string Title;
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();
    }

    public class DialogueEntry
    {
        public int id, conversationID, panel;
        public string ActorName, DialogueText, conditionsString, userScript;
    }

    public class ConversationState { public Subtitle subtitle; }

    public class Subtitle
    {
        public DialogueEntry dialogueEntry;
        public CharacterInfo speakerInfo;
        public FormattedText formattedText;
    }

    public class CharacterInfo { public string Name, nameInDatabase; }

    public class FormattedText { public string text; }

    public class TransformEvent : UnityEvent<Transform> { }

    public class SubtitleEvent : UnityEvent<Subtitle> { }

    public class ConversationEvents
    {
        public TransformEvent onConversationStart = new TransformEvent();
        public TransformEvent onConversationEnd = new TransformEvent();
        public SubtitleEvent onConversationLine = new SubtitleEvent();
    }

    public class DialogueSystemEvents : MonoBehaviour
    {
        public ConversationEvents conversationEvents = new ConversationEvents();
    }

    /// <summary>Types a text at charactersPerSecond of scaled time; the text object itself is left whole.</summary>
    public class TextMeshProTypewriterEffect : MonoBehaviour
    {
        public float charactersPerSecond = 50;
        public bool isPlaying;
        string fullText = string.Empty;
        float typed;

        /// <summary>Starts typing, unless the effect is disabled or its object inactive.</summary>
        public void StartTyping(string text)
        {
            fullText = text ?? string.Empty;
            typed = 0f;
            isPlaying = isActiveAndEnabled && fullText.Length > 0;
        }

        /// <summary>Finishes the typing at once.</summary>
        public void Stop() { typed = fullText.Length; isPlaying = false; }

        void Update()
        {
            if (!isPlaying) return;
            typed += charactersPerSecond * Time.deltaTime;
            if (typed >= fullText.Length) Stop();
        }

        void OnDisable() { Stop(); }
    }

    public class StandardUISubtitlePanel : MonoBehaviour
    {
        public RectTransform panel;
        public Image portraitImage;
        public UITextField portraitName = new UITextField();
        public UITextField subtitleText = new UITextField();
        protected string accumulatedText = string.Empty;

        /// <summary>The subtitle this panel shows, null once hidden.</summary>
        public Subtitle currentSubtitle { get; protected set; }
        public bool isShowing { get { return currentSubtitle != null; } }

        public virtual void ShowSubtitle(Subtitle subtitle)
        {
            currentSubtitle = subtitle;
            SetUIElementsActive(true);
            portraitName.text = subtitle.speakerInfo.Name;
            subtitleText.text = subtitle.formattedText.text;
            var typewriter = subtitleText.gameObject != null ? subtitleText.gameObject.GetComponent<TextMeshProTypewriterEffect>() : null;
            if (typewriter != null) typewriter.StartTyping(subtitleText.text);
        }

        public virtual void HideSubtitle(Subtitle subtitle)
        {
            currentSubtitle = null;
            ClearText();
            SetUIElementsActive(false);
        }

        protected virtual void SetUIElementsActive(bool value)
        {
            Tools.SetGameObjectActive(panel, value);
            Tools.SetGameObjectActive(portraitImage, value);
            portraitName.SetActive(value);
            subtitleText.SetActive(value);
        }

        public virtual void ClearText()
        {
            accumulatedText = string.Empty;
            subtitleText.text = string.Empty;
        }
    }

    public class StandardDialogueUI : MonoBehaviour
    {
        public StandardUISubtitlePanel[] subtitlePanels = new StandardUISubtitlePanel[0];

        /// <summary>The running conversation goes to its next entry, or ends after its last.</summary>
        public void OnContinueConversation() { DialogueManager.Continue(); }

        /// <summary>Shows the line on the entry's panel first, then hides the other panels that showed a line.</summary>
        internal void ShowLine(Subtitle subtitle)
        {
            if (subtitlePanels == null || subtitlePanels.Length == 0) return;
            var current = subtitlePanels[Mathf.Clamp(subtitle.dialogueEntry.panel, 0, subtitlePanels.Length - 1)];
            if (current != null) current.ShowSubtitle(subtitle);
            foreach (var other in subtitlePanels)
                if (other != null && other != current && other.isShowing) other.HideSubtitle(other.currentSubtitle);
        }

        internal void HideAll()
        {
            foreach (var p in subtitlePanels ?? new StandardUISubtitlePanel[0]) if (p != null) p.HideSubtitle(p.currentSubtitle);
        }
    }

    public class DatabaseManager
    {
        /// <summary>Empties the master database.</summary>
        public void Clear() { DialogueManager.masterDatabase.conversations.Clear(); }
    }

    /// <summary>Runs one conversation at a time from the master database on a StandardDialogueUI.</summary>
    public static class DialogueManager
    {
        public static DialogueDatabase masterDatabase { get; } = new DialogueDatabase();
        public static DialogueDatabase MasterDatabase { get { return masterDatabase; } }
        public static DatabaseManager databaseManager { get; } = new DatabaseManager();
        public static ConversationState currentConversationState { get; private set; }
        public static ConversationState CurrentConversationState { get { return currentConversationState; } }
        public static bool isConversationActive { get { return conversation != null; } }
        public static string language { get; private set; } = string.Empty;

        /// <summary>The UI for the next conversation; when null, the first active StandardDialogueUI of the scene.</summary>
        public static StandardDialogueUI dialogueUI;

        static Conversation conversation;
        static int entryIndex;
        static StandardDialogueUI runningUI;

        public static void SetLanguage(string newLanguage) { language = newLanguage; }

        /// <summary>Appends the conversations, marking each entry with its conversation's id.</summary>
        public static void AddDatabase(DialogueDatabase database)
        {
            if (database == null) return;
            foreach (var c in database.conversations)
            {
                if (c.dialogueEntries == null) c.dialogueEntries = new List<DialogueEntry>();
                foreach (var entry in c.dialogueEntries) entry.conversationID = c.id;
                masterDatabase.conversations.Add(c);
            }
        }

        public static void StartConversation(string title, Transform actor) { StartConversation(title); }

        /// <summary>Starts the conversation with this exact title, unless one is already running.</summary>
        public static void StartConversation(string title)
        {
            var found = masterDatabase.GetConversation(title);
            if (found == null)
            {
                Debug.LogError("Dialogue System: no conversation titled '" + title + "'");
                return;
            }
            if (conversation != null)
            {
                Debug.Log("Dialogue System: '" + conversation.Title + "' is still active, so '" + title + "' does not start");
                return;
            }
            conversation = found;
            entryIndex = -1;
            runningUI = dialogueUI != null ? dialogueUI
                : Engine.AllObjects(false).SelectMany(g => g.GetComponents<StandardDialogueUI>()).FirstOrDefault(u => u.enabled);
            Raise(e => e.onConversationStart.Invoke(null));
            Continue();
        }

        /// <summary>Ends the running conversation as going past its last entry does.</summary>
        public static void StopConversation() { if (conversation != null) End(); }

        /// <summary>Shows the next entry whose conditions pass, or ends the conversation.</summary>
        internal static void Continue()
        {
            if (conversation == null) return;
            var entries = conversation.dialogueEntries;
            for (entryIndex++; entryIndex < entries.Count; entryIndex++)
            {
                if (!Passes(entries[entryIndex])) continue;
                Show(entries[entryIndex]);
                return;
            }
            End();
        }

        /// <summary>A condition that fails to run is logged and counts as false.</summary>
        static bool Passes(DialogueEntry entry)
        {
            try { return Lua.IsTrue(entry.conditionsString); }
            catch (Exception e) { Debug.LogException(e); }
            return false;
        }

        static void Show(DialogueEntry entry)
        {
            var running = conversation;
            var subtitle = new Subtitle { dialogueEntry = entry };
            currentConversationState = new ConversationState { subtitle = subtitle };
            try { Lua.Run(entry.userScript); }
            catch (Exception e) { Debug.LogException(e); }
            if (conversation != running) return;
            string displayName = DialogueLua.GetActorField(entry.ActorName, "Display Name") as string;
            subtitle.speakerInfo = new CharacterInfo { Name = string.IsNullOrEmpty(displayName) ? entry.ActorName : displayName, nameInDatabase = entry.ActorName };
            subtitle.formattedText = new FormattedText { text = entry.DialogueText ?? string.Empty };
            if (runningUI != null) runningUI.ShowLine(subtitle);
            Raise(e => e.onConversationLine.Invoke(subtitle));
        }

        static void End()
        {
            var ui = runningUI;
            conversation = null;
            currentConversationState = null;
            runningUI = null;
            if (ui != null) ui.HideAll();
            Raise(e => e.onConversationEnd.Invoke(null));
        }

        /// <summary>Calls every enabled DialogueSystemEvents on an active object.</summary>
        static void Raise(Action<ConversationEvents> raise)
        {
            foreach (var target in Engine.AllObjects(false).SelectMany(g => g.GetComponents<DialogueSystemEvents>()).Where(e => e.enabled).ToList()) raise(target.conversationEvents);
        }
    }

    /// <summary>Variables, the Lua table <c>Variable</c>, and actor fields kept for the dialogue.</summary>
    public static class DialogueLua
    {
        static readonly Dictionary<string, object> actorFields = new Dictionary<string, object>();
        static Table variables { get { return Lua.script.Globals.Get("Variable").Table; } }

        public static void SetVariable(string name, object value) { variables.Set(name, DynValue.FromObject(Lua.script, value)); }
        public static object GetVariable(string name) { return variables.Get(name).ToObject(); }
        public static void SetActorField(string actor, string field, object value) { actorFields[actor + "\n" + field] = value; }
        public static object GetActorField(string actor, string field) { return actorFields.TryGetValue(actor + "\n" + field, out var value) ? value : null; }
    }

    /// <summary>Lua run by MoonSharp in one shared script, whose globals hold the registered functions and <c>Variable</c>.</summary>
    public static class Lua
    {
        internal static readonly Script script = CreateScript();

        /// <summary>
        /// MoonSharp takes the stand-in's UnityEngine types for Unity and prints that it cannot read
        /// Lua files from Unity's assets, which the game never loads; that line is left out.
        /// </summary>
        static Script CreateScript()
        {
            var output = Console.Out;
            Console.SetOut(System.IO.TextWriter.Null);
            try { return new Script(); }
            finally { Console.SetOut(output); }
        }

        static Lua() { script.Globals["Variable"] = new Table(script); }

        /// <summary>Makes the method a Lua global, converting the arguments to its parameter types.</summary>
        public static void RegisterFunction(string functionName, object target, MethodInfo method)
        {
            var parameters = method.GetParameters();
            script.Globals[functionName] = DynValue.NewCallback((context, args) =>
            {
                var values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    values[i] = i < args.Count ? ConvertTo(args[i].ToObject(), parameters[i].ParameterType) : parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null;
                return DynValue.FromObject(script, method.Invoke(method.IsStatic ? null : target, BindingFlags.DoNotWrapExceptions, null, values, null));
            }, functionName);
        }

        public static void UnregisterFunction(string functionName) { script.Globals.Remove(functionName); }

        static object ConvertTo(object value, Type type)
        {
            return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Runs Lua statements and gives what they return (numbers as double); empty code gives null.</summary>
        public static object Run(string code) { return string.IsNullOrWhiteSpace(code) ? null : script.DoString(code).ToObject(); }

        /// <summary>Empty is true; otherwise the Lua expression's value, where only nil and false are false.</summary>
        public static bool IsTrue(string condition) { return string.IsNullOrWhiteSpace(condition) || script.DoString("return " + condition).CastToBool(); }
    }

    public static class SymbolExtensions
    {
        /// <summary>The method called in the lambda, as in <c>() => F(null)</c>.</summary>
        public static MethodInfo GetMethodInfo(Expression<Action> expression)
        {
            if (expression.Body is MethodCallExpression call) return call.Method;
            throw new ArgumentException("The expression is not a method call");
        }
    }
}
