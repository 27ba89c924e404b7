using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PrineRex.Gameplay
{
	/// <summary>
	/// Camera stays disabled until GameplayView activates it, and renders into a texture shown by a
	/// RawImage.
	/// </summary>
	[RequireComponent(typeof(Camera), typeof(BaseRaycaster))]
	public class GameplayCamera : MonoBehaviour
	{
		private RenderTexture texture;

		public BaseRaycaster Raycaster
		{
			get { return GetComponent<BaseRaycaster>(); }
		}

		public RenderTexture RenderTexture
		{
			get { return texture; }
		}

		private void Awake()
		{
			Deactivate();
		}

		public void Activate()
		{
			GetComponent<Camera>().enabled = true;
		}

		public void Deactivate()
		{
			GetComponent<Camera>().enabled = false;
		}

		/// <summary>
		/// Creates a new screen-sized texture on each call, and turns the AudioListener off, which
		/// needs one on this object.
		/// </summary>
		public void Refresh()
		{
			texture = new RenderTexture(Screen.width, Screen.height, 0);
			texture.width = Screen.width;
			texture.height = Screen.height;
			GetComponent<Camera>().targetTexture = texture;

			GetComponent<AudioListener>().enabled = false;
		}

		private void OnDestroy()
		{
			// Unhooks the target texture so the camera does not keep a reference after it is
			// destroyed, and destroys the texture, which does not go with the camera.
			GetComponent<Camera>().targetTexture = null;
			if (texture != null)
			{
				Destroy(texture);
			}
		}
	}
}
