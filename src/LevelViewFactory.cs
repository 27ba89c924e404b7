/*
 * Creates a LevelView scaled and placed to fit the device safe area. Per axis, the board's real
 * content size as a fraction of the camera view is compared with the safe area as a fraction of
 * the screen; if either axis overflows, the board is scaled down uniformly by the tighter ratio.
 * The view is centered on the safe area and the gameplay background is configured with the same
 * size, scale and position.
 */
using UnityEngine;

using PrineRex.Api;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;

public class LevelViewFactory : Singleton<LevelViewFactory> {
  [SerializeField]
  private LevelView levelViewPrefab;

  [SerializeField]
  private Camera gameplayCamera;

  /// <summary>
  /// Static, but reads the prefab and camera from the scene's LevelViewFactory singleton.
  /// </summary>
  public static LevelView CreateLevelView(LevelModel levelModel) {
    float safeHeight = TApi.SafeArea.height;
    float safeWidth = TApi.SafeArea.width;
    float screenHeight = Singleton<LevelViewFactory>.Instance.gameplayCamera.pixelHeight;
    float screenWidth = Singleton<LevelViewFactory>.Instance.gameplayCamera.pixelWidth;
    Tuple<Point2D, Point2D> contentSizeAndShift = levelModel.FindRealContentSizeAndShift();
    float contentHeight = contentSizeAndShift.first.y;
    float contentWidth = contentSizeAndShift.first.x;

    float cameraHeight = Singleton<LevelViewFactory>.Instance.gameplayCamera.orthographicSize * 2;
    float cameraWidth = Singleton<LevelViewFactory>.Instance.gameplayCamera.aspect * cameraHeight;

    float safeHeightFit = safeHeight / screenHeight;
    float safeWidthFit = safeWidth / screenWidth;
    float contentHeightFit = contentHeight / cameraHeight;
    float contentWidthFit = contentWidth / cameraWidth;

    float contentScale = 1f;
    // E.g. safe area 0.9 of screen height with content 1.2 of camera height gives heightScale
    // 0.75; with widthScale 0.9 the board scales by 0.75. Content that fits is not scaled up.
    if (contentHeightFit > safeHeightFit || contentWidthFit > safeWidthFit) {
      float widthScale = safeWidthFit / contentWidthFit;
      float heightScale = safeHeightFit / contentHeightFit;
      contentScale = Mathf.Min(widthScale, heightScale);
    }

    // The safe-area center in pixels converts to world space; only x and y are kept for the
    // board's position.
    Vector2 pos = Singleton<LevelViewFactory>.Instance.gameplayCamera.ScreenToWorldPoint(TApi.SafeArea.center);

    LevelView levelView = Instantiate(Singleton<LevelViewFactory>.Instance.levelViewPrefab);
    levelView.transform.position = pos;
    levelView.transform.localScale = new Vector3(contentScale, contentScale, contentScale);

    ColorConfig colorConfig = ColorConfigProvider.GetColorConfig();

    Singleton<GameplayBackground>.Instance.Configure(contentSizeAndShift.first.x, contentSizeAndShift.first.y, contentScale, pos, colorConfig.backgroundTexture, colorConfig.particles);

    return levelView;
  }
}
