/*
 * Extends the base tile view with a second connection layer, drawn by its own on/off renderer pair
 * under connections2Transform. Most public methods take a layer2 flag: false routes to the
 * base-class behaviour for the first layer, true applies the same tween pattern to the second
 * layer's renderers. The second layer's conflict state is set by EnergizeConflicted and read every
 * frame through the AnimateConflicted override. Initialize stores sprite2Rotation before calling
 * the base Initialize, because that call reaches the ApplySpriteRotation override, which reads it.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

public class MulticolorTileView : TileView
{
    [SerializeField]
	SpriteRenderer connections2OffRenderer;
    [SerializeField]
	SpriteRenderer connections2OnRenderer;
    [SerializeField]
	Transform connections2Transform;
	/// <summary>
	/// Second-layer counterparts of conflicted and conflictedColors, set only by EnergizeConflicted
	/// with layer2 true.
	/// </summary>
	bool conflicted2;
	float sprite2Rotation;
	List<Color> conflicted2Colors;
	public bool _energized2;

    /// <summary>
    /// Unlike the base energized setter, setting this queues no energize sound.
    /// </summary>
    public bool energized2
    {
        get
        {
            return _energized2;
        }
        set
        {
			_energized2 = value;
        }
    }

    public void Initialize(int id, Sprite connectionsOnSprite, Sprite connectionsOffSprite, Sprite connections2OnSprite, Sprite  connections2OffSprite,  float spriteRotation, float sprite2Rotation, float rotation) {
        this.sprite2Rotation = sprite2Rotation;
        // Glow is passed as false, so the base-class glow branches never run for this tile.
        Initialize(id, connectionsOnSprite, connectionsOffSprite, false, spriteRotation, rotation);
        connections2OnRenderer.sprite = connections2OnSprite;
        connections2OffRenderer.sprite = connections2OffSprite;
    }

    protected override void AnimateConflicted() {
        base.AnimateConflicted();
        if (conflicted2) {
            // Runs after base.AnimateConflicted has refreshed energizeConflictedSyncTime this
            // frame, so both layers pulse in step; conflicted2Colors needs at least one entry.
            connections2OnRenderer.color = Color.Lerp(conflicted2Colors[0], conflicted2Colors.Last(), energizeConflictedSyncTime);
        }
    }

    /// <summary>
    /// A layer-selecting overload, not an override: with layer2 true it completes or kills only the
    /// second-layer renderer tweens.
    /// </summary>
    void KillAnimations(bool complete, bool layer2) {
        if (!layer2) {
            base.KillAnimations(complete);
        } else {
            connections2OnRenderer.DOKill(complete);
            connections2OffRenderer.DOKill(complete);
        }
    }

    protected override void ApplySpriteRotation(float rot)
    {
        base.ApplySpriteRotation(rot);
        // The second layer takes the stored sprite2Rotation, not rot, which the base applies to
        // the first layer.
        this.connections2Transform.localRotation = Quaternion.Euler(new Vector3(0, 0, sprite2Rotation));
    }

    public float EnergizeConflicted(List<Color> colors, bool conflicted, bool layer2) {
        if (!layer2) {
            return base.EnergizeConflicted(colors, conflicted);
        } else {
            // Unlike the base, the second layer raises no Conflicted event.
            if (conflicted) {
                KillAnimations(true, true);
            }

            conflicted2 = conflicted;
            conflicted2Colors = colors;

            return 0;
        }
    }

    /// <summary>
    /// Pulses the whole tile like the base Win but colours only the chosen layer, saving that
    /// layer's colour in previousColor or previous2Color so DeenergizeWin can restore it.
    /// </summary>
    public float Win(Color color, bool layer2) {
        if (hintSequence != null) {
            DeanimateHint();
        }

        rootTransform.DOKill();
        rootTransform.DOScale(1.35f, .1f).SetEase(Ease.InCubic);

        if (!layer2) {
            this.previousColor = connectionsOnRenderer.color;
        } else {
            this.previous2Color = connections2OnRenderer.color;
        }

        if (!layer2) {
            connectionsOnRenderer.DOColor(color, .1f).SetEase(Ease.InCubic);
            connectionsOffRenderer.DOFade(0, .1f).SetEase(Ease.InCubic);
        } else {
            connections2OnRenderer.DOColor(color, .1f).SetEase(Ease.InCubic);
            connections2OffRenderer.DOFade(0, .1f).SetEase(Ease.InCubic);
        }

        // DeenergizeWin's tweens are delayed by .1 s, so they start as the .1 s scale-up ends.
        DeenergizeWin(layer2);

        return 0;
    }

	void DeenergizeWin(bool layer2)
    {
        rootTransform.DOScale(1, .5f).SetDelay(.1f);
        if (!layer2) {
            this.connectionsOnRenderer.DOColor(previousColor, .5f).SetDelay(.1f);
        } else {
            this.connections2OnRenderer.DOColor(previous2Color, .5f).SetDelay(.1f);
        }
    }

    /// <summary>
    /// Completes the layer's running tweens, then colours it only if that layer's flag (energized
    /// or energized2) is set; a non-animated call uses duration 0.
    /// </summary>
    public float Energize(Color color, bool animate, bool layer2) {
        KillAnimations(true, layer2);

        var animationDuration = 0f;
        if (animate) {
            animationDuration = 0.085f;
        }

        if (!layer2 && energized)
        {
            connectionsOnRenderer.DOColor(color, animationDuration);
            connectionsOffRenderer.DOFade(0, animationDuration);
        }
        else if (layer2 && energized2)
        {
            connections2OnRenderer.DOColor(color, animationDuration);
            connections2OffRenderer.DOFade(0, animationDuration);
        }

        return 0;
    }

    public float Deenergize(Color color, bool animate, bool layer2)
    {
        KillAnimations(true, layer2);

        var animationDuration = 0f;
        if (animate) {
            animationDuration = 0.2f;
        }

        // Runs whatever the energized flags hold.
        if (!layer2)
        {
            connectionsOffRenderer.DOColor(color, animationDuration);
            connectionsOnRenderer.DOFade(0, animationDuration);
        }
        else
        {
            connections2OffRenderer.DOColor(color, animationDuration);
            connections2OnRenderer.DOFade(0, animationDuration);
        }

        return 0;
    }

}
