using UnityEngine;

namespace LoveDance.Client.Common
{
    public delegate void Callback<T>(T arg);

    /// <summary>
    /// An item's brief info: what a goods item shows of it.
    /// </summary>
    public interface IItemBriefInfo
    {
        uint ItemType { get; }
        int Count { get; }
        int Matune { get; }
    }

    public static class CommonFunc
    {
        public static Vector3 GetTextureScale(Texture texture)
        {
            return new Vector3(texture.width, texture.height, 1);
        }
    }
}
