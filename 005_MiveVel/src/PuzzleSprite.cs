/*
 * Finds block, cover and effect sprites by name in the puzzle texture bundle and keeps each one it
 * has looked up in a dictionary. Awake sets the instance and starts the bundle load; when the load
 * answers, the cache is emptied and each Brick under the BlockBoard that has Data redraws itself.
 * The getters turn a BrickData's type, colour and levels into a name from Common's tables and then
 * call GetSprite. GetSprite returns null until the bundle exists, so bricks drawn early stay blank
 * until that redraw.
 */
using System.Collections.Generic;
using UnityEngine;

// 블럭 그림: 퍼즐 텍스처 번들(Const.AssetBundles.Puzzle_Texture)에서 Common 의 이름으로 찾는다
public class PuzzleSprite : MonoBehaviour
{
    public static PuzzleSprite Instance;

    /// <summary>
    /// Sprites by name, so each name is loaded from the bundle once until the load callback clears
    /// the cache.
    /// </summary>
    private Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    void Awake()
    {
        Instance = this;
        AssetBundle_Manager.instance.LoadAssetBundle_OfName((bool IsSuccess) =>
        {
            sprites.Clear();
            if (BlockBoard.Instance != null)   // bricks drawn before the bundle was loaded
                foreach (var b in BlockBoard.Instance.GetComponentsInChildren<Brick>()) if (b.Data != null) b.RefreshSprite();
        }, true, Const.AssetBundles.Puzzle_Texture.GetDescription());
    }

    public Sprite GetBlockSprite(BlockColor color)
    {
        return color == BlockColor.NONE ? null : GetSprite(Common.ImageBlock_Normal[(int)color]);
    }

    public Sprite GetBlockSprite(BrickData data)
    {
        switch (data.Type)
        {
            case BlockType.NORMAL:
                return GetBlockSprite(data.Color);
            case BlockType.RAINBOW:
                return GetSprite(Common.ImageBlock_TypeSpecial[Common.BLOCK_SPECIAL_RAINBOW]);
            case BlockType.BOMB:
                // Bomb and line sprites are named by the colour's normal name followed by the
                // special's name, and (int)data.Color is an array index here, so these types need
                // a colour from 0 up.
                return GetSprite(Common.ImageBlock_Normal[(int)data.Color] + Common.ImageBlock_TypeSpecial[Common.OPTION_BOMB]);
            case BlockType.LINE_HORIZONTAL:
                return GetSprite(Common.ImageBlock_Normal[(int)data.Color] + Common.ImageBlock_TypeSpecial[Common.OPTION_LINE0]);
            case BlockType.LINE_VERTICAL:
                return GetSprite(Common.ImageBlock_Normal[(int)data.Color] + Common.ImageBlock_TypeSpecial[Common.OPTION_LINE1]);
            case BlockType.CAKE:
                // BlockLevel counts from 1 (StageLoader sets it to Block_hp + 1), so level 1 picks
                // entry 0 and level 3 picks entry 2.
                return GetSprite(Common.ImageBlock_NoneBlock[data.BlockLevel - 1]);
            case BlockType.STONE:
                return GetSprite(Common.ImageBlock_Box[data.BlockLevel - 1]);
            case BlockType.SEED:
                return GetSprite(Common.ImageBlock_Ribbon[0]);
        }
        // NONE, EMPTY and PASS cells have no block sprite.
        return null;
    }

    public Sprite GetBlockFace(BrickData data, BlockFace face)
    {
        // Only plain NORMAL blocks change face; other types, and the NORMAL face, keep their usual
        // sprite. A face sprite is the colour's name, "_" and the face's enum name, e.g.
        // ImageBlock_Normal[0] + "_WINK".
        if (face == BlockFace.NORMAL || data.Type != BlockType.NORMAL)
        {
            return GetBlockSprite(data);
        }
        return GetSprite(Common.ImageBlock_Normal[(int)data.Color] + "_" + face);
    }

    public Sprite GetCoverSprite(BrickData data)
    {
        // CoverLevel also counts from 1, and 0 means no cover; a level above 0 with CoverType.NONE
        // still gives null.
        if (data.CoverLevel <= 0)
        {
            return null;
        }

        switch (data.Cover)
        {
            case CoverType.ICE:
                return GetSprite(Common.ImageBlock_Ice[data.CoverLevel - 1]);
            case CoverType.VINE:
                return GetSprite(Common.ImageBlock_Vine[data.CoverLevel - 1]);
        }
        return null;
    }

    //밝게 빛나는 그림 (BlockBrighter)
    public Sprite GetWhiteSprite(BrickData data)
    {
        // Only blocks with a colour get the bright sprite; it is the same effect sprite the hint
        // border uses.
        if (data.Color == BlockColor.NONE)
        {
            return null;
        }
        return GetSprite(Common.ImageBlock_Effect[0]);
    }

    //힌트 테두리
    public Sprite GetBorderSprite(BrickData data)
    {
        if (data.Color == BlockColor.NONE)
        {
            return null;
        }
        return GetSprite(Common.ImageBlock_Effect[0]);
    }

    private Sprite GetSprite(string name)
    {
        Sprite sprite;
        if (!sprites.TryGetValue(name, out sprite))
        {
            // Nothing is cached here, so a call after the bundle arrives loads the sprite.
            if (!AssetBundle_Manager.instance.IsExistAssetBundle(Const.AssetBundles.Puzzle_Texture)) return null;   // the load's callback redraws the bricks
            sprite = AssetBundle_Manager.instance.LoadAsset_Sprite(Const.AssetBundles.Puzzle_Texture, name);
            sprites.Add(name, sprite);
        }
        return sprite;
    }
}
