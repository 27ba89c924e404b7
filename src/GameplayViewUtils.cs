/*
 * Helpers that turn a tile's connection directions into a four-character bit code in N, E, S, W
 * order, shift such codes one step, and convert a rotation count into degrees.
 */
using System.Collections.Generic;
using System.Linq;

using PrineRex.Utils.Math;

public static class GameplayViewUtils {
  public static string GetConnectionsSpriteCodeFromList(List<Point2D> connections) {
    List<Point2D> connectionsTemplate = new List<Point2D>();
    connectionsTemplate.Add(Point2D.N);
    connectionsTemplate.Add(Point2D.E);
    connectionsTemplate.Add(Point2D.S);
    connectionsTemplate.Add(Point2D.W);

    return FillSpriteCodeBasedOnDataAndTemplate(connections, connectionsTemplate);
  }

  /// <summary>
  /// Order and duplicates in data do not matter and directions outside the template are ignored;
  /// e.g. {S, N} gives "1010".
  /// </summary>
  private static string FillSpriteCodeBasedOnDataAndTemplate(List<Point2D> data,
                                                             List<Point2D> template) {
    string spriteCode = string.Empty;
    for (int i = 0; i < template.Count; i++) {
      if (data.Contains(template[i])) {
        spriteCode += '1';
      } else {
        spriteCode += '0';
      }
    }
    return spriteCode;
  }

  /// <summary>
  /// Each '1' moves to the next index, the last wrapping to the first, so "1100" becomes "0110";
  /// any other character counts as 0.
  /// </summary>
  public static string RotateSpriteCode(string code) {
    bool[] rotatedBits = new bool[code.Length];
    string result = string.Empty;
    for (int i = 0; i < code.Length; i++) {
      if (code[i] == '1') {
        int newPosition = (i + 1) % code.Length;
        rotatedBits[newPosition] = true;
      }
    }
    for (int i = 0; i < rotatedBits.Length; i++) {
      if (rotatedBits[i]) {
        result += '1';
      } else {
        result += '0';
      }
    }
    return result;
  }

  public static float GetRotationInDegrees(int rotation) {
    // The step is 360 over the number of DirectionTetra names, negated, so with four names
    // rotation 1 gives -90 degrees.
    float angleStep = 360f / System.Enum.GetNames(typeof(DirectionTetra)).Length;
    return rotation * -angleStep;
  }
}
