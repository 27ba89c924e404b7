/*
 * Holds the editable state of one grid cell, turns mouse input on its four side handles and its
 * centre into changes to that state, and redraws after each change. Start wires the handles into
 * the connections map and subscribes to their events, so any member that reads that map needs
 * Start to have run. A click on a side toggles that connection. On the centre, a left click turns
 * the connection pattern a quarter step, a right click cycles the tile type and a middle click
 * re-reads the target value. In rotation mode, every click instead advances the rotation field and
 * turns the root transform to show it.
 */
using Enum = System.Enum;
using System.Collections.Generic;
using System.Linq;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.UI;

public class EditorTile : MonoBehaviour {
    [SerializeField]
    private EditorTileConnection n;
    [SerializeField]
    private EditorTileConnection e;
    [SerializeField]
    private EditorTileConnection s;
    [SerializeField]
    private EditorTileConnection w;
    [SerializeField]
    private EditorTileCenter center;
    [SerializeField]
    private Transform gameplayGraphicsTransform;
    [SerializeField]
    private Transform connectionsTransform;
    [SerializeField]
    private SpriteRenderer connectionsRenderer;
    [SerializeField]
    private SpriteRenderer specialRenderer;
    [SerializeField]
    private Transform rootTransform;
    /// <summary>
    /// Saved and loaded by EditorLevelView together with specialBridgeRotation, targetValue and
    /// rotation.
    /// </summary>
    public EditorTileType type;
    /// <summary>
    /// Decides how a Bridge or Crossroads is drawn and which corner pairs a Crossroads saves; each
    /// left click on the centre outside rotation mode advances it.
    /// </summary>
    public int specialBridgeRotation;
    public int targetValue;
    public Point2D position;
    public int id;
    /// <summary>
    /// Gameplay rotation step, changed here only in rotation mode; Refresh does not draw it.
    /// </summary>
    public int rotation;

    /// <summary>
    /// Keyed by side direction and built in InitializeReferences in the order N, E, S, W.
    /// </summary>
    private Dictionary<Point2D, EditorTileConnection> connections;
    /// <summary>
    /// Tells OnDestroy whether there are subscriptions to undo.
    /// </summary>
    private bool referencesInitialized;
    private bool rotationMode;

    public void Initialize(Point2D position, int id) {
        this.position = position;
        this.id = id;
    }

    /// <summary>
    /// Resets the cell to a Standard tile with every connection off and redraws it; position and id
    /// stay as they are.
    /// </summary>
    public void Clear() {
        this.type = EditorTileType.Standard;
        this.rotation = 0;
        this.targetValue = 0;
        specialBridgeRotation = 0;

        foreach(KeyValuePair<Point2D, EditorTileConnection> connection in connections) {
            connection.Value.on = false;
        }

        Refresh();
    }

    private void Start() {
        InitializeReferences();
    }

    private void InitializeReferences() {
        connections = new Dictionary<Point2D, EditorTileConnection>();

        n.Clicked += OnConnectionClick;
        connections.Add(Point2D.N, n);

        e.Clicked += OnConnectionClick;
        connections.Add(Point2D.E, e);

        s.Clicked += OnConnectionClick;
        connections.Add(Point2D.S, s);

        w.Clicked += OnConnectionClick;
        connections.Add(Point2D.W, w);

        center.ChangeType += OnChangeType;
        center.Rotate += OnRotate;
        center.Refresh += RefreshType;
        referencesInitialized = true;
    }

    /// <summary>
    /// Redraws from the current state. For ordinary tiles the provider returns a sprite plus the
    /// quarter turns that fit it to the connections, and those turns go to the gameplay graphics.
    /// Bridge and Crossroads keep the graphics upright and turn the connections layer by
    /// specialBridgeRotation instead, with a Bridge turned 90 degrees less.
    /// </summary>
    private void Refresh() {
        specialRenderer.sprite = Singleton<LevelEditorGraphicsProvider>.Instance.GetSpecialSprite(type);
        Tuple<Sprite, int> connectionSpriteWithRotation = Singleton<LevelEditorGraphicsProvider>.Instance.GetConnectionsSpriteWithRotation(type, this.GetConnectionList());
        connectionsRenderer.sprite = connectionSpriteWithRotation.first;
        if (type != EditorTileType.Bridge && type != EditorTileType.Crossroads) {
            float rotationInDegrees = GameplayViewUtils.GetRotationInDegrees(connectionSpriteWithRotation.second);
            gameplayGraphicsTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotationInDegrees));
            connectionsTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        } else {
            float rotationInDegrees = GameplayViewUtils.GetRotationInDegrees(specialBridgeRotation);
            if (type == EditorTileType.Bridge) {
                rotationInDegrees -= 90;
            }

            gameplayGraphicsTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            connectionsTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotationInDegrees));
        }
        specialRenderer.color = Singleton<LevelEditorGraphicsProvider>.Instance.GetTileColor(type, targetValue);
    }

    /// <summary>
    /// Returns a new list on each call, in the map's enumeration order, holding the sides that are
    /// switched on; the list is empty when none are.
    /// </summary>
    public List<Point2D> GetConnectionList() {
        List<Point2D> connectionList = new List<Point2D>();
        foreach (KeyValuePair<Point2D, EditorTileConnection> connection in connections) {
            if (connection.Value.on) {
                connectionList.Add(connection.Key);
            }
        }
        return connectionList;
    }

    /// <summary>
    /// Switches each side on exactly when conns contains it; entries in conns that are not keys of
    /// the map have no effect.
    /// </summary>
    public void SetConnections(List<Point2D> conns) {
        foreach (KeyValuePair<Point2D, EditorTileConnection> connection in connections) {
            connection.Value.on = conns.Contains(connection.Key);
        }
        Refresh();
    }

    private void OnChangeType() {
        if (rotationMode) {
            RotateInRotateMode();
            return;
        }

        ChangeType();
        ValidateConnectionsAndTypes();
        Refresh();
    }

    /// <summary>
    /// Steps to the next enum value and wraps to the first, which assumes EditorTileType values run
    /// from 0 without gaps. Destination, Source and ForcedColor take the editor's current value,
    /// and every other type resets it to 0.
    /// </summary>
    private void ChangeType() {
        type = (EditorTileType)(((int)type + 1) % Enum.GetNames(typeof(EditorTileType)).Length);

        if (type == EditorTileType.Destination || type == EditorTileType.Source || type == EditorTileType.ForcedColor) {
            targetValue = LevelEditorController.value;
        } else {
            targetValue = 0;
        }
    }
    
    public void EnableRotateMode() {
        if (rootTransform != null) {
            // Shows the stored rotation. Without a root transform, rotation mode stays off.
            rootTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, GameplayViewUtils.GetRotationInDegrees(rotation))); 
            rotationMode = true;
        }
    }

    private void RotateInRotateMode() {
        if (rootTransform != null) {
            // Wraps after the last direction; with four directions, 3 goes back to 0.
            rotation = (rotation + 1) % Enum.GetNames(typeof(DirectionTetra)).Length;
            rootTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, GameplayViewUtils.GetRotationInDegrees(rotation)));
        }
    }

    public void DisableRotateMode() {
        if (rootTransform != null) {
            rootTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        // Clears the flag even when there is no root transform.
        rotationMode = false;
    }

    private void OnRotate() {
        if (rotationMode) {
            RotateInRotateMode();
            return;
        }

        // Reads the on flags in the map's enumeration order, which the shift below takes to be N,
        // E, S, W.
        List<bool> values = new List<bool>();
        foreach (KeyValuePair<Point2D, EditorTileConnection> connection in connections) {
            values.Add(connection.Value.on);
        }

        List<bool> newValues = new List<bool>(values);
        // Moves each flag one side onward and moves the last flag to the front, which is a quarter
        // turn. With only N on, afterwards only E is on; with N and W on, afterwards N and E are
        // on.
        for (int i = 1; i < values.Count; i++) {
            newValues[i] = values[i - 1];
        }
        newValues[0] = values.Last();

        int index = 0;
        foreach (KeyValuePair<Point2D, EditorTileConnection> connection in connections) {
            connection.Value.on = newValues[index++];
        }
        // Advances the Bridge and Crossroads drawing step together with the side flags.
        specialBridgeRotation = (specialBridgeRotation + 1) % Enum.GetNames(typeof(DirectionTetra)).Length;
        Refresh();
    }

    private void OnConnectionClick(Point2D connection) {
        if (rotationMode) {
            RotateInRotateMode();
            return;
        }

        // Toggles one side and then re-checks the type, because Bridge and Crossroads need all
        // four sides on.
        connections[connection].on = !connections[connection].on;
        ValidateConnectionsAndTypes();
        Refresh();
    }

    /// <summary>
    /// A Bridge or Crossroads with any side off moves on to the next type and is checked again. The
    /// recursion stops at the first type outside those two, or at one of them with all four sides
    /// on. Every other type passes unchanged.
    /// </summary>
    private void ValidateConnectionsAndTypes() {
        bool areAllConnectionsOn = true;
        if (type == EditorTileType.Bridge || type == EditorTileType.Crossroads) {
            foreach (KeyValuePair<Point2D, EditorTileConnection> connection in connections) {
                if (!connection.Value.on) {
                    areAllConnectionsOn = false;
                    break;
                }
            }
        }

        if (!areAllConnectionsOn) {
            ChangeType();
            ValidateConnectionsAndTypes();
        }
    }

    /// <summary>
    /// Picks up LevelEditorController.value as it stands now for the valued types, without changing
    /// the type.
    /// </summary>
    private void RefreshType() {
        if (type == EditorTileType.Destination || type == EditorTileType.Source || type == EditorTileType.ForcedColor) {
            targetValue = LevelEditorController.value;
        } else {
            targetValue = 0;
        }
        Refresh();
    }

    private void OnDestroy() {
        // Unsubscribes only if Start wired the events, and skips handles that are already
        // destroyed.
        if (referencesInitialized) {
            if (connections != null) {
                foreach (KeyValuePair<Point2D, EditorTileConnection> connection in connections) {
                    if (connection.Value != null) {
                        connection.Value.Clicked -= OnConnectionClick; 
                    }
                }
            }

            if (center != null) {
                center.Rotate -= OnRotate;
                center.ChangeType -= OnChangeType;
                center.Refresh -= RefreshType;
            }
        }
    }
}
