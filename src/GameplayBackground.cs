using System.Collections.Generic;
using PrineRex.Utils.Behaviours;
using UnityEngine;

public class GameplayBackground : Singleton<GameplayBackground> {
    [SerializeField]
    private Camera gameplayCamera;

    private Material mMaterial;

    private System.Collections.Generic.List<ParticleSystem> particles;

    private int mapWidth = 1, mapHeight = 1;
    private float scale = 1f;
    private Vector2 offset = Vector2.zero;

    protected void Start() {
        Refresh();
    }

    private Material material {
        get {
            if (mMaterial == null) {
                mMaterial = GetComponent<Renderer>().material;
            }
            return mMaterial;
        }
    }

    private Transform Transform {
        get {
            return GetComponent<Transform>();
        }
    }

    private void Refresh() {
        // Orthographic size is half the view height, so a size of 5 with a 16:9 aspect gives a 10
        // by about 17.8 background.
        var height = gameplayCamera.orthographicSize * 2f;
        var width = height * gameplayCamera.aspect;

        // Adjust the size of the background to fit the camera.
        Transform.localScale = new Vector3(width, height, 1f);

        // Grid pattern tiling (dependent on the scale)
        var bgScale = new Vector2(width / scale, height / scale);
        material.SetTextureScale("_Pattern", bgScale);

        // Snap the pattern's offset to tile's edge
        float patternOffsetX = (bgScale.x - Mathf.Floor(bgScale.x)) / 2f;
        float patternOffsetY = (bgScale.y - Mathf.Floor(bgScale.y)) / 2f;

        // Half-shift the pattern when the tile count and map width differ in parity
        if ((Mathf.FloorToInt(bgScale.x) + mapWidth) % 2 == 1) {
            patternOffsetX += 0.5f;
        }

        // ... and the same for height
        if ((Mathf.FloorToInt(bgScale.y) + mapHeight) % 2 == 1) {
            patternOffsetY += 0.5f;
        }

        // apply the finalized offset to the shader
        Vector2 patternOffset = -new Vector2(patternOffsetX + offset.x / scale, patternOffsetY + offset.y / scale);
        material.SetTextureOffset("_Pattern", patternOffset);
    }

    /// <summary>
    /// Values are stored before Refresh because Refresh reads them to lay out the pattern.
    /// </summary>
    public void Configure(int mapWidth, int mapHeight, float scale, Vector2 offset, Texture texture, List<ParticleSystem> particles) {
        this.mapWidth = mapWidth;
        this.mapHeight = mapHeight;
        this.scale = scale;
        this.offset = offset;
        this.particles = particles;

        material.SetTexture("_Color", texture);
        Refresh();

        StartParticles();
    }

    private void StartParticles() {
        if (particles != null) {
            foreach (var particle in particles) {
                // Instantiates new copies each call, so calling Configure again adds more particle
                // systems.
                Instantiate(particle).Play();
            }
        }
    }
}
