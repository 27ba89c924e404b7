/*
 * Tile view with one extra special sprite that rotates with the connection sprite, follows its
 * colour through conflict, win and energize, and turns to a fixed off colour when deenergized.
 * Each override calls the base first, then handles the special renderer. Energize also plays the
 * queued energize sound through HandleSounds, chosen by tileType.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class SpecialTileView : TileView
{
    [SerializeField]
    Transform specialTransform;
    [SerializeField]
    SpriteRenderer specialRenderer;
    Color specialSpriteOffColor;

    public void Initialize(int id, Sprite connectionsOnSprite, Sprite connectionsOffSprite, bool glow, float spriteRotation, float rotation, Color specialSpriteOffColor)
    {
        Initialize(id, connectionsOnSprite, connectionsOffSprite, glow, spriteRotation, rotation);
        this.specialSpriteOffColor = specialSpriteOffColor;
    }

    protected override void AnimateConflicted()
    {
        base.AnimateConflicted();
        if (conflicted)
        {
            // conflictedColors is the list stored by the base EnergizeConflicted.
            specialRenderer.color = Color.Lerp(conflictedColors[0], conflictedColors.Last(), energizeConflictedSyncTime);
        }
    }

    protected override void DeenergizeWin()
    {
        base.DeenergizeWin();
        this.specialRenderer.DOColor(previousColor, .5f).SetDelay(.1f);
    }

    protected override void KillAnimations(bool complete = false)
    {
        base.KillAnimations(complete);
        specialRenderer.DOKill(complete);
    }

    protected override void ApplySpriteRotation(float rot)
    {
        base.ApplySpriteRotation(rot);
        this.specialTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rot));
    }

    public override float Win(Color color)
    {
        base.Win(color);
        this.specialRenderer.DOColor(color, .1f).SetEase(Ease.InCubic);
       
        return 0;
    }

    public override float Energize(Color color, bool animate)
    {
        // The base call completes all tweens, including specialRenderer's through the
        // KillAnimations override, before the new colour tween.
        base.Energize(color, animate);

        var animationDuration = 0f;

        // The flag is set by the energized setter on a false-to-true change; it plays only on
        // animated calls but is cleared either way, so a non-animated energize drops the sound.
        if (animate && energizeSoundQueued)
        {
            HandleSounds();
        }

        energizeSoundQueued = false;

        if (animate)
        {
            animationDuration = 0.085f;
        }


        if (energized)
        {
            specialRenderer.DOColor(color, animationDuration);
        }

        return 0;
    }

    protected override void HandleSounds()
    {
        if (tileType == TileType.Star)
        {
            AudioController.PlayStarSound();
        }
        else if (tileType == TileType.Wifi)
        {
            AudioController.PlayWifiSound();
        }
    }

    public override float Deenergize(Color color, bool animate)
    {
        base.Deenergize(color, animate);

        var animationDuration = 0f;

        if (animate)
        {
            animationDuration = 0.2f;
        }

        // The special sprite ignores color and always goes to the off colour given to Initialize.
        specialRenderer.DOColor(specialSpriteOffColor, animationDuration);

        return 0;
    }
}
