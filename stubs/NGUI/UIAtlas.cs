// Stand-in for NGUI: a small replacement written from the game's calls, not the library.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named sprites with their pixel sizes.
/// </summary>
public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name;
        public int width;
        public int height;
    }

    public List<Sprite> spriteList = new List<Sprite>();

    public Sprite GetSprite(string name)
    {
        return spriteList.Find(sprite => sprite.name == name);
    }
}
