/*
 * Builds a grid of editable tiles, converts their state into a serialized level asset, and loads
 * such an asset back onto the grid. Initialize must run first: it creates one EditorTile per cell
 * and fills the tile list that every other method walks. CreateLevel and LoadLevel map between
 * editor tile kinds and gameplay tile types in opposite directions. Bridge and Crossroads are both
 * stored as a two-layer Multicolor tile, and on load they are told apart again by their connection
 * pairs.
 */
using System;
using System.Collections.Generic;
using PrineRex.Utils.Math;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EditorLevelView : MonoBehaviour {
    [SerializeField]
    private EditorTile editorTilePrefab;

    /// <summary>
    /// Grid dimensions set by Initialize; LoadLevel accepts only levels no larger than this on both
    /// axes.
    /// </summary>
    private Point2D size;
    /// <summary>
    /// Filled in column order (x outer, y inner), so a tile's index in this list equals its id.
    /// </summary>
    private List<EditorTile> tiles;

    public void Initialize(Point2D size) {
        this.size = size;
        tiles = new List<EditorTile>();

        // Ids run column by column as id = x * size.y + y, so in a 4x3 grid cell (1,2) gets id 5.
        int id = 0;
        for (int x = 0; x < size.x; x++) {
            for (int y = 0; y < size.y; y++) {
                EditorTile tile = Instantiate(editorTilePrefab, transform);
                // Shifts by half the grid so the grid is centred on this transform: in a 4x3 grid
                // cell (0,0) sits at (-2, -1.5) and cell (3,2) at (1, 0.5).
                tile.transform.localPosition = new Vector2(x - size.x / 2f, y - size.y / 2f);
                tile.Initialize(new Point2D(x, y), id++);
                tiles.Add(tile);
            }
        }
    }

    /// <summary>
    /// Creates a new ScriptableObject instance on every call. Tiles are visited in list order, so
    /// the serialized tiles come out ordered by id.
    /// </summary>
    public SerializedLevelModel CreateLevel() {
        SerializedLevelModel model = ScriptableObject.CreateInstance<SerializedLevelModel>();
        model.size = size; 
        model.serializedTiles = new List<SerializedTileModel>();

        int stars = 0;
        foreach (EditorTile tile in tiles) {
            // A tile with no connection switched on is left out of the level entirely, whatever
            // its type.
            if (tile.GetConnectionList().Count == 0) {
                continue;
            }

            SerializedTileModel serializedTileModel = null;
            // An ordinary tile keeps its own connections and target value in a single layer.
            // GetConnectionList builds a fresh list, so the model does not share it with the tile.
            if (tile.type != EditorTileType.Bridge && tile.type != EditorTileType.Crossroads) {
                ConnectionLayer connectionLayer = new ConnectionLayer();
                connectionLayer.connections = tile.GetConnectionList();
                connectionLayer.targetValue = tile.targetValue;

                List<ConnectionLayer> connectionLayers = new List<ConnectionLayer>();
                connectionLayers.Add(connectionLayer);

                serializedTileModel = new SerializedTileModel(GetTileType(tile.type), tile.position, tile.id, tile.rotation, connectionLayers);

                // Only Star tiles with at least one connection get here, so stars counts saved
                // stars, not every Star cell.
                if (tile.type == EditorTileType.Star) {
                    stars++;
                }
            } else {
                // Bridge and Crossroads become two-layer Multicolor tiles, each layer holding one
                // pair of the four sides. The Add calls below assume that a new ConnectionLayer
                // already has a connections list.
                List<ConnectionLayer> connectionLayers = new List<ConnectionLayer>();
                connectionLayers.Add(new ConnectionLayer());
                connectionLayers.Add(new ConnectionLayer());

                // A Bridge always stores straight pairs: N-S on layer 0 and E-W on layer 1.
                if (tile.type == EditorTileType.Bridge) {
                    connectionLayers[0].connections.Add(Point2D.N);
                    connectionLayers[0].connections.Add(Point2D.S);
                    connectionLayers[1].connections.Add(Point2D.E);
                    connectionLayers[1].connections.Add(Point2D.W);
                }
                else if (tile.type == EditorTileType.Crossroads) {
                    // Only the parity of specialBridgeRotation is kept. Even gives the N-W and S-E
                    // corners and odd gives N-E and S-W, so 2 saves like 0 and 3 saves like 1.
                    if (tile.specialBridgeRotation % 2 == 0) {
                        connectionLayers[0].connections.Add(Point2D.N);
                        connectionLayers[0].connections.Add(Point2D.W);
                        connectionLayers[1].connections.Add(Point2D.S);
                        connectionLayers[1].connections.Add(Point2D.E);
                    } else {
                        connectionLayers[0].connections.Add(Point2D.N);
                        connectionLayers[0].connections.Add(Point2D.E);
                        connectionLayers[1].connections.Add(Point2D.S);
                        connectionLayers[1].connections.Add(Point2D.W);
                    }
                }
                serializedTileModel = new SerializedTileModel(TileType.Multicolor, tile.position, tile.id, tile.rotation, connectionLayers);
            }

            model.serializedTiles.Add(serializedTileModel);
        }

        model.stars = stars;
        return model;
    }

    /// <summary>
    /// Overwrites only the tiles whose position appears in the model; every other cell keeps
    /// whatever state it had. Each serialized tile is matched by a linear scan of tiles.
    /// </summary>
    public void LoadLevel(SerializedLevelModel serializedLevelModel) {
        // A smaller level fits into a larger grid at the same coordinates; a level larger on
        // either axis throws.
        if (serializedLevelModel.size.x > size.x || serializedLevelModel.size.y > size.y) {
            throw new Exception("SIZE MISMATCH!");
        }

        foreach (SerializedTileModel tile in serializedLevelModel.serializedTiles) {
            EditorTile tileToLoad = null; 
            foreach(EditorTile tileInLevel in tiles) {
                if (tileInLevel.position == tile.position) {
                    tileToLoad = tileInLevel;
                    break;
                }
            }

            // Ordinary tiles take everything from layer 0. SetConnections comes last because its
            // Refresh draws the type and target value assigned just before it.
            if (tile.tileType != TileType.Multicolor) {
                tileToLoad.rotation = tile.rotation;
                tileToLoad.type = GetEditorTileType(tile.tileType);
                tileToLoad.targetValue = tile.connectionLayers[0].targetValue;
                tileToLoad.SetConnections(tile.connectionLayers[0].connections);
            } else {
                // Bridge layers hold opposite sides (N with S) and Crossroads layers hold corners,
                // so comparing the first two entries of layer 0 tells them apart.
                if (tile.connectionLayers[0].connections[0] == tile.connectionLayers[0].connections[1].Opposite()) {
                    tileToLoad.type = EditorTileType.Bridge;
                } else {
                    tileToLoad.type = EditorTileType.Crossroads;

                    // Matches the even case written by CreateLevel, where N-W sits on layer 0;
                    // checking both layers also accepts that corner on layer 1.
                    if ((tile.connectionLayers[0].connections.Contains(Point2D.N) && tile.connectionLayers[0].connections.Contains(Point2D.W)) || 
                    (tile.connectionLayers[1].connections.Contains(Point2D.N) && tile.connectionLayers[1].connections.Contains(Point2D.W))) {
                        tileToLoad.specialBridgeRotation = 0;
                    } else {
                        tileToLoad.specialBridgeRotation = 1;
                    }
                }

                tileToLoad.targetValue = 0;
                // Bridge and Crossroads always show all four connections in the editor, the same
                // rule ValidateConnectionsAndTypes enforces while editing.
                tileToLoad.SetConnections(new List<Point2D> { Point2D.N, Point2D.E, Point2D.S, Point2D.W });
                tileToLoad.rotation = tile.rotation;
            }
        }
    }

    public void SetRotationMode(bool on) {
        foreach(EditorTile tile in tiles) {
            if (on) {
                tile.EnableRotateMode(); 
            } else {
                tile.DisableRotateMode();
            }
        }
    }

    /// <summary>
    /// Only the rotation field changes; the root transform shown in rotation mode is turned again
    /// on the next EnableRotateMode or rotate click.
    /// </summary>
    public void ResetRotation() {
        foreach(EditorTile tile in tiles) {
            tile.rotation = 0;
        }
    }

    public void Clear() {
        foreach(EditorTile tile in tiles) {
            tile.Clear();
        }
    }

    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so each rotation falls between 0
    /// and one less than the number of DirectionTetra names.
    /// </summary>
    public void RandomRotation() {
        foreach(EditorTile tile in tiles) {
            tile.rotation = UnityEngine.Random.Range(0, Enum.GetNames(typeof(DirectionTetra)).Length);
        }
    }

    /// <summary>
    /// Bridge and Crossroads both collapse to Multicolor, and any value without a case becomes
    /// Empty.
    /// </summary>
    public TileType GetTileType(EditorTileType type) {
        switch(type) {
            case EditorTileType.Bridge:
                return TileType.Multicolor;
            case EditorTileType.Crossroads:
                return TileType.Multicolor;
            case EditorTileType.Destination:
                return TileType.Destination;
            case EditorTileType.ForcedColor:
                return TileType.ForcedColor;
            case EditorTileType.Source:
                return TileType.Source;
            case EditorTileType.Standard:
                return TileType.Standard;
            case EditorTileType.Star:
                return TileType.Star;
            case EditorTileType.Wifi:
                return TileType.Wifi;
            default:
                return TileType.Empty;
        }
    }

    /// <summary>
    /// Multicolor has no case here and, like any unlisted type, falls back to Standard; LoadLevel
    /// handles Multicolor separately before it would call this.
    /// </summary>
    public EditorTileType GetEditorTileType(TileType type) {
        switch(type) {
            case TileType.Destination:
                return EditorTileType.Destination;
            case TileType.ForcedColor:
                return EditorTileType.ForcedColor;
            case TileType.Source:
                return EditorTileType.Source;
            case TileType.Standard:
                return EditorTileType.Standard;
            case TileType.Star:
                return EditorTileType.Star;
            case TileType.Wifi:
                return EditorTileType.Wifi;
            default:
                return EditorTileType.Standard;
        }
    }
}
