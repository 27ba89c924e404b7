/*
 * Tile view with an extra special background and foreground; its connections and background rotate
 * under their own transforms instead of the root. It adds a background colour to the base
 * Initialize, used to tint the foreground when energized. The overrides of KillAnimations,
 * DeenergizeWin, Win and Energize make the special renderers follow the connection colour.
 */
using UnityEngine;
using DG.Tweening;

public class SourceTileView : TileView
{
    [SerializeField]
    SpriteRenderer specialBackgroundRenderer;
    [SerializeField]
    SpriteRenderer specialForegroundRenderer;
    [SerializeField]
    Transform specialBackgroundTransform;
    [SerializeField]
    Transform connectionsRotationTransform;
    Color backgroundColor;
    [SerializeField]
    float glowAlpha;

    public void Initialize(int id, Sprite connectionsOnSprite, Sprite connectionsOffSprite, bool glow, float spriteRotation, float rotation, Color backgroundColor)
    {
        Initialize(id, connectionsOnSprite, connectionsOffSprite, glow, spriteRotation, rotation);
        this.backgroundColor = backgroundColor;
    }

    protected override void DeenergizeWin()
    {
        base.DeenergizeWin();
        this.specialBackgroundRenderer.DOColor(previousColor, .5f).SetDelay(.1f);
    }

    /// <summary>
    /// Completing the special renderers' tweens too keeps Energize from racing older colour tweens
    /// on them.
    /// </summary>
    protected override void KillAnimations(bool complete = false)
    {
        base.KillAnimations(complete);
        specialBackgroundRenderer.DOKill(complete);
        specialForegroundRenderer.DOKill(complete);
    }

    /// <summary>
    /// rootTransform is not rotated here, only the connections and background transforms.
    /// </summary>
    protected override float ApplyRotation(bool animate)
    {
        if (animate)
        {
            this.connectionsRotationTransform.DORotate(new Vector3(0, 0, rotation), .125f, RotateMode.Fast);
            this.specialBackgroundTransform.DORotate(new Vector3(0, 0, rotation), .125f, RotateMode.Fast);

            AudioController.PlayRotateSound();

            // As in the base, returns 0.0625, half the 0.125 s rotate tween.
            return 0.0625f;
        }
        else
        {
            this.connectionsRotationTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
            this.specialBackgroundTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));

            return 0;
        }
    }

    /// <summary>
    /// Replaces base.Win rather than calling it, adding the special background to the .1 s colour
    /// pulse.
    /// </summary>
    public override float Win(Color color)
    {
        if (hintSequence != null) {
            DeanimateHint();
        }

        rootTransform.DOKill();
        this.rootTransform.DOScale(1.35f, .1f).SetEase(Ease.InCubic);

        // Captured before the tween starts, so DeenergizeWin (and its override) returns to the
        // pre-win colour.
        this.previousColor = connectionsOnRenderer.color;

        this.connectionsOnRenderer.DOColor(color, .1f).SetEase(Ease.InCubic);
        this.connectionsOffRenderer.DOFade(0, .1f).SetEase(Ease.InCubic);
        this.specialBackgroundRenderer.DOColor(color, .1f).SetEase(Ease.InCubic);

        if (glow)
        {
            this.glowRenderer.DOColor(color, .1f).SetEase(Ease.InCubic);
        }

        DeenergizeWin();

        return 0;
    }

    public override float Energize(Color color, bool animate)
    {
        KillAnimations(true);

        var animationDuration = 0f;
        if (animate)
        {
            animationDuration = 0.085f;
        }

        if (energized)
        {
            connectionsOnRenderer.DOColor(color, animationDuration);
            connectionsOffRenderer.DOFade(0, animationDuration);

            specialBackgroundRenderer.DOColor(color, animationDuration);

            // Per channel, color times glowAlpha plus backgroundColor, alpha defaulting to 1; for
            // color (1,0,0), glowAlpha 0.5 and background (0.2,0.2,0.2) this gives (0.7,0.2,0.2).
            var specialForegroundColor = new Color(color.r * glowAlpha + backgroundColor.r, color.g * glowAlpha + backgroundColor.g, color.b * glowAlpha + backgroundColor.b);

            specialForegroundRenderer.DOColor(specialForegroundColor, animationDuration);
        }

        if (glow && energized)
        {
            glowRenderer.DOColor(color, animationDuration);
        }

        return 0;
    }
}
