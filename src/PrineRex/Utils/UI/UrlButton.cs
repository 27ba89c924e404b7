/*
 * A TapButton that subscribes its own click to Application.OpenURL with the serialized URL before
 * the base Awake runs.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Utils.UI
{
    /// <summary>
    /// Opens its URL when clicked.
    /// </summary>
    public class UrlButton : TapButton
    {
        [SerializeField]
        private string url;

        public string Url
        {
            get { return url; }
        }

        protected override void Awake()
        {
            OnClick += OpenUrl;
            base.Awake();
        }

        private void OpenUrl()
        {
            Application.OpenURL(url);
        }
    }
}
