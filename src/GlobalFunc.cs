using UnityEngine;

public static class GlobalFunc
{
    /// <summary>
    /// The sprite's pixel size in the atlas as a scale; a sprite the atlas lacks keeps scale 1.
    /// </summary>
    public static Vector3 SpriteScale(UIAtlas atlas, string spriteName)
    {
        UIAtlas.Sprite sprite = atlas.GetSprite(spriteName);
        if (sprite == null)
        {
            return new Vector3(1, 1, 1);
        }
        return new Vector3(sprite.width, sprite.height, 1);
    }
}
