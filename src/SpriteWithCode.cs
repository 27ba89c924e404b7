/*
 * Asset holding a list of sprite pairs, each an off sprite and an on sprite tagged with a code
 * string.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "SpritesWithCode", menuName = "Game/SpritesWithCode")]
public class SpritesWithCode : ScriptableObject
{
    public List<SpriteWithCode> spritesWithCodes;
}

[System.Serializable]
public class SpriteWithCode
{
    public Sprite sprite;
    public Sprite spriteOn;
    public string code;
}
