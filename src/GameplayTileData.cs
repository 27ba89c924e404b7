using System.Collections.Generic;
using UnityEngine;

public class GameplayTileData {
    //index is the distance; the 0th element holds the tiles the counting starts from
    public List<TileModel>[] tiles;
}
