// Stand-in for the Spine runtime (Spine, Spine.Unity): state only. A SkeletonGraphic keeps its
// data asset and an AnimationState that hands back a track entry for the animation set; nothing
// is loaded, animated or drawn.
namespace Spine
{
    public class SkeletonData
    {
    }

    public class Animation
    {
        internal Animation(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class TrackEntry
    {
        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop { get; set; }
    }

    public class AnimationState
    {
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // Any name gives an entry here; the Spine runtime looks the name up in the skeleton
            // data and throws ArgumentException when it is missing.
            return new TrackEntry(trackIndex, new Animation(animationName), loop);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.ScriptableObject
    {
        SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null)
            {
                skeletonData = new SkeletonData();
            }
            return skeletonData;
        }
    }

    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        AnimationState state;

        public AnimationState AnimationState
        {
            get
            {
                if (state == null)
                {
                    state = new AnimationState();
                }
                return state;
            }
        }

        public void Initialize(bool overwrite)
        {
            // Only the animation state is replaced here; skeletonDataAsset is not read and no
            // skeleton is built.
            if (overwrite || state == null)
            {
                state = new AnimationState();
            }
        }
    }
}
