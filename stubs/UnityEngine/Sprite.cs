/*
 * Stand-in for UnityEngine.Sprite: a picture cut from a texture.
 */
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            return sprite;
        }
    }
}
