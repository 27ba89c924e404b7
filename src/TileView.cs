/*
 * Base view for one tile: it shows connection sprites in on and off states, an optional glow and a
 * pulsing hint, and forwards pointer presses on its collider as InputOccured with the tile id.
 * Initialize sets sprites, hooks the collider callback (unhooked in OnDestroy) and applies
 * rotations without animation. Game logic drives the tile through Energize, Deenergize,
 * EnergizeConflicted, Win, Rotate and AnimateHint, which return a delay that is 0 except for
 * Rotate; Update re-runs AnimateConflicted each frame so a conflicted tile pulses between colours.
 * Subclasses extend it through the virtual hooks.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Physics;
using UnityEngine;
using UnityEngine.EventSystems;

public class TileView : MonoBehaviour {
    public int id;
    protected float rotation;

    [SerializeField] protected SpriteRenderer connectionsOffRenderer;
    [SerializeField] protected SpriteRenderer connectionsOnRenderer;
    [SerializeField] protected Transform connectionsTransform;
    [SerializeField] protected SpriteRenderer glowRenderer;
    [SerializeField] SpriteRenderer hintRenderer;
    [SerializeField] Collider2DCallbacksHandler callbacksHandler;
    bool callbackHandlerAttached;
    [SerializeField] protected Transform rootTransform;
    protected bool conflicted;
    protected List<Color> conflictedColors;
    protected Color previousColor;
    protected Color previous2Color;

    /// <summary>
    /// Hides Component.transform with the value cached in Awake.
    /// </summary>
    public Transform transform { get; private set; }

    public UnityEngine.Events.UnityAction<int> InputOccured;
    public UnityEngine.Events.UnityAction Conflicted;
    public TileType tileType;
    bool _energized;
    protected bool energizeSoundQueued;

    public bool energized {
        get {
            return _energized;
        }

        set {
            // Queues the sound only on a false-to-true change, so repeated true sets do not
            // requeue it; subclasses consume the flag.
            if (value && !energized) {
                energizeSoundQueued = true;
            }

            _energized = value;
        }
    }
    protected bool glow;
    /// <summary>
    /// Shared with subclasses so their extra renderers pulse in step with the connections.
    /// </summary>
    protected float energizeConflictedSyncTime = 0;
    protected Sequence hintSequence;

    private void Awake() {
        transform = GetComponent<Transform>();
    }

    public void Initialize(int id,
		       Sprite connectionsOnSprite,
		       Sprite connectionsOffSprite,
		       bool glow,
		       float spriteRotation,
		       float rotation)
    {
        this.id = id;

        this.connectionsOnRenderer.sprite = connectionsOnSprite;
        this.connectionsOffRenderer.sprite = connectionsOffSprite;
        this.rotation = rotation;
        this.glow = glow;
        this.callbacksHandler.PointerDown += OnPointerDown;
        // Lets OnDestroy unsubscribe only when Initialize actually subscribed.
        this.callbackHandlerAttached = true;

        ApplySpriteRotation(spriteRotation);
        ApplyRotation(false);
    }

    protected virtual void AnimateConflicted() {
        // Runs 0 to 1 and back every 2/2.45 ≈ 0.82 s; at 0.5 s into the level, 1.225 maps to
        // 0.775.
        energizeConflictedSyncTime = Mathf.PingPong(Time.timeSinceLevelLoad * 2.45f, 1);

        if (conflicted) {
            // Needs at least one colour; with one, the tile holds that colour.
            connectionsOnRenderer.color = Color.Lerp(
                conflictedColors[0],
                conflictedColors.Last(),
                energizeConflictedSyncTime);

            if (glow) {
                glowRenderer.DOFade(0, .2f);
            }
        }
    }

    protected virtual void DeenergizeWin() {
        rootTransform.DOScale(1, .5f).SetDelay(.1f);
        connectionsOnRenderer.DOColor(previousColor, .5f).SetDelay(.1f);

        if (glow) {
            glowRenderer.DOColor(previousColor, .5f).SetDelay(.1f);
        }
    }

    /// <summary>
    /// With complete true, tweens jump to their end values before being killed.
    /// </summary>
    protected virtual void KillAnimations(bool complete = false) {
        connectionsOnRenderer.DOKill(complete);
        connectionsOffRenderer.DOKill(complete);

        if (glow) {
            glowRenderer.DOKill(complete);
        }
    }

    protected virtual float ApplyRotation(bool animate) {
        if (animate) {
            rootTransform.DORotate(new Vector3(0, 0, rotation), .125f, RotateMode.Fast);
            AudioController.PlayRotateSound();

            return 0.0625f;
        } else {
            rootTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));

            return 0;
        }
    }

    protected virtual void ApplySpriteRotation(float rot) {
        this.connectionsTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, rot));
    }

    private void OnPointerDown(PointerEventData eventData) {
        if (InputOccured != null) {
            InputOccured(this.id);
        }
    }

    protected virtual void HandleSounds() {
    }

    public virtual float EnergizeConflicted(List<Color> colors, bool conflicted) {
        if (conflicted) {
            // Completed first so no running colour tween competes with the per-frame colour set in
            // AnimateConflicted.
            KillAnimations(true);
            Conflicted.Dispatch();
        }

        this.conflicted = conflicted;
        // Stored even when conflicted is false; AnimateConflicted then ignores it.
        conflictedColors = colors;

        return 0;
    }

    public virtual float Win(Color color) {
        if (hintSequence != null) {
            DeanimateHint();
        }

        // Killing earlier scale tweens restarts the pulse from the current scale.
        rootTransform.DOKill();
        rootTransform.DOScale(1.35f, .1f).SetEase(Ease.InCubic);

        this.previousColor = connectionsOnRenderer.color;

        connectionsOnRenderer.DOColor(color, .1f).SetEase(Ease.InCubic);
        connectionsOffRenderer.DOFade(0, .1f).SetEase(Ease.InCubic);

        if (glow) {
            glowRenderer.DOColor(color, .1f).SetEase(Ease.InCubic);
        }

        // Its tweens wait .1 s, so the tile scales to 1.35 over .1 s and returns to 1 over the
        // next .5 s.
        DeenergizeWin();

        return 0;
    }

    public virtual float Energize(Color color, bool animate) {
        KillAnimations(true);

        var animationDuration = 0f;
        if (animate) {
            animationDuration = 0.085f;
        }

        // When not energized, the call only completes existing tweens.
        if (energized) {
            connectionsOnRenderer.DOColor(color, animationDuration);
            connectionsOffRenderer.DOFade(0, animationDuration);
        }

        if (glow && energized) {
            glowRenderer.DOColor(color, animationDuration);
        }

        return 0;
    }

    public virtual float Deenergize(Color color, bool animate) {
        KillAnimations(true);

        var animationDuration = 0f;

        if (animate) {
            animationDuration = 0.2f;
        }

        connectionsOffRenderer.DOColor(color, animationDuration);
        connectionsOnRenderer.DOFade(0, animationDuration);

        if (glow) {
            // Fades the glow to fully transparent black.
            glowRenderer.DOColor(new Color(0, 0, 0, 0), animationDuration);
        }

        return 0;
    }

    /// <summary>
    /// Takes an absolute angle, stores it, then animates to it.
    /// </summary>
    public float Rotate(float rotation) {
        this.rotation = rotation;

        return ApplyRotation(true);
    }

    public float AnimateHint()
    {
        if (hintSequence != null)
        {
            hintSequence.Kill();
        }

        // Restarting from alpha 0.25 keeps the loop's start aligned with its 0.75 to 0.25 swing.
        var initial = hintRenderer.color;
        initial.a = 0.25f;
        hintRenderer.color = initial;
        
        hintSequence = DG.Tweening.DOTween.Sequence();
        
        hintSequence.Append(this.hintRenderer.DOFade(0.75f, 0.5f));
        hintSequence.Append(this.hintRenderer.DOFade(0.25f, 0.5f));
        // Loops forever, one 1 s cycle each, until DeanimateHint or Win stops it.
        hintSequence.SetLoops(-1);
        hintSequence.Play();
        
        return 0;
    }
    public void DeanimateHint()
    {
        if (hintSequence != null)
        {
            hintSequence.Kill();
        }

        // Alpha 0 hides the hint sprite entirely.
        var initial = hintRenderer.color;
        initial.a = 0;
        hintRenderer.color = initial;
    }

    private void Update() {
        AnimateConflicted();
    }

    private void OnDestroy() {
        // The null check also covers a handler that Unity has already destroyed.
        if (this.callbackHandlerAttached && this.callbacksHandler != null) {
            this.callbacksHandler.PointerDown -= OnPointerDown;
        }
    }
}
