// Stand-in for the Doozy UI package (not the package itself): views that show and hide, and game
// events delivered to the listeners of that event.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Doozy.Engine.UI
{
    public class UIAction
    {
        public Action<GameObject> Action;
    }

    public class UIViewBehavior
    {
        public UIAction OnFinished = new UIAction();
    }

    /// <summary>
    /// A view is shown or hidden. A hide that is not instant ends after its animation time; only
    /// then is the view IsHidden and HideBehavior.OnFinished.Action called.
    /// </summary>
    public class UIView : MonoBehaviour
    {
        public const float AnimationTime = 0.2f;
        public UIViewBehavior ShowBehavior = new UIViewBehavior();
        public UIViewBehavior HideBehavior = new UIViewBehavior();
        public bool IsHidden;
        public bool IsVisible { get { return !IsHidden; } }

        public void Show(bool instantAction = false)
        {
            StopAllCoroutines();
            IsHidden = false;
        }

        public void Hide(bool instantAction = false)
        {
            StopAllCoroutines();
            if (instantAction || !gameObject.activeInHierarchy) HideEnded();
            else StartCoroutine(HideAfterAnimation());
        }

        IEnumerator HideAfterAnimation()
        {
            yield return new WaitForSeconds(AnimationTime);
            HideEnded();
        }

        void HideEnded()
        {
            IsHidden = true;
            if (HideBehavior.OnFinished.Action != null) HideBehavior.OnFinished.Action(gameObject);
        }
    }
}

namespace Doozy.Engine
{
    public class GameEventListener : MonoBehaviour
    {
        public string GameEvent;
        public UnityEvent Event = new UnityEvent();
    }

    public static class GameEventMessage
    {
        public static void SendEvent(string gameEvent)
        {
            foreach (var listener in UnityEngine.Engine.AllObjects(false).SelectMany(g => g.GetComponents<GameEventListener>()).Where(l => l.enabled && l.GameEvent == gameEvent).ToList())
                listener.Event.Invoke();
        }
    }
}

namespace Doozy.Engine.Settings
{
    internal class SettingsNamespace { }
}

namespace DG.Tweening
{
    internal class TweeningNamespace { }
}
