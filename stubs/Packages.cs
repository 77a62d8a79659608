// Stand-in for the Unity engine's packages: events, pointer presses, UI, TextMeshPro, the Input System and scene loading.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Started, Performed, Canceled }

    public class InputAction
    {
        /// <summary>What the player's input hands to a bound method: the action's value and phase.</summary>
        public readonly struct CallbackContext
        {
            readonly object value;
            readonly InputActionPhase phase;

            public CallbackContext(object value, InputActionPhase phase)
            {
                this.value = value;
                this.phase = phase;
            }

            public bool performed => phase == InputActionPhase.Performed;
            public T ReadValue<T>() => value is T typed ? typed : default;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame; a scene with no builder is not in the build and only logs an error.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// A pointer press, as the input module and EventSystem hand it on: an active button is clicked; otherwise
        /// a collider gets OnMouseDown, and the pointer handlers get OnPointerDown and OnPointerClick.
        /// </summary>
        public static void Press(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return;
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                if (button.enabled && button.interactable && CanvasAllows(target.transform)) button.onClick.Invoke();
                return;
            }
            if (target.GetComponent<Collider2D>() != null)
                foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour>()) Send(m, "OnMouseDown");
            var data = new PointerEventData();
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
        }

        static bool CanvasAllows(Transform t) =>
            t == null || (t.GetComponent<CanvasGroup>()?.interactable != false && CanvasAllows(t.parent));
    }
}
