/*
 * Asset mapping each TileType to its special sprite and connection sprite set; the serialized list
 * is copied into the configs dictionary when the asset is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TileSpriteConfig {
    public TileType type;
    public Sprite specialSprite;
    public SpritesWithCode connections;
}

[CreateAssetMenu(fileName = "TileSpriteContainer", menuName = "Game/TileSpriteContainer")]
public class TileSpriteConfigContainer : ScriptableObject
{
    [SerializeField]private List<TileSpriteConfig> configList;
    public Dictionary<TileType, TileSpriteConfig> configs;

    void OnEnable() {
        this.configs = new Dictionary<TileType, TileSpriteConfig>();
        foreach (var config in configList) {
            // Dictionary.Add throws on a repeated key, so each type may appear only once in
            // configList.
            configs.Add(config.type, config);
        }
    }
}
