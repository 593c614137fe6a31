// Stand-in for the Unity engine: animator, sprites, audio, UI and text. They hold their state;
// nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>
    /// Parameters and the current state; a trigger plays its state for one clip, and a controller's
    /// events call their method when the parameter is set.
    /// </summary>
    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] string state = "";
        [NonSerialized] float stateEnd;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                controller = value;
                parameters = new Dictionary<string, object>();
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = Time.time < stateEnd ? state : "" };

        public void SetFloat(string name, float value) { parameters[name] = value; }

        /// <summary>
        /// In this stub a trigger plays the state of the same name at once, unlike Unity, where
        /// SetTrigger only sets a parameter that the controller's transitions read.
        /// </summary>
        public void SetTrigger(string name)
        {
            Play(name);
        }

        public void SetBool(string name, bool value)
        {
            bool was = parameters.TryGetValue(name, out object old) && (bool)old;
            parameters[name] = value;
            if (value && !was) Play(name);
        }

        void Play(string name)
        {
            if (controller is null) return;
            state = name;
            stateEnd = Time.time + controller.clipLength;
            if (controller.events.TryGetValue(name, out string method) && gameObject.activeInHierarchy)
            {
                Engine.StartRoutine(this, Event(controller, method));
            }
        }

        IEnumerator Event(RuntimeAnimatorController playing, string method)
        {
            yield return new WaitForSeconds(playing.clipLength);
            if (controller == playing) SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
        public int sortingOrder;
        public Color color = Color.white;
    }

    /// <summary>
    /// A clip counts as playing for its length, or until stopped when it loops.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] float playedAt = float.NaN;

        public bool isPlaying => !float.IsNaN(playedAt) && (loop || Time.unscaledTime < playedAt + (clip?.length ?? 0));
        public void Play() { playedAt = Time.unscaledTime; }
        public void Stop() { playedAt = float.NaN; }
    }

}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        /// <summary>
        /// Setting value in this stub neither clamps it nor fires onValueChanged, unlike Unity's
        /// Slider, which clamps to its range and invokes the event when the value changes.
        /// </summary>
        public float value;
        public SliderEvent onValueChanged { get; } = new SliderEvent();
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
