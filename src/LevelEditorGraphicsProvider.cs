/*
 * Supplies editor sprites and colors for each EditorTileType by reading the per-TileType entries
 * of the serialized sprite and color configs. Bridge and Crossroads take two sprites set directly
 * on this component. Types with no matching entry get a null sprite or white.
 */
using System.Collections.Generic;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;
using UnityEngine;

public class LevelEditorGraphicsProvider : Singleton<LevelEditorGraphicsProvider>
{
    [SerializeField]
    private TileSpriteConfigContainer tileSpriteConfigContainer;

    [SerializeField]
    private ColorConfigContainer colorConfigContainer;

    [SerializeField]
    private Sprite bridgeSprite, crossroadsSprite;

    /// <summary>
    /// Only the five listed types map to the special sprite of their config. Every other type,
    /// Standard included, gets null.
    /// </summary>
    public Sprite GetSpecialSprite(EditorTileType type)
	{
		switch (type)
		{
			case EditorTileType.Destination:
			return tileSpriteConfigContainer.configs[TileType.Destination].specialSprite;
			case EditorTileType.ForcedColor:
			return tileSpriteConfigContainer.configs[TileType.ForcedColor].specialSprite;
			case EditorTileType.Source:
			return tileSpriteConfigContainer.configs[TileType.Source].specialSprite;
			case EditorTileType.Star:
			return tileSpriteConfigContainer.configs[TileType.Star].specialSprite;
			case EditorTileType.Wifi:
            return tileSpriteConfigContainer.configs[TileType.Wifi].specialSprite;
        default:
			return null;
		}
	}

    /// <summary>
    /// Only the three colored types read a color, and they always take it from the first color
    /// config.
    /// </summary>
    public Color GetTileColor(EditorTileType type, int value)
    {
        if (type == EditorTileType.ForcedColor || type == EditorTileType.Source || type == EditorTileType.Destination)
            return colorConfigContainer.colorConfigs[0].foregroundOnColors[value - 1];
        else
            return Color.white;
    }

    public Tuple<Sprite, int> GetConnectionsSpriteWithRotation(EditorTileType type, List<Point2D> connections)
    {
        List<SpriteWithCode> spritesWithCodes;

        switch (type)
        {
            case EditorTileType.Standard:
                spritesWithCodes = tileSpriteConfigContainer.configs[TileType.Standard].connections.spritesWithCodes;
                break;
            case EditorTileType.Destination:
                spritesWithCodes = tileSpriteConfigContainer.configs[TileType.Destination].connections.spritesWithCodes;
                break;
            case EditorTileType.ForcedColor:
                spritesWithCodes = tileSpriteConfigContainer.configs[TileType.ForcedColor].connections.spritesWithCodes;
                break;
            case EditorTileType.Source:
                spritesWithCodes = tileSpriteConfigContainer.configs[TileType.Source].connections.spritesWithCodes;
                break;
            case EditorTileType.Star:
                spritesWithCodes = tileSpriteConfigContainer.configs[TileType.Star].connections.spritesWithCodes;
                break;
            case EditorTileType.Wifi:
                spritesWithCodes = tileSpriteConfigContainer.configs[TileType.Wifi].connections.spritesWithCodes;
                break;
            default:
                spritesWithCodes = null;
                break;

        }

        // A match is searched by rotating the connection code one step after each full pass over
        // the sprite codes. At most as many passes run as DirectionTetra has names.
        if(spritesWithCodes != null)
        {
            string code = GameplayViewUtils.GetConnectionsSpriteCodeFromList(connections);

            for (int i = 0; i < System.Enum.GetNames(typeof(DirectionTetra)).Length; i++)
            {
                for (int j = 0; j < spritesWithCodes.Count; j++)
                {
                    if (spritesWithCodes[j].code == code)
                        return new Tuple<Sprite, int>(spritesWithCodes[j].sprite, System.Enum.GetNames(typeof(DirectionTetra)).Length - i);
                }
                code = GameplayViewUtils.RotateSpriteCode(code);
            }
        }
        else
        {
            // Bridge and Crossroads have no config entry, so they use their own sprite with
            // rotation 0.
            if (type == EditorTileType.Bridge)
                return new Tuple<Sprite, int>(bridgeSprite, 0);
            if (type == EditorTileType.Crossroads)
                return new Tuple<Sprite, int>(crossroadsSprite, 0);
        }

        // Reached when no rotation of the code matches, or for a type with no sprite at all.
        return new Tuple<Sprite, int>(null, 0);
    }
}
