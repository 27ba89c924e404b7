/*
 * Shows one localized tutorial line. Show looks up the text for the serialized key, activates the
 * object and fades the text to 0.75 alpha over 0.3 seconds; Hide starts a fade to zero and
 * deactivates the object.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using PrineRex.Api;

public class GameplayTutorialText : MonoBehaviour {
    [SerializeField]
    private Text text;

    [SerializeField]
    private string localizationKey;

    private bool shown;
    private List<Color> colors;

    public void Show() {
        this.text.text = TApi.GetLocalization(this.localizationKey);
        this.gameObject.SetActive(true);
        this.text.DOFade(0.75f, 0.3f);
    }

    public void Hide() {
        this.text.DOFade(0f, 0.3f);
        this.gameObject.SetActive(false);
    }
}
