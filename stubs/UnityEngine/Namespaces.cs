// Stand-in for the Unity engine: the event system's pointer types, the ads service (a blank ad that
// finishes), and one placeholder type for each namespace the scripts only import.
using System;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>No ad network exists here: Initialize records the game id, and Show runs a blank ad that finishes.</summary>
    public static class Advertisement
    {
        public static string gameId { get; private set; }
        public static bool testMode { get; private set; }
        public static int shownCount { get; private set; }

        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get { return gameId != null; } }

        public static void Initialize(string id, bool test)
        {
            gameId = id;
            testMode = test;
        }

        /// <summary>
        /// The placement id is ignored, so any placement is ready once Initialize has run; Unity
        /// instead reports whether that placement has an ad loaded.
        /// </summary>
        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!isInitialized)
            {
                options?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            shownCount++;
            // No ad plays: the callback fires at once with Finished, while Unity calls it after
            // the ad closes.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; set; }

        public GameObject[] GetRootGameObjects()
        {
            System.Collections.Generic.List<GameObject> roots = new System.Collections.Generic.List<GameObject>();
            foreach (GameObject go in Engine.AllGameObjects())
                if (go.transform.parent == null && !go.outsideScene) roots.Add(go);
            return roots.ToArray();
        }
    }

    public static class SceneManager
    {
        /// <summary>
        /// This always gives a new scene named Main, not the scene Unity has loaded.
        /// </summary>
        public static Scene GetActiveScene() { return new Scene { name = "Main" }; }
    }
}

namespace UnityEngine.UIElements
{
    public class VisualElement { }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour { }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
        public string oldName { get; }
    }
}

namespace DamageNumbersPro
{
    /// <summary>Placeholder for a paid asset that the scripts only import.</summary>
    public class DamageNumber : UnityEngine.MonoBehaviour { }
}
