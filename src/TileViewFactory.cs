/*
 * Creates the gameplay view for one tile model. It picks the connection sprite and that sprite's
 * rotation, instantiates the prefab for the tile type, initializes it with sprites, angles and
 * colours, and places it on the board. The static entry point reaches prefabs and sprite configs
 * through the singleton Instance, so a TileViewFactory must exist in the scene. Sprite lookup
 * matches the tile's connection code against the configured codes, rotating the code a quarter
 * turn at a time until one matches. It then reports the turn needed to draw the match in place.
 */
using Enum = System.Enum;
using System.Collections.Generic;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;
using UnityEngine;

public class TileViewFactory : Singleton<TileViewFactory> {
    [SerializeField]
    private TileView standardTileViewPrefab;
    [SerializeField]
    private DestinationTileView destinationTileViewPrefab;
    [SerializeField]
    private SourceTileView sourceTileViewPrefab;
    [SerializeField]
    private MulticolorTileView multicolorTileViewPrefab;
    [SerializeField]
    private SpecialTileView wifiTileViewPrefab;
    [SerializeField]
    private SpecialTileView starTileViewPrefab;
    [SerializeField]
    private SpecialTileView forcedColorTileViewPrefab;
    [SerializeField]
    private TileSpriteConfigContainer spriteConfigContainer;

    public static TileView CreateTileView(TileModel tileModel,  Transform parentTransform, LevelModel levelModel) {
        // Size and shift describe the level's occupied area; the final position is measured from
        // the shift and centred on the size.
        Tuple<Point2D, Point2D> sizeAndShift = levelModel.FindRealContentSizeAndShift();
        Point2D size = sizeAndShift.first;
        Point2D shift = sizeAndShift.second;

        Tuple<SpriteWithCode, int> spriteWithRotation = null;
        Tuple<SpriteWithCode, int> multicolorSpriteWithCode = null;

        ColorConfig colorConfig = ColorConfigProvider.GetColorConfig();
        // Multicolor tiles need two sprites, one for each connection layer; every other type draws
        // layer 0 alone.
        if (tileModel.tileType == TileType.Multicolor) {
            Tuple<Tuple<SpriteWithCode, int>, Tuple<SpriteWithCode, int>> multicolorSpriteWithRotation = Instance.HandleMulticolorTile(tileModel);
            spriteWithRotation = multicolorSpriteWithRotation.first;
            multicolorSpriteWithCode = multicolorSpriteWithRotation.second;
        } else {
            spriteWithRotation = Instance.FindConnectionsSpriteWithRotation(tileModel.tileType, tileModel.connectionLayers[0].connections);
        }

        // These are two separate angles: the first fits the sprite to the connections and the
        // second is the tile's gameplay rotation.
        float spriteRotationInDegrees = GameplayViewUtils.GetRotationInDegrees(spriteWithRotation.second);
        float tileRotationInDegrees = GameplayViewUtils.GetRotationInDegrees(tileModel.rotation);

        TileView tileView = null;

        switch(tileModel.tileType) {
            case TileType.Destination:
                // targetValue counts from 1, so a value of 1 picks foregroundOnColors[0]; a
                // Destination therefore needs a targetValue of at least 1.
                tileView = Instantiate(Instance.destinationTileViewPrefab, parentTransform);
                (tileView as DestinationTileView).Initialize(
                    tileModel.id,
                    spriteWithRotation.first.spriteOn,
                    spriteWithRotation.first.sprite,
                    true,
                    spriteRotationInDegrees,
                    tileRotationInDegrees,
                    colorConfig.backgroundColor,
                    colorConfig.foregroundOnColors[tileModel.connectionLayers[0].targetValue - 1]
                );
                break;
            case TileType.ForcedColor:
                // Uses the same 1-based colour index as Destination but passes no background
                // colour.
                tileView = Instantiate(Instance.forcedColorTileViewPrefab, parentTransform);
                (tileView as SpecialTileView).Initialize(
                    tileModel.id,
                    spriteWithRotation.first.spriteOn,
                    spriteWithRotation.first.sprite,
                    true,
                    spriteRotationInDegrees,
                    tileRotationInDegrees,
                    colorConfig.foregroundOnColors[tileModel.connectionLayers[0].targetValue - 1]
                );
                break;
            case TileType.Star:
                tileView = Instantiate(Instance.starTileViewPrefab, parentTransform);
                (tileView as SpecialTileView).Initialize(
                    tileModel.id,
                    spriteWithRotation.first.spriteOn,
                    spriteWithRotation.first.sprite,
                    true,
                    spriteRotationInDegrees,
                    tileRotationInDegrees,
                    colorConfig.foregroundOffColor
                );
                break;
            case TileType.Wifi:
                tileView = Instantiate(Instance.wifiTileViewPrefab, parentTransform);
                (tileView as SpecialTileView).Initialize(
                    tileModel.id,
                    spriteWithRotation.first.spriteOn,
                    spriteWithRotation.first.sprite,
                    true,
                    spriteRotationInDegrees,
                    tileRotationInDegrees,
                    colorConfig.foregroundOffColor
                );
                break;
            case TileType.Source:
                tileView = Instantiate(Instance.sourceTileViewPrefab, parentTransform);
                (tileView as SourceTileView).Initialize(
                    tileModel.id,
                    spriteWithRotation.first.spriteOn,
                    spriteWithRotation.first.sprite,
                    true,
                    spriteRotationInDegrees,
                    tileRotationInDegrees,
                    colorConfig.backgroundColor
                );
                break;
            case TileType.Standard:
                tileView = Instantiate(Instance.standardTileViewPrefab, parentTransform);
                // For Standard tiles the fourth argument is true only when there are more than two
                // connections; every other type passes true.
                tileView.Initialize(
                    tileModel.id,
                    spriteWithRotation.first.spriteOn,
                    spriteWithRotation.first.sprite,
                    tileModel.connectionLayers[0].connections.Count > 2,
                    spriteRotationInDegrees,
                    tileRotationInDegrees
                );
                break;
            case TileType.Multicolor:
                // Passes the overlay sprite's own angle from layer 1 alongside the base angle and
                // the tile angle.
                tileView = Instantiate(Instance.multicolorTileViewPrefab, parentTransform);
                (tileView as MulticolorTileView).Initialize(
                    tileModel.id,
                    spriteWithRotation.first.spriteOn,
                    spriteWithRotation.first.sprite,
                    multicolorSpriteWithCode.first.spriteOn,
                    multicolorSpriteWithCode.first.sprite,
                    spriteRotationInDegrees,
                    GameplayViewUtils.GetRotationInDegrees(multicolorSpriteWithCode.second),
                    tileRotationInDegrees
                );
                break;
        }

        // Centres the content: with size (3,2), shift (1,0) and position (2,1), the view lands at
        // (2-1-1.5, 1-0-1) = (-0.5, 0).
        tileView.transform.localPosition = new Vector2(
            tileModel.position.x - shift.x - size.x / 2f,
            tileModel.position.y - shift.y - size.y / 2f
        );
        return tileView;
    }

    /// <summary>
    /// Tries the code at every quarter turn up to a full circle and returns null when no turn
    /// matches.
    /// </summary>
    private Tuple<SpriteWithCode, int> FindConnectionsSpriteWithRotation(TileType tileType, List<Point2D> connections) {
        string connectionsSpriteCode = GameplayViewUtils.GetConnectionsSpriteCodeFromList(connections);
        List<SpriteWithCode> connectionsSpriteWithCodes = spriteConfigContainer.configs[tileType].connections.spritesWithCodes;
        for (int rot = 0; rot < Enum.GetNames(typeof(DirectionTetra)).Length; rot++) {
            for (int i = 0; i < connectionsSpriteWithCodes.Count; i++) {
                if (connectionsSpriteWithCodes[i].code == connectionsSpriteCode) {
                    // Reports the inverse of the turns applied. With four directions, a match at
                    // rot 1 returns 3, and a match on the first try returns 0 because of the
                    // modulo.
                    return new Tuple<SpriteWithCode, int>(connectionsSpriteWithCodes[i], (Enum.GetNames(typeof(DirectionTetra)).Length - rot) % Enum.GetNames(typeof(DirectionTetra)).Length);
                }
            }
            connectionsSpriteCode = GameplayViewUtils.RotateSpriteCode(connectionsSpriteCode);
        }
        return null;
    }

    /// <summary>
    /// Layer 0 gives the base sprite and its rotation, and layer 1 the overlay sprite and its own
    /// rotation. The tile must have two connection layers.
    /// </summary>
    private Tuple<Tuple<SpriteWithCode, int>, Tuple<SpriteWithCode, int>> HandleMulticolorTile(TileModel tile) {
        Tuple<SpriteWithCode, int> spriteWithRotation = null;
        Tuple<SpriteWithCode, int> multicolorSpriteWithCode = null;
       
        // Both layers are looked up in the Multicolor sprite set.
        List<SpriteWithCode> connectionsWithCodes = spriteConfigContainer.configs[TileType.Multicolor].connections.spritesWithCodes;
        string connectionsSpriteCode = GameplayViewUtils.GetConnectionsSpriteCodeFromList(tile.connectionLayers[0].connections);
        for (int rot = 0; rot < Enum.GetNames(typeof(DirectionTetra)).Length; rot++) {
            for (int i = 0; i < connectionsWithCodes.Count; i++) {
                if (connectionsWithCodes[i].code == connectionsSpriteCode) {
                    // The rotation is the direction count minus rot, with no modulo, so a match on
                    // the first try gives the full count (for example 4) instead of 0.
                    spriteWithRotation = new Tuple<SpriteWithCode, int>(
                        connectionsWithCodes[i],  
                        Enum.GetNames(typeof(DirectionTetra)).Length - rot
                    );
                    // This break leaves only the inner loop. The outer loop keeps rotating the
                    // code, so when several rotations match, the last match is the one kept.
                    break;
                }
            }
            connectionsSpriteCode = GameplayViewUtils.RotateSpriteCode(connectionsSpriteCode);
        }

        // Layer 1 repeats the same search to find the overlay sprite and its rotation.
        connectionsSpriteCode = GameplayViewUtils.GetConnectionsSpriteCodeFromList(tile.connectionLayers[1].connections);
        for (int rot = 0; rot < Enum.GetNames(typeof(DirectionTetra)).Length; rot++) {
            for (int i = 0; i < connectionsWithCodes.Count; i++) {
                if (connectionsWithCodes[i].code == connectionsSpriteCode) {
                    multicolorSpriteWithCode = new Tuple<SpriteWithCode, int>(
                        connectionsWithCodes[i],
                        Enum.GetNames(typeof(DirectionTetra)).Length - rot
                    );
                    break;
                }
            }
            connectionsSpriteCode = GameplayViewUtils.RotateSpriteCode(connectionsSpriteCode);
        }
        // Either part stays null if its layer's code matches at no rotation.
        return new Tuple<Tuple<SpriteWithCode, int>, Tuple<SpriteWithCode, int>>(spriteWithRotation, multicolorSpriteWithCode);
    }
}
