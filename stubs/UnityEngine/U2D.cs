// Stand-in for the Unity engine: UnityEngine.U2D.SpriteAtlas (hands out blank sprites by name).
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
