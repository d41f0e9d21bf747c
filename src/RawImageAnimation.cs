/*
 * Plays a sprite sheet of TileX by TileY frames on the RawImage at Fps. Each frame it moves the
 * uvRect to one tile, going row by row from the top left.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片序列播放动画
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(RawImage))]
public class RawImageAnimation : MonoBehaviour
{
    public int TileX = 4;
    public int TileY = 4;
    public int Fps = 24;

    private RawImage image;

    void Awake()
    {
        image = GetComponent<RawImage>();
    }

    void Update()
    {
        int index = (int)(Time.time * Fps) % (TileX * TileY);//获取对应的下标

        int x = index % TileX;//x行坐标
        int y = index / TileX;//计算Y坐标——即在第几列

      
        Vector2 scale = new Vector2(1.0f / TileX, 1.0f / TileY);// 每一块占整个图片的比例
        // UV origin is bottom-left, so row 0 sits at the top. With 4x4, index 5 gives x 1 and y 1,
        // so the offset is (0.25, 0.5).
        Vector2 offset = new Vector2(x * scale.x,  1 - scale.y - y * scale.y);

        image.uvRect = new Rect(offset, scale);
    }
}
