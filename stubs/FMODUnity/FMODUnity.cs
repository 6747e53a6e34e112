// Stand-in for FMODUnity (the FMOD sound engine's Unity integration, a native library and the engine):
// nothing is heard; one-shots and emitter calls are kept where a caller can read them back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EventRefAttribute : Attribute
    {
    }

    public static class RuntimeManager
    {
        public static readonly List<(string path, Vector3 position)> OneShots = new List<(string, Vector3)>();

        public static void PlayOneShot(string path, Vector3 position = default(Vector3))
        {
            OneShots.Add((path, position));
        }

        /// <summary>Skips an empty path.</summary>
        public static void PlayOneShotSafe(string path, Vector3 position)
        {
            if (!string.IsNullOrEmpty(path))
            {
                PlayOneShot(path, position);
            }
        }
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        [EventRef]
        public string Event;

        public readonly List<string> Calls = new List<string>();

        public bool IsPlaying { get; private set; }

        public void PlaySafe()
        {
            IsPlaying = true;
            Calls.Add("PlaySafe");
        }

        public void StopSafe()
        {
            IsPlaying = false;
            Calls.Add("StopSafe");
        }

        /// <summary>Cues the event to its end part.</summary>
        public void TriggerQue()
        {
            Calls.Add("TriggerQue");
        }
    }
}
