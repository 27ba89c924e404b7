/*
 * Colour skins. A ScriptableObject holds a list of ColorConfig entries, and ColorConfigProvider
 * picks one in Awake by matching its name to the first entry of TApi.currentSkin, then serves it
 * through the static GetColorConfig.
 */
using System.Collections.Generic;
using UnityEngine;
using PrineRex.Api;
using PrineRex.Utils;
using PrineRex.Utils.Behaviours;

[System.Serializable]
public class ColorConfig {
    public string name;
    public List<Color> foregroundOnColors;
    public List<Color> conflictedColors;
    public Color foregroundOffColor;
    public Texture backgroundTexture;
    public Color backgroundColor;
    public List<ParticleSystem> particles;
}

[CreateAssetMenu(fileName = "ColorConfigContainer", menuName = "Game/ColorConfigContainer")]
public class ColorConfigContainer : ScriptableObject {
    public List<ColorConfig> colorConfigs;
}

public class ColorConfigProvider : ProtectedSingleton<ColorConfigProvider> {
    [SerializeField]
    private ColorConfigContainer colorConfigContainer;

    private int index;

    /// <summary>
    /// If no name matches, the index stays 0, so the first config is used.
    /// </summary>
    void Awake() {
        for (var i = 0; i < colorConfigContainer.colorConfigs.Count; i++) {
            if (colorConfigContainer.colorConfigs[i].name == TApi.currentSkin[0]) {
                this.index = i;
                return;
            }
        }
    }

    /// <summary>
    /// Reads through the singleton instance, using the index chosen in Awake.
    /// </summary>
    public static ColorConfig GetColorConfig() {
        return instance.colorConfigContainer.colorConfigs[instance.index];
    }
}
