/*
 * Stand-in only: the engine's frame loop, driven by a host or a test. Step runs one frame (Start
 * for components not yet started, Update, coroutines, LateUpdate, end-of-frame coroutines,
 * deferred destroys, input edges); Reset unloads the scene (OnDisable, OnDestroy) and empties the engine's state
 * (time, input, saved settings, registered assets, screen size, the camera callback).
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.s_deltaTime = deltaTime;
            Time.s_time += deltaTime;
            Time.s_frameCount++;
            var live = new List<Component>();
            foreach (Object o in Object.s_live)
                if (o is Component c && c.Ready)
                    live.Add(c);
            foreach (Component c in live)
                if (!c.m_started && c.Ready)
                {
                    c.m_started = true;
                    if (c.Send("Start") is IEnumerator routine && c is MonoBehaviour mb)
                        mb.StartCoroutine(routine);
                }
            Send(live, "Update");
            Coroutine.Resume(false);
            Send(live, "LateUpdate");
            Coroutine.Resume(true);
            Object.FlushDestroys();
            Input.EndFrame();
        }

        private static void Send(List<Component> live, string message)
        {
            foreach (Component c in live)
                if (c.m_started && c.Ready)
                    c.Send(message);
        }

        public static void Reset()
        {
            foreach (Object o in Object.s_live.ToArray())
                if (o is GameObject go && (object)go.transform.parent == null)
                    Object.DestroyImmediate(go);
            foreach (Object o in Object.s_live)
                o.m_destroyed = true;
            Object.s_live.Clear();
            Object.s_pendingDestroy.Clear();
            Coroutine.s_running.Clear();
            Time.s_deltaTime = 0f;
            Time.s_time = 0f;
            Time.s_frameCount = 0;
            Input.Clear();
            PlayerPrefs.s_values.Clear();
            Resources.s_assets.Clear();
            Camera.onPostRender = null;
            Screen.width = 1920;
            Screen.height = 1080;
        }
    }
}
