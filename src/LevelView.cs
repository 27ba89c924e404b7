/*
 * Builds the board's tile views from a LevelModel and turns model state into animation sequences
 * run by the shared AnimationSequencer. Initialize creates one view per non-null tile keyed by id,
 * snaps views to the starting state, then runs hint and conflict sequences. For a move,
 * PreparePlayerMoveAnimation builds rootSequence, AddWinAnimation may append a win, and
 * AnimatePlayerMove runs it, so Prepare must come first. Conflict flags persist across passes so
 * Conflicted and ConflictEnded are dispatched on changes rather than on every pass.
 */
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;

using PrineRex.Api;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.AnimationSequencer;
using PrineRex.Utils.Extensions;

public class LevelView : MonoBehaviour {
  /// <summary>
  /// Keyed by TileModel id; an id missing here makes the animation builders throw
  /// KeyNotFoundException.
  /// </summary>
  private Dictionary<int, TileView> tiles;

  private LevelModel levelModel;
  private new Transform transform;
  private ColorConfig colorConfig;

  private AnimationSequencer sequencer;
  private AnimationSequence rootSequence;

  public UnityAction<int> TileViewInputOccured;
  public UnityAction Conflicted;
  public UnityAction ConflictEnded;

  private TileView hintTile;
  /// <summary>
  /// conflict is recomputed each EnergizeConflicted pass, previousConflict holds the prior pass's
  /// result to spot a conflict ending, and reportConflict blocks repeated Conflicted dispatches
  /// until then.
  /// </summary>
  private bool conflict = false;
  private bool previousConflict = false;
  private bool reportConflict = false;

  #region Initialization and destruction
  private void Awake() {
    sequencer = Singleton<AnimationSequencer>.Instance;
  }

  /// <summary>
  /// Picks the first tile in tileIDOrder that is not properly rotated. If that is already the hint
  /// tile, returns null so its hint keeps running; a different old hint is removed first. When
  /// every tile is rotated properly, the old hint is removed but hintTile keeps its reference and
  /// null is returned.
  /// </summary>
  public AnimationSequence PrepareHintAnimation() {
    TileView tileToAnimate = null;
    foreach (int tileID in levelModel.tileIDOrder) {
      TileModel tile = levelModel.GetTile(tileID);
      if (tile == null) {
        Debug.LogError("That should have never happened!");
        continue;
      }
      if (!tile.IsProperlyRotated()) {
        tileToAnimate = tiles[tile.id];
        break;
      }
    }

    if (hintTile != null && hintTile != tileToAnimate) {
      hintTile.DeanimateHint();
    } else if (hintTile != null && hintTile == tileToAnimate) {
      return null;
    }

    if (tileToAnimate != null) {
      hintTile = tileToAnimate;
      AnimationSequence hintSequence = new AnimationSequence(hintTile);
      hintSequence.Enqueue(new HintAnimation());
      return hintSequence;
    }

    return null;
  }

  public void AnimateHints() {
    sequencer.RunSequence(PrepareHintAnimation());
  }

  public void DisableHints() {
    if (hintTile != null) {
      hintTile.DeanimateHint();
      hintTile = null;
    }
  }

  /// <summary>
  /// Must run before the other public methods, as it sets levelModel, colorConfig and tiles; the
  /// hint sequence, when enabled, is started before the conflict sequence.
  /// </summary>
  public void Initialize(LevelModel levelModel) {
    this.levelModel = levelModel;
    transform = GetComponent<Transform>();
    colorConfig = ColorConfigProvider.GetColorConfig();

    tiles = new Dictionary<int, TileView>();
    for (int i = 0; i < levelModel.size.x; i++) {
      for (int j = 0; j < levelModel.size.y; j++) {
        TileModel tile = levelModel.GetTile(i, j);
        if (tile == null) {
          continue;
        }
        TileView tileView = TileViewFactory.CreateTileView(tile, transform, levelModel);
        tileView.InputOccured += OnInputOccured;
        tileView.Conflicted += OnConflicted;
        tiles.Add(tileView.id, tileView);
      }
    }

    Energize();
    if (Singleton<GameplayController>.Instance.hintsEnabled) {
      AnimateHints();
    }
    sequencer.RunSequence(EnergizeConflicted());
  }
  #endregion

  /// <summary>
  /// Energized tiles get WinAnimation in white; no deenergize sequence is passed, so value-0 tiles
  /// are untouched. The win sound plays when the sequence is built, not when it runs.
  /// </summary>
  private AnimationSequence AnimateWin(GameplayTileData gameplayTileData) {
    AnimationSequence winSequence = new AnimationSequence(false);
    AnimationSequence energizeWinSequence = new AnimationSequence(false);

    Energize(gameplayTileData, energizeWinSequence, null, true);

    winSequence.Enqueue(energizeWinSequence);
    AudioController.PlayWinSound();
    
    return winSequence;
  }

  public void PreparePlayerMoveAnimation(GameplayTileData gameplayTileData, GameplayTileData winData = null) {
    rootSequence = new AnimationSequence(false);

    // The first tile of the first layer is taken as the one the player rotated, so that layer must
    // be non-empty.
    TileModel tilePlayerRotated = gameplayTileData.tiles[0][0];
    float rotation = GameplayViewUtils.GetRotationInDegrees(tilePlayerRotated.rotation);

    AnimationSequence playerMoveSequence = new AnimationSequence();
    AnimationSequence layerSequence = new AnimationSequence();

    AnimationSequence playerRotateSequence = new AnimationSequence(tiles[tilePlayerRotated.id]);
    playerRotateSequence.Enqueue(new RotationAnimation(rotation));
    playerMoveSequence.Enqueue(playerRotateSequence);

    AnimationSequence energizeSequence = new AnimationSequence(false);
    AnimationSequence deenergizeSequence = new AnimationSequence();
    Energize(gameplayTileData, energizeSequence, deenergizeSequence, false);

    playerMoveSequence.Enqueue(deenergizeSequence);

    layerSequence.Enqueue(energizeSequence);
    // The conflict pass is built at prepare time, so conflict flags and any ConflictEnded dispatch
    // follow the model now, before the animation runs.
    layerSequence.Enqueue(EnergizeConflicted());

    rootSequence.Enqueue(playerMoveSequence);
    if (Singleton<GameplayController>.Instance.hintsEnabled) {
      rootSequence.Enqueue(PrepareHintAnimation());
    }
    rootSequence.Enqueue(layerSequence);
  }

  /// <summary>
  /// Needs rootSequence from PreparePlayerMoveAnimation; the win runs after the move's layers.
  /// </summary>
  public void AddWinAnimation(GameplayTileData winData) {
    rootSequence.Enqueue(AnimateWin(winData));
  }

  public void AnimatePlayerMove() {
    sequencer.RunSequence(rootSequence);
  }

  #region Energize and deenergize
  /// <summary>
  /// Each entry of gameplayTileData.tiles becomes one layer sequence, enqueued in order.
  /// EnergizeTile reads and sets recursivelyChecked, so after ClearRecursiveCheck a two-layer tile
  /// listed twice has a different layer energized each visit if both start unchecked.
  /// </summary>
  private void Energize(GameplayTileData gameplayTileData,
                        AnimationSequence energizeSequence,
                        AnimationSequence deenergizeSequence,
                        bool win) {
    levelModel.ClearRecursiveCheck(true);
    for (int i = 0; i < gameplayTileData.tiles.Length; i++) {
      AnimationSequence layerSequence = new AnimationSequence();
      for (int j = 0; j < gameplayTileData.tiles[i].Count; j++) {
        TileModel tile = gameplayTileData.tiles[i][j];
        EnergizeTile(tile, layerSequence, deenergizeSequence, win);
      }
      energizeSequence.Enqueue(layerSequence);
    }
  }

  /// <summary>
  /// conflict is set when any layer has value -1. ConflictEnded fires only when the previous pass
  /// had a conflict and this one has none, which also re-arms Conflicted reporting.
  /// </summary>
  private AnimationSequence EnergizeConflicted() {
    conflict = false;
    AnimationSequence layerSequence = new AnimationSequence();

    for (int i = 0; i < levelModel.size.x; i++) {
      for (int j = 0; j < levelModel.size.y; j++) {
        TileModel tile = levelModel.GetTile(i, j);
        if (tile != null) {
          EnergizeConflictedTile(tile, layerSequence);
        }
      }
    }

    if (!conflict && previousConflict) {
      reportConflict = false;
      ConflictEnded.Dispatch();
    }
    previousConflict = conflict;
    return layerSequence;
  }

  private void EnergizeConflictedTile(TileModel tile,
                                      AnimationSequence layerSequence) {
    TileView tileView = tiles[tile.id];

    AnimationSequence tileProcessSequence = new AnimationSequence();

    // One animation per layer; value -1 gets the configured conflicted colors, and the last
    // argument marks layer index 1.
    for (int k = 0; k < tile.rotatedConnectionLayers.Count; k++) {
      AnimationSequence tileLayerProcess = new AnimationSequence(tileView);
      if (tile.rotatedConnectionLayers[k].value == -1) {
        tileLayerProcess.Enqueue(new EnergizeConflictedAnimation(colorConfig.conflictedColors, true, k == 1));
        conflict = true;
      } else {
        tileLayerProcess.Enqueue(new EnergizeConflictedAnimation(null, false, k == 1));
      }
      tileProcessSequence.Enqueue(tileLayerProcess);
    }

    layerSequence.Enqueue(tileProcessSequence);
  }

  /// <summary>
  /// For two-layer tiles: if exactly one layer is recursivelyChecked the other is chosen; else a
  /// layer with distance -1 yields to the other; else, when neither is checked, the smaller
  /// distance wins and ties pick layer 1 (distances 3 and 3 give 1). Both checked with no -1
  /// distance leaves layer 0.
  /// </summary>
  private void EnergizeTile(TileModel tile,
                            AnimationSequence layerSequence,
                            AnimationSequence deenergizeSequence,
                            bool win) {
    TileView tileView = tiles[tile.id];

    int energizeLayerIndex = 0;
    AnimationSequence tileProcessSequence = new AnimationSequence(tileView);
    AnimationSequence deenergizeTileSequence = new AnimationSequence(tileView);
    int needEnergize = 0;
    int needDeenergize = 0;

    if (tile.rotatedConnectionLayers.Count > 1) {
      if (!tile.rotatedConnectionLayers[0].recursivelyChecked &&
          tile.rotatedConnectionLayers[1].recursivelyChecked) {
        energizeLayerIndex = 0;
      } else if (tile.rotatedConnectionLayers[0].recursivelyChecked &&
          !tile.rotatedConnectionLayers[1].recursivelyChecked) {
        energizeLayerIndex = 1;
      } else if (tile.rotatedConnectionLayers[0].distance == -1) {
        energizeLayerIndex = 1;
      } else if (tile.rotatedConnectionLayers[1].distance == -1) {
        energizeLayerIndex = 0;
      } else if (!tile.rotatedConnectionLayers[0].recursivelyChecked &&
          !tile.rotatedConnectionLayers[1].recursivelyChecked) {
        if (tile.rotatedConnectionLayers[0].distance < tile.rotatedConnectionLayers[1].distance) {
          energizeLayerIndex = 0;
        } else {
          energizeLayerIndex = 1;
        }
      }
      tile.rotatedConnectionLayers[energizeLayerIndex].recursivelyChecked = true;
    }

    if (energizeLayerIndex == 0) {
      if (tile.rotatedConnectionLayers[0].value > 0) {
        // Values are 1-based into foregroundOnColors, so value 1 uses entry 0.
        Color connectionsColor = win ? Color.white : colorConfig.foregroundOnColors[tile.rotatedConnectionLayers[0].value - 1];

        tileView.energized = true;
        if (!win) {
          tileProcessSequence.Enqueue(new EnergizeAnimation(connectionsColor, false));
        } else {
          tileProcessSequence.Enqueue(new WinAnimation(connectionsColor, false));
        }
        needEnergize++;
      } else if (tile.rotatedConnectionLayers[0].value == 0 && deenergizeSequence != null) {
        tileView.energized = false;
        deenergizeTileSequence.Enqueue(new DeenergizeAnimation(colorConfig.foregroundOffColor, false));
        needDeenergize++;
      }
    } else {
      if (tile.rotatedConnectionLayers[1].value > 0) {
        Color connectionsColor = win ? Color.white : colorConfig.foregroundOnColors[tile.rotatedConnectionLayers[1].value - 1];

        (tileView as MulticolorTileView).energized2 = true;
        if (!win) {
          tileProcessSequence.Enqueue(new EnergizeAnimation(connectionsColor, true));
        } else {
          tileProcessSequence.Enqueue(new WinAnimation(connectionsColor, true));
        }
        needEnergize++;
      } else if (tile.rotatedConnectionLayers[1].value == 0 && deenergizeSequence != null) {
        (tileView as MulticolorTileView).energized2 = false;
        deenergizeTileSequence.Enqueue(new DeenergizeAnimation(colorConfig.foregroundOffColor, true));
        needDeenergize++;
      }
    }

    // Empty tile sequences are not enqueued.
    if (needEnergize > 0) {
      layerSequence.Enqueue(tileProcessSequence);
    }
    if (needDeenergize > 0) {
      deenergizeSequence.Enqueue(deenergizeTileSequence);
    }
  }

  /// <summary>
  /// Applies the model's state to every view at once; value -1 energizes with default(Color),
  /// transparent black, and off tiles use Deenergize with animate true.
  /// </summary>
  private void Energize() {
    ColorConfig colorConfig = ColorConfigProvider.GetColorConfig();
    for (int i = 0; i < levelModel.size.x; i++) {
      for (int j = 0; j < levelModel.size.y; j++) {
        TileModel tile = levelModel.GetTile(i, j);
        if (tile != null) {
          TileView tileView = tiles[tile.id];
          if (tile.rotatedConnectionLayers[0].value != 0) {
            Color connectionsColor = tile.rotatedConnectionLayers[0].value == -1 ? default(Color) : colorConfig.foregroundOnColors[tile.rotatedConnectionLayers[0].value - 1];
            tileView.energized = true;
            tileView.Energize(connectionsColor, false);
          } else {
            tileView.energized = false;
            tileView.Deenergize(colorConfig.foregroundOffColor, true);
          }

          if (tile.rotatedConnectionLayers.Count > 1) {
            if (tile.rotatedConnectionLayers[1].value != 0) {
              (tileView as MulticolorTileView).energized2 = true;
              Color connectionsColor = tile.rotatedConnectionLayers[1].value == -1 ? default(Color) : colorConfig.foregroundOnColors[tile.rotatedConnectionLayers[1].value - 1];
              (tileView as MulticolorTileView).Energize(connectionsColor, false, true);
            } else {
              (tileView as MulticolorTileView).energized2 = false;
              (tileView as MulticolorTileView).Deenergize(colorConfig.foregroundOffColor, true, true);
            }
          }
        }
      }
    }
  }
  #endregion

  /// <summary>
  /// Only the first report after a reset dispatches Conflicted; later ones are dropped until
  /// EnergizeConflicted sees the conflict end.
  /// </summary>
  private void OnConflicted() {
    if (!reportConflict) {
      Conflicted.Dispatch();
    }
    reportConflict = true;
  }

  private void OnInputOccured(int id) {
    if (TileViewInputOccured != null) {
      TileViewInputOccured(id);
    }
  }

  /// <summary>
  /// Detaches the handlers added in Initialize.
  /// </summary>
  private void OnDestroy() {
    foreach (var tile in tiles) {
      if (tile.Value != null) {
        tile.Value.InputOccured -= OnInputOccured;
        tile.Value.Conflicted -= OnConflicted;
      }
    }
  }
}
