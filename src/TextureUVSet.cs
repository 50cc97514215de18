/*
 * Sets the material's tiling once, then applies the next SetOffset entry every Speed-th frame,
 * wrapping to the first after the last.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextureUVSet : MonoBehaviour {

    public Material UVSetMat;
    public Vector2 SetTiling;
    public Vector2[] SetOffset;

    int SpeedCount;
    int OffsetCount;
    public int Speed = 1;

    void Start() {
        UVSetMat.mainTextureScale = SetTiling;
    }

    void Update() {

        // With Speed 3, SpeedCount cycles 0, 1, 2, so offsets change on frames 1, 4 and 7.
        if (SpeedCount == 0) {
            UVSetMat.mainTextureOffset = SetOffset[OffsetCount];
            OffsetCount++;
            if (OffsetCount == SetOffset.Length) {
                OffsetCount = 0;
            }
        }

        SpeedCount++;
        if (SpeedCount == Speed) {
            SpeedCount = 0;
        }
    }
}
