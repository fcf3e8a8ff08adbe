// Stand-in for the Unity engine's Animator: a store of parameters; nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

    public class Animator : Behaviour
    {
        public AnimatorCullingMode cullingMode { get; set; }
        // Bools and triggers share one store: a trigger reads as true until it is reset.
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> ints = new Dictionary<string, int>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public void SetTrigger(string name) { bools[name] = true; }
        public void ResetTrigger(string name) { bools[name] = false; }
        public void Play(string stateName) { }
    }
}
