/*
 * Drives the extra renderers of a destination tile (a win flash, a rotating special background and
 * a special foreground) alongside the base tile's connection and glow sprites, using DOTween
 * tweens. Each state override first lets the base class or KillAnimations act, then tweens the
 * extra renderers to match. Energize and Deenergize call KillAnimations(true) first, so running
 * tweens on these renderers are completed before new ones start.
 */
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;

using UnityEngine;

using PrineRex.Api;

public class DestinationTileView : TileView {
  [SerializeField]
  private SpriteRenderer winRenderer;

  [SerializeField]
  private Transform winTransform;

  [SerializeField]
  private SpriteRenderer specialBackgroundOnRenderer;

  [SerializeField]
  private SpriteRenderer specialBackgroundOffRenderer;

  [SerializeField]
  private SpriteRenderer specialForegroundRenderer;

  [SerializeField]
  private Transform specialBackgroundTransform;

  [SerializeField]
  private Transform connectionsRotationTransform;

  private Color backgroundColor;
  private Color specialSpriteOffColor;

  [SerializeField]
  private float glowAlpha;

  /// <summary>
  /// The two stored colors are read later by Energize, Deenergize and EnergizeConflicted; without
  /// this overload they stay default colors.
  /// </summary>
  public void Initialize(int id, Sprite connectionsOnSprite, Sprite connectionsOffSprite, bool glow, float spriteRotation, float rotation, Color backgroundColor, Color specialSpriteOffColor) {
    Initialize(id, connectionsOnSprite, connectionsOffSprite, glow, spriteRotation, rotation);
    this.backgroundColor = backgroundColor;
    this.specialSpriteOffColor = specialSpriteOffColor;
  }

  #region Energize and deenergize
  /// <summary>
  /// The base result is discarded and 0 is returned, so the destination adds no wait to a sequence;
  /// on conflict the special background fades out and the foreground takes the off tint over 0.2 s.
  /// </summary>
  public override float EnergizeConflicted(List<Color> colors, bool conflicted) {
    base.EnergizeConflicted(colors, conflicted);
    if (conflicted) {
      specialBackgroundOnRenderer.DOFade(0f, 0.2f);
      specialForegroundRenderer.DOColor(specialSpriteOffColor, 0.2f);
    }
    return 0f;
  }

  protected override void AnimateConflicted() {
    base.AnimateConflicted();
    if (conflicted) {
      // Color.Lerp clamps energizeConflictedSyncTime to 0..1; with a single conflicted color both
      // ends match.
      specialBackgroundOffRenderer.color = Color.Lerp(conflictedColors[0], conflictedColors.Last(), energizeConflictedSyncTime);
    }
  }

  protected override void DeenergizeWin() {
    base.DeenergizeWin();
    // Returns the special background to previousColor, which Win saves before tinting; the 0.1 s
    // delay equals Win's tint tween.
    specialBackgroundOnRenderer.DOColor(previousColor, 0.5f).SetDelay(0.1f);
  }

  protected override void KillAnimations(bool complete = false) {
    base.KillAnimations(complete);
    specialBackgroundOnRenderer.DOKill(complete);
    specialBackgroundOffRenderer.DOKill(complete);
    specialForegroundRenderer.DOKill(complete);
  }

  /// <summary>
  /// Both transforms turn to the same z angle to stay aligned; animated, the tween lasts 0.125 s
  /// and half of it, 0.0625, is returned.
  /// </summary>
  protected override float ApplyRotation(bool animate) {
    if (animate) {
      connectionsRotationTransform.DORotate(new Vector3(0, 0, rotation), 0.125f);
      specialBackgroundTransform.DORotate(new Vector3(0, 0, rotation), 0.125f);
      AudioController.PlayRotateSound();
      return 0.0625f;
    } else {
      connectionsRotationTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
      specialBackgroundTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
      return 0f;
    }
  }

  public override float Win(Color color) {
    if (hintSequence != null) {
      DeanimateHint();
    }
    rootTransform.DOKill();

    rootTransform.DOScale(1.35f, 0.1f).SetEase(Ease.InCubic);
    previousColor = connectionsOnRenderer.color;
    connectionsOnRenderer.DOColor(color, 0.1f).SetEase(Ease.InCubic);
    connectionsOffRenderer.DOFade(0f, 0.1f).SetEase(Ease.InCubic);
    specialBackgroundOnRenderer.DOColor(color, 0.1f).SetEase(Ease.InCubic);
    // Copies the connections color as it stands at this call, before the tint tween has run, then
    // grows to 4x while fading over 0.6 s.
    winRenderer.color = connectionsOnRenderer.color;
    winRenderer.DOFade(0f, 0.6f).SetEase(Ease.OutSine);
    winTransform.DOScale(4f, 0.6f).SetEase(Ease.OutSine);
    if (glow) {
      glowRenderer.DOColor(color, 0.1f).SetEase(Ease.InCubic);
    }
    DeenergizeWin();
    return 0f;
  }

  /// <summary>
  /// Tweens only when energized is already true; LevelView sets that flag before calling. The
  /// queued sound plays only on animated calls, but the flag is cleared either way.
  /// </summary>
  public override float Energize(Color color, bool animate) {
    KillAnimations(true);
    float duration = 0f;
    if (animate) {
      duration = 0.085f;
    }
    if (animate && energizeSoundQueued) {
      HandleSounds();
    }
    energizeSoundQueued = false;
    if (energized) {
      connectionsOnRenderer.DOColor(color, duration);
      connectionsOffRenderer.DOFade(0f, duration);
      specialBackgroundOnRenderer.DOColor(color, duration);
      specialBackgroundOffRenderer.DOFade(0f, duration);
      // Per channel, energize color times glowAlpha plus background, alpha 1; e.g. red (1,0,0),
      // glowAlpha 0.3, background (0.1,0.1,0.1) gives (0.4,0.1,0.1).
      Color colorAdditive = new Color(color.r * glowAlpha + backgroundColor.r, color.g * glowAlpha + backgroundColor.g, color.b * glowAlpha + backgroundColor.b);
      specialForegroundRenderer.DOColor(colorAdditive, duration);
    }
    if (glow && energized) {
      glowRenderer.DOColor(color, duration);
    }
    return 0f;
  }

  protected override void HandleSounds() {
    AudioController.PlayDestinationSound();
    TApi.TriggerHapticFeedback();
  }

  /// <summary>
  /// Unlike Energize, this ignores energized and always applies the off look; the glow is faded
  /// only when it has a sprite.
  /// </summary>
  public override float Deenergize(Color color, bool animate) {
    KillAnimations(true);
    float duration = 0f;
    if (animate) {
      duration = 0.2f;
    }
    connectionsOffRenderer.DOColor(color, duration);
    connectionsOnRenderer.DOFade(0f, duration);
    specialBackgroundOnRenderer.DOFade(0f, duration);
    specialBackgroundOffRenderer.DOColor(color, duration);
    specialForegroundRenderer.DOColor(specialSpriteOffColor, duration);
    if (glowRenderer.sprite != null) {
      glowRenderer.DOColor(new Color(0, 0, 0, 0), duration);
    }
    return 0f;
  }
  #endregion
}
