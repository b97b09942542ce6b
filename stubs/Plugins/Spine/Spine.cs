// Stand-in for the Spine runtime (skeleton animation renderer): keeps the animation data and the tracks' state, and logs; draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[0];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length)
                Array.Resize(ref Items, Math.Max(4, Items.Length * 2));
            Items[Count++] = item;
        }
    }

    public class Animation
    {
        public string name;
        public float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public string Name { get { return name; } }
    }

    public class SkeletonData
    {
        public string name;
        public ExposedList<Animation> animations = new ExposedList<Animation>();

        public ExposedList<Animation> Animations { get { return animations; } }

        public Animation FindAnimation(string animationName)
        {
            for (int i = 0; i < animations.Count; i++)
            {
                if (animations.Items[i].name == animationName)
                    return animations.Items[i];
            }
            return null;
        }

        /// <summary>Reads the animations (names and durations) of a Spine skeleton JSON.</summary>
        public static SkeletonData FromJson(string name, string json)
        {
            // Only the animations' names and lengths are read; the bones, slots, skins and events
            // that the runtime's JSON reader loads are skipped, so nothing else of the skeleton is
            // available.
            Hashtable root = MiniJSON.jsonDecode(json) as Hashtable;
            if (root == null)
                return null;
            SkeletonData data = new SkeletonData();
            data.name = name;
            Hashtable animations = root["animations"] as Hashtable;
            if (animations != null)
            {
                List<string> names = new List<string>();
                foreach (object key in animations.Keys)
                    names.Add(key.ToString());
                names.Sort(StringComparer.Ordinal);
                foreach (string animationName in names)
                    data.animations.Add(new Animation(animationName, MaxTime(animations[animationName])));
            }
            return data;
        }

        // An animation lasts until its last key's "time".
        static float MaxTime(object node)
        {
            float max = 0f;
            Hashtable table = node as Hashtable;
            if (table != null)
            {
                foreach (DictionaryEntry entry in table)
                {
                    if ((string)entry.Key == "time" && entry.Value is double)
                        max = Math.Max(max, (float)(double)entry.Value);
                    else
                        max = Math.Max(max, MaxTime(entry.Value));
                }
            }
            ArrayList list = node as ArrayList;
            if (list != null)
            {
                foreach (object item in list)
                    max = Math.Max(max, MaxTime(item));
            }
            return max;
        }
    }

    public class TrackEntry
    {
        public TrackEntry next;
        public Animation animation;
        public bool loop;
        public float delay, time, lastTime = -1f, endTime;
    }

    public class AnimationState
    {
        public delegate void TrackDelegate(AnimationState state, int trackIndex);

        /// <summary>
        /// End is the only event this stub declares; the runtime's AnimationState also has Start,
        /// Complete and Event notifications.
        /// </summary>
        public event TrackDelegate End;

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            if (trackIndex >= tracks.Count)
                return null;
            return tracks[trackIndex];
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Debug.Log("[Spine] SetAnimation(" + trackIndex + ", " + animationName + ", " + loop + ")");
            TrackEntry entry = NewEntry(animationName, loop);
            ExpandToIndex(trackIndex);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Debug.Log("[Spine] AddAnimation(" + trackIndex + ", " + animationName + ", " + loop + ", " + delay + ")");
            TrackEntry entry = NewEntry(animationName, loop);
            TrackEntry last = ExpandToIndex(trackIndex);
            if (last != null)
            {
                while (last.next != null)
                    last = last.next;
                last.next = entry;
            }
            else
            {
                tracks[trackIndex] = entry;
            }
            // An entry queued with no positive delay starts at the end of the last queued entry.
            // The runtime also subtracts the mix time set between the two animations, which this
            // stub does not.
            if (delay <= 0)
                delay = last != null ? delay + last.endTime : 0f;
            entry.delay = delay;
            return entry;
        }

        public void ClearTracks()
        {
            Debug.Log("[Spine] ClearTracks()");
            for (int i = 0, n = tracks.Count; i < n; i++)
                ClearTrack(i);
            tracks.Clear();
        }

        void ClearTrack(int trackIndex)
        {
            if (trackIndex >= tracks.Count)
                return;
            TrackEntry current = tracks[trackIndex];
            if (current == null)
                return;
            if (End != null)
                End(this, trackIndex);
            if (trackIndex < tracks.Count)
                tracks[trackIndex] = null;
        }

        /// <summary>Advances the tracks by delta seconds: queued animations start when the previous ends.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry current = tracks[i];
                if (current == null)
                    continue;
                current.time += delta;
                TrackEntry next = current.next;
                if (next != null)
                {
                    next.time = current.lastTime - next.delay;
                    if (next.time >= 0)
                        SetCurrent(i, next);
                }
                else if (!current.loop && current.lastTime >= current.endTime)
                {
                    ClearTrack(i);
                }
            }
            for (int i = 0; i < tracks.Count; i++)
            {
                if (tracks[i] != null)
                    tracks[i].lastTime = tracks[i].time;
            }
        }

        TrackEntry NewEntry(string animationName, bool loop)
        {
            Animation animation = data.FindAnimation(animationName);
            if (animation == null)
                throw new ArgumentException("Animation not found: " + animationName);
            TrackEntry entry = new TrackEntry();
            entry.animation = animation;
            entry.loop = loop;
            entry.endTime = animation.duration;
            return entry;
        }

        TrackEntry ExpandToIndex(int index)
        {
            while (tracks.Count <= index)
                tracks.Add(null);
            return tracks[index];
        }

        void SetCurrent(int index, TrackEntry entry)
        {
            TrackEntry current = tracks[index];
            if (current != null)
            {
                if (End != null)
                    End(this, index);
            }
            tracks[index] = entry;
        }
    }
}

namespace Spine.Unity
{
    public class AtlasAsset : ScriptableObject
    {
        public TextAsset atlasFile;
        public Material[] materials;
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAsset[] atlasAssets = new AtlasAsset[0];
        public TextAsset skeletonJSON;

        SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData != null)
                return skeletonData;
            if (skeletonJSON == null)
            {
                if (!quiet)
                    Debug.LogError("[Spine] Skeleton JSON file not set for SkeletonData asset: " + name);
                return null;
            }
            // The atlases in atlasAssets are never read here, while the runtime loads them to
            // build the skeleton's attachments.
            skeletonData = SkeletonData.FromJson(skeletonJSON.name, skeletonJSON.text);
            if (skeletonData == null)
            {
                if (!quiet)
                    Debug.LogError("[Spine] Error reading skeleton JSON file for SkeletonData asset: " + name);
                return null;
            }
            Debug.Log("[Spine] SkeletonData " + skeletonJSON.name + ": " + skeletonData.Animations.Count + " animations");
            return skeletonData;
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public Spine.AnimationState state;

        void Awake()
        {
            Initialize(false);
        }

        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite)
                return;
            state = null;
            if (skeletonDataAsset == null)
                return;
            SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
            if (data == null)
                return;
            state = new Spine.AnimationState(data);
            Debug.Log("[Spine] Initialize " + name + " with " + data.name);
        }

        /// <summary>Puts the skeleton back under its parent's setup (nothing is drawn here).</summary>
        public void ResetParent()
        {
            Debug.Log("[Spine] ResetParent " + name);
        }

        void Update()
        {
            // Only the track times advance and nothing is drawn, whereas the runtime poses the
            // skeleton and renders its mesh each frame.
            if (state != null)
                state.Update(Time.deltaTime);
        }
    }
}
