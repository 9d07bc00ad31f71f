// Stand-in for Unity's UI, scene management, event system and UnityEvent: the members that the
// scripts and the host use. The host registers the scenes that it builds in code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> _calls = new List<Action>();

        public void AddListener(Action call) => _calls.Add(call);

        public void Invoke()
        {
            foreach (var call in _calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T>
    {
        private readonly List<Action<T>> _calls = new List<Action<T>>();

        public void AddListener(Action<T> call) => _calls.Add(call);

        public void Invoke(T value)
        {
            foreach (var call in _calls.ToArray())
                call(value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        private float _value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// A change calls onValueChanged, as a drag does.
        /// </summary>
        public float value
        {
            get => _value;
            set
            {
                if (_value == value)
                    return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>
        /// The host's scenes: the builder makes the scene's objects, which are woken after it.
        /// </summary>
        public static void Register(string sceneName, Action build) => Scenes[sceneName] = build;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!Scenes.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            Engine.PendingScene = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
