// Stand-in for the Spine runtime (Spine): animation tracks timed from placeholder skeleton data, raising Start, Event and Complete.
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;

namespace Spine
{
    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        class Track
        {
            public string name;
            public float duration, time;
            public SkeletonDataAsset.EventEntry[] events;
            public bool loop, done;
            public int next, loopCount;
        }

        readonly Func<SkeletonDataAsset> data;
        readonly List<Track> tracks = new List<Track>();

        internal AnimationState(Func<SkeletonDataAsset> data) { this.data = data; }

        /// <summary>
        /// Plays the named animation on the track from its start. The art is missing, so its length and events
        /// come from the placeholder data; an animation missing from the data gets a plain 1-second length
        /// with no events.
        /// </summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            SkeletonDataAsset asset = data();
            SkeletonDataAsset.AnimationEntry entry = asset == null || asset.animations == null
                ? null : asset.animations.FirstOrDefault(a => a != null && a.name == animationName);
            var track = new Track
            {
                name = animationName,
                loop = loop,
                duration = entry == null ? 1f : entry.duration,
                events = entry == null || entry.events == null
                    ? new SkeletonDataAsset.EventEntry[0] : entry.events.OrderBy(e => e.time).ToArray(),
            };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = track;
            Start?.Invoke(this, trackIndex);
        }

        /// <summary>Advances every track, raising its events at their times and Complete at each end.</summary>
        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                Track track = tracks[i];
                if (track == null || track.done) continue;
                track.time += delta;
                // A handler that sets another animation on this track ends the old one's turn.
                while (tracks[i] == track)
                {
                    if (track.next < track.events.Length && track.events[track.next].time <= Math.Min(track.time, track.duration))
                    {
                        string eventName = track.events[track.next++].name;
                        Event?.Invoke(this, i, new Event(eventName));
                        continue;
                    }
                    if (track.time < track.duration) break;
                    track.loopCount++;
                    if (track.loop) { track.time -= track.duration; track.next = 0; }
                    else track.done = true;
                    Complete?.Invoke(this, i, track.loopCount);
                    if (track.done || track.duration <= 0) break;
                }
            }
        }

        internal string CurrentName(int trackIndex)
        {
            return trackIndex < tracks.Count && tracks[trackIndex] != null ? tracks[trackIndex].name : null;
        }

        /// <summary>The names of the animations on the tracks.</summary>
        public override string ToString()
        {
            return string.Join(", ", tracks.Where(t => t != null).Select(t => t.name));
        }
    }

    public class Event
    {
        readonly string name;
        internal Event(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public class Skeleton
    {
        public bool flipX;
        public float a = 1f;

        /// <summary>Puts bones and slots back as the data sets them up; the placeholder skeleton has none.</summary>
        public void SetToSetupPose() { }
    }
}
