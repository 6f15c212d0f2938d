// A plain stand-in for 2D Toolkit's sprite classes, which can't be had here: only the members the
// game calls. It draws nothing: a sprite is the index of a name in its collection.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData
{
    public string[] spriteNames;
}

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public int GetSpriteIdByName(string name) { return Array.IndexOf(Collection.spriteNames, name); }
}

public class tk2dAnimatedSprite : tk2dBaseSprite
{
    /// <summary>
    /// The clip it plays.
    /// </summary>
    public string playing;
    public void Play(string name) { playing = name; }
}
