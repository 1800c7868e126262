// Stand-in for the Spine runtime for Unity (Spine.Unity): the skeleton component, driven by the frame loop, and its placeholder data.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Placeholder skeleton data while the art is missing: each animation's name, length in seconds, and the
    /// named events it raises at their times. The host fills it where it builds the object.
    /// </summary>
    [Serializable]
    public class SkeletonDataAsset
    {
        public AnimationEntry[] animations = new AnimationEntry[0];

        [Serializable]
        public class AnimationEntry
        {
            public string name = "";
            public float duration = 1f;
            public EventEntry[] events = new EventEntry[0];
            public AnimationEntry() { }
            public AnimationEntry(string name, float duration, params EventEntry[] events)
            {
                this.name = name;
                this.duration = duration;
                this.events = events;
            }
        }

        [Serializable]
        public class EventEntry
        {
            public string name = "";
            public float time;
            public EventEntry() { }
            public EventEntry(string name, float time) { this.name = name; this.time = time; }
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        /// <summary>The animation played from the start, and whether it loops.</summary>
        [SerializeField] string _animationName = "";
        public bool loop;
        AnimationState stateRef;
        Skeleton skeletonRef;

        public AnimationState state { get { Initialize(); return stateRef; } }
        public Skeleton skeleton { get { Initialize(); return skeletonRef; } }

        /// <summary>The animation on track 0. Set before the object wakes, it is the one played from the start.</summary>
        public string AnimationName
        {
            get { return stateRef == null ? _animationName : stateRef.CurrentName(0); }
            set
            {
                _animationName = value;
                if (stateRef != null) stateRef.SetAnimation(0, value, loop);
            }
        }

        void Awake() { Initialize(); }

        void Initialize()
        {
            if (stateRef != null) return;
            stateRef = new AnimationState(() => skeletonDataAsset);
            skeletonRef = new Skeleton();
            if (!string.IsNullOrEmpty(_animationName)) stateRef.SetAnimation(0, _animationName, loop);
        }

        void Update() { state.Update(Time.deltaTime); }
    }
}
