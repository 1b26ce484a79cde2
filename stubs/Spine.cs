// Stand-in for the skeletal animation runtime (Spine, Spine.Unity, Spine.Unity.Modules): a
// skeleton keeps its skin, its animation per track and its time scale; the animation data is art,
// so the host raises the animation events by name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; }
    }

    public class Event
    {
        public Event(EventData data) { Data = data; }
        public EventData Data { get; }
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public string Animation;
    }

    public class Skeleton
    {
        public string Skin { get; private set; }
        public void SetSkin(string skinName) => Skin = skinName;
        public override string ToString() => "skin " + Skin;
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryEventDelegate Event;
        internal readonly Dictionary<int, TrackEntry> Tracks = new Dictionary<int, TrackEntry>();
        internal string Owner;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Tracks[trackIndex] = new TrackEntry { TrackIndex = trackIndex, Animation = animationName };
            UnityEngine.Engine.Log($"animation of {Owner} on track {trackIndex}: {animationName}");
            return Tracks[trackIndex];
        }

        public override string ToString() => string.Join(", ", Tracks.Values.Select(t => $"track {t.TrackIndex}: {t.Animation}"));

        internal void Raise(string eventName) => Event?.Invoke(Tracks.TryGetValue(0, out var entry) ? entry : null, new Spine.Event(new EventData(eventName)));
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        AnimationState _state;
        Skeleton _skeleton;
        public float timeScale = 1f;
        public AnimationState state => _state ?? (_state = new AnimationState { Owner = name });
        public AnimationState AnimationState => state;
        public Skeleton Skeleton => _skeleton ?? (_skeleton = new Skeleton());

        public string AnimationName
        {
            get => state.Tracks.TryGetValue(0, out var entry) ? entry.Animation : null;
            set
            {
                if (value != AnimationName)
                {
                    state.SetAnimation(0, value, true);
                }
            }
        }

        /// <summary>
        /// The host's part: an event of the playing animation, raised while the skeleton animates.
        /// </summary>
        public void RaiseEvent(string eventName)
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                state.Raise(eventName);
            }
        }
    }
}

namespace Spine.Unity.Modules
{
    public class SkeletonRagdoll : MonoBehaviour
    {
        public Rigidbody RootRigidbody { get; private set; }

        /// <summary>
        /// The skeleton goes limp: its root bone becomes a body that physics moves.
        /// </summary>
        public void Apply()
        {
            var root = new GameObject(name + " ragdoll root");
            root.transform.SetParent(transform);
            RootRigidbody = root.AddComponent<Rigidbody>();
            Engine.Log($"ragdoll of {name} applied");
        }
    }
}
