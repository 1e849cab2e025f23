// 퍼즐 보드에서 쓰는 열거형

public enum BlockType
{
    NONE,               // 칸 없음
    NORMAL,
    EMPTY,              // 비어 있어 채워질 칸
    PASS,               // 블럭이 지나가는 칸
    LINE_HORIZONTAL,
    LINE_VERTICAL,
    BOMB,
    RAINBOW,
    CAKE,               // 기물 (NoneBlock)
    STONE,              // 기물 (Box)
    SEED,               // 떨어뜨려야 하는 아이템 (Ribbon)
}

public enum BlockColor
{
    NONE = -1,
    COLOR_0,
    COLOR_1,
    COLOR_2,
    COLOR_3,
    COLOR_4,
    COLOR_5,
    COLOR_6,
}

public enum BlockFace
{
    NORMAL,
    EYECLOSE,
    WINK,
    HAPPY,
}

public enum CoverType
{
    NONE,
    ICE,
    VINE,
}

public enum TileType
{
    NONE,               // 칸 없음
    NORMAL,
    BOX,                // 깨야 하는 타일 (Decrease)
}

// FXPlayer.FxPrefabs 순서, 이름은 FXPlayer 아래 IDLE / WORKING 의 자식 이름
public enum FXType
{
    NORMAL,
    PLUS_ONE,
    GET_STAR,
    ALLRAINBOW,
    HAMMER,
    RAINBOW_FLY,
    BLOCK_FLY,
    CAKE,
    ICE,
    VINE,
    STONE,
    LINE_HORIZONTAL,
    LINE_VERTICAL,
    BOMB,
    BIGBOMB,
    SPECIAL,
    CHANGE_BLOCK,
}

// 이름은 FXPlayer 의 자식 이름
public enum UIFxType
{
    ADD_MOVE,
    NICE,
    BRAVO,
    PERFECT,
    FANTASTIC,
    LUCKY,
    SHUFFLE,
}

public enum Direction
{
    NONE,
    UP,
    DOWN,
    LEFT,
    RIGHT,
    LEFTDOWN,
    RIGHTDOWN,
}

public enum BoardState
{
    BUSY,               // 블럭 처리 중
    IDLE,               // 유저 조작 가능
    UI,                 // 팝업
    BONUS,              // 클리어 후 남은 턴 보너스
}

public enum DropType
{
}
