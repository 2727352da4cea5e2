// Stand-in for the Spine runtime (spine-csharp and spine-unity 3.x): tracks play their animations in
// time and raise the events that the placeholder skeleton data keys on them. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class Event
    {
        public Event(EventData data) { Data = data; }
        public EventData Data { get; private set; }
    }

    public class TrackEntry
    {
        /// <summary>Lowercase, as the game's Spine copy exposes it.</summary>
        public float timeScale = 1;
        public string AnimationName { get; internal set; }
        public bool Loop { get; internal set; }
        internal float time, delay, duration;
    }

    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class Skeleton
    {
        public Skin Skin { get; private set; }
        /// <summary>
        /// Any skin name is accepted here and wrapped in a new Skin. Spine's
        /// Skeleton.SetSkin(string) throws ArgumentException when the skeleton data has no skin of
        /// that name.
        /// </summary>
        public void SetSkin(string skinName) { Skin = new Skin(skinName); }
    }

    /// <summary>Placeholder skeleton data: each animation's length and the events keyed on it.</summary>
    public class SkeletonData
    {
        internal readonly Dictionary<string, (float duration, (float time, string name)[] events)> animations =
            new Dictionary<string, (float, (float, string)[])>();
        public void AddAnimation(string name, float duration, params (float time, string name)[] events) { animations[name] = (duration, events); }
    }

    public class AnimationState
    {
        readonly SkeletonData data;
        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, List<TrackEntry>> queued = new Dictionary<int, List<TrackEntry>>();
        public event TrackEntryEventDelegate Event;

        /// <summary>
        /// A null data argument falls back to empty skeleton data in this stub. The Spine runtime's
        /// AnimationState constructor throws ArgumentNullException on null data.
        /// </summary>
        public AnimationState(SkeletonData data) { this.data = data ?? new SkeletonData(); }

        TrackEntry Entry(string name, bool loop)
        {
            // A name missing from the skeleton data still plays here, one second long and with no
            // events. Spine's SetAnimation and AddAnimation throw ArgumentException for an
            // animation they can't find.
            float duration = data.animations.TryGetValue(name, out var a) ? a.duration : 1;
            return new TrackEntry { AnimationName = name, Loop = loop, duration = duration };
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var e = Entry(animationName, loop);
            current[trackIndex] = e;
            queued.Remove(trackIndex);
            return e;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var e = Entry(animationName, loop);
            e.delay = delay;
            if (!current.ContainsKey(trackIndex)) { current[trackIndex] = e; return e; }
            if (!queued.TryGetValue(trackIndex, out var q)) queued[trackIndex] = q = new List<TrackEntry>();
            q.Add(e);
            return e;
        }

        public TrackEntry GetCurrent(int trackIndex) { return current.TryGetValue(trackIndex, out var e) ? e : null; }

        public void Update(float delta)
        {
            foreach (int track in new List<int>(current.Keys))
            {
                TrackEntry e = current[track];
                float from = e.time;
                e.time += delta * e.timeScale;
                Fire(e, from, e.time);
                if (queued.TryGetValue(track, out var q) && q.Count > 0)
                {
                    TrackEntry next = q[0];
                    if (e.time >= (next.delay > 0 ? next.delay : e.duration + next.delay)) { q.RemoveAt(0); current[track] = next; }
                }
            }
        }

        void Fire(TrackEntry e, float from, float to)
        {
            if (Event == null || to <= from || !data.animations.TryGetValue(e.AnimationName, out var a) || a.duration <= 0) return;
            foreach (var ev in a.events)
            {
                if (e.Loop)
                {
                    double first = Math.Ceiling((from - ev.time) / a.duration) * a.duration + ev.time;
                    for (double t = first; t < to; t += a.duration) if (t >= from) Event(e, new Event(new EventData(ev.name)));
                }
                else if (ev.time >= from && ev.time < to) Event(e, new Event(new EventData(ev.name)));
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonData skeletonData;
        [NonSerialized] AnimationState animationState;
        [NonSerialized] Skeleton skeleton;
        public AnimationState state { get { return animationState ?? (animationState = new AnimationState(skeletonData)); } }
        public Skeleton Skeleton { get { return skeleton ?? (skeleton = new Skeleton()); } }
        void Update() { state.Update(Time.deltaTime); }
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonData skeletonData;
        [NonSerialized] AnimationState animationState;
        public AnimationState AnimationState { get { return animationState ?? (animationState = new AnimationState(skeletonData)); } }
        void Update() { AnimationState.Update(Time.deltaTime); }
    }

    public class SkeletonAnimator : MonoBehaviour { }
}

namespace Spine.Unity.Modules
{
    public class AtlasRegionAttacher
    {
        [Serializable]
        public class SlotRegionPair
        {
            public string slot, region;
        }
    }
}

// imported by the game, nothing used; a namespace only exists with a type in it
namespace Spine.Unity.Modules.AttachmentTools { public static class AttachmentToolsStandIn { } }
namespace Spine.Unity.Playables { public static class PlayablesStandIn { } }
