/*
 * Holds a sprite name and an atlas reference as Unity-serialized fields, exposing both read-only.
 */
using System;
using UnityEngine;

[Serializable]
public class AtlasSpriteString {
    public AtlasSpriteString(string spriteName) {
        m_SpriteName = spriteName;
        // Instances built here have a null atlas.
        m_Atalas = null;
    }

    /// <summary>
    /// One shared instance with an empty name and null atlas.
    /// </summary>
    public static AtlasSpriteString Empty = new AtlasSpriteString(string.Empty);

    [SerializeField]
    protected UIAtlas m_Atalas;
    [SerializeField]
    protected string m_SpriteName;

    public UIAtlas Atlas {
        get { return m_Atalas; }
    }

    public string SpriteName {
        get { return m_SpriteName; }
    }
}
