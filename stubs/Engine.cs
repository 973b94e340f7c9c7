// Stand-in for the Unity engine, not Unity's code: the player loop, time, coroutines and the device.
// Engine is the host's part (not a Unity API): Frame runs one frame, Reset unloads the scene; the
// device's state (pointer, buttons, touches, screen) is set by the host through Input and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EckTechGames.FloatingCombatText;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(Object target, float due)> Destroys = new List<(Object, float)>();
        private static readonly List<Routine> Routines = new List<Routine>();
        private static int _frameCount;

        private sealed class Routine
        {
            public MonoBehaviour Owner;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public object Wait;
            public int Frame;
            public float Time, UnscaledTime;
        }

        /// <summary>
        /// One frame of deltaTime seconds: pending Starts, Updates, coroutines, then due destroys.
        /// Time.time is the frame's start time throughout, and moves on at its end.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            _frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            var behaviours = Objects.SelectMany(g => g.Components).OfType<MonoBehaviour>().ToArray();
            foreach (var behaviour in behaviours)
            {
                if (behaviour.Started || !behaviour.InPlay) continue;
                behaviour.Started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in behaviours)
                if (behaviour.Started && behaviour.InPlay) behaviour.Send("Update");
            foreach (var routine in Routines.ToArray())
            {
                if (!routine.Owner || !routine.Owner.gameObject.activeInHierarchy || (Ready(routine) && !Advance(routine)))
                    Routines.Remove(routine);
            }
            foreach (var destroy in Destroys.Where(d => d.due <= Time.time).ToArray())
            {
                Destroys.Remove(destroy);
                destroy.target.DestroyNow();
            }
            Time.time += Time.deltaTime;
            Time.UnscaledTime += deltaTime;
        }

        /// <summary>Unloads the scene: every object goes, and time, input and screen are as at start.</summary>
        public static void Reset()
        {
            foreach (var root in Objects.Where(g => g.transform.parent == null).ToArray()) root.DestroyNow();
            Objects.Clear();
            Destroys.Clear();
            Routines.Clear();
            _frameCount = 0;
            Time.time = Time.UnscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            Input.Held.Clear();
            Input.SetTouches();
            Screen.width = 1920;
            Screen.height = 1080;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.targetFrameRate = -1;
            EventSystem.current = null;
            OverlayCanvasController.instance = null;
            Advertisement.AdLoaded = true;
            Advertisement.ShownCount = 0;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            var routine = new Routine { Owner = owner };
            routine.Stack.Push(enumerator);
            if (Advance(routine)) Routines.Add(routine);
        }

        // Runs the routine to its next yield, nested enumerators first; false once it has ended.
        private static bool Advance(Routine routine)
        {
            while (routine.Stack.Count > 0)
            {
                var top = routine.Stack.Peek();
                if (!top.MoveNext())
                {
                    routine.Stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    routine.Stack.Push(nested);
                    continue;
                }
                routine.Wait = top.Current;
                routine.Frame = _frameCount;
                routine.Time = Time.time;
                routine.UnscaledTime = Time.UnscaledTime;
                return true;
            }
            return false;
        }

        private static bool Ready(Routine routine) => _frameCount > routine.Frame && routine.Wait switch
        {
            WaitForSeconds wait => Time.time >= routine.Time + wait.Seconds,
            WaitForSecondsRealtime wait => Time.UnscaledTime >= routine.UnscaledTime + wait.Seconds,
            _ => true
        };
    }

    public static class Time
    {
        internal static float UnscaledTime;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>Waits game (scaled) time.</summary>
    public class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    /// <summary>Waits unscaled time.</summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float Seconds;
        public WaitForSecondsRealtime(float time) => Seconds = time;
    }

    public static class Input
    {
        internal static readonly HashSet<string> Held = new HashSet<string>();
        private static Touch[] _touches = new Touch[0];

        /// <summary>
        /// The host sets the pointer through this setter, whereas Unity's Input.mousePosition can
        /// only be read.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => _touches.Length;

        /// <summary>
        /// An unknown button name simply gives false here, whereas Unity throws an
        /// ArgumentException for a button that is not set up in its Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) => Held.Contains(buttonName);
        public static Touch GetTouch(int index) => _touches[index];

        /// <summary>The host holds or releases a button, such as "Fire1".</summary>
        public static void SetButton(string buttonName, bool held)
        {
            if (held) Held.Add(buttonName);
            else Held.Remove(buttonName);
        }

        /// <summary>The host sets the touches now on the screen.</summary>
        public static void SetTouches(params Touch[] touches) => _touches = touches;
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height can be set here so the host can choose a screen size, while Unity's
        /// Screen.width and Screen.height can only be read.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Debug
    {
        /// <summary>
        /// The message goes to the console with a "Warning: " prefix, where Unity's LogWarning
        /// writes it to the Unity log.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }
}
