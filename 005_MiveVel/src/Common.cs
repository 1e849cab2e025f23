using Petito_Share;
using UnityEngine;
using System;
public class Common
{
    #region Const Value Setting
    //Logic
    public const int RETRY_COUNT = 100;

    public const int ROW_FIRST = 0; //Row인 Y는 첫븐째에서 부터 시작 한다.
    public const int ROW_COUNT = 5; //Board Row Product에서 Item이 있는 곳은 기본 5줄
    public const int COLUMN_COUNT = 5; //Board Column Product에서 Item이 나오는곳 기본 5줄

    public const int BOARD_MAX_WIDTH = 9; //보드에 아이템이 등장하는 최대 가로 줄수

    public const int BLOCK_NORMAL_TYPE_COUNT = 7;
    public const int BLOCK_SPECIAL_TYPE_COUNT = 4;
    public const int BLOCK_BRAKER_TYPE_COUNT = 3;
    public const int BLOCK_ICE_TYPE_COUNT = 3;
    public const int BLOCK_BOX_TYPE_COUNT = 3;
    public const int BLOCK_NONEBLOCK_TYPE_COUNT = 3;
    public const int BLOCK_ITEM_TYPE_COUNT = 1;

    public const int BLOCK_NORMAL_TYPE_NONE = 99;
    public const int BLOCK_NORMAL_TYPE_NULL = 98;

    public const int BLOCK_NONE_OPTION = 99; //일반블럭중에 옵션 사용 no Option

    public const int BLOCK_SPECIAL_RAINBOW = 0; //RainBow도 폭발하나 다른 폭발이랑 합쳐야 하니 별도로 검출해서 처리
    public const int OPTION_BOMB = 1; //3x3 폭발지역중심
    public const int OPTION_LINE0 = 2; //횡 제거
    public const int OPTION_LINE1 = 3; //종 제거

    public const int BLOCK_KIND_COUNT = 4; //블럭의 종류가 4가지
    public const int BLOCK_MAX_HP = 2; //크런치시 2개가 파괴 되므로

    public const float SPEED_GAME = 0.6f; //퍼즐 게임에서 사용하는 전체적인 속도를 조절 더 빠르게할경우 숫자를 낮추어 준다.
    public const float SPEED_FALLING_Magnification = 11.904761f; //떨어지는 경우 Block Falling은 조금 더 빠르게 보이도록 하기 위한 상수
    
    /* 블럭이 Falling하기 전에 약간 뜬 상태로 대기하는 DELAY 
     * (어짜피 Falling_DELAY는 STEP_TIME이 있어 이에 영향을 받아 너무 길게주면 부자연스럽으니 짧게) */
    public const float SPEED_FALLING_DELAY_Magnification = 0.126f; 

    public const float BLOCK_REMOVE_TIME = 3.3333333f; //블럭이 파괴되는 시간 여유
    public const float SPEED_OPTION_BLOCK_STEP_TIME = 0.01f; //옵션 블럭 긱 스텝간의 간격 (즉 이전 블럭 상태가 완료되면 열어주기까지의 딜레이를 줄수있다.)
    public const float SPEED_RAINBOW_STEP_TIME = 0.04f; //레인보우 1.2초에 30개를 파괴해야 하는바 그에 맞출수 있도록 딜레이값을 준다.

    public const float PUZZLE_IDLE_TIME = 15f; //퍼즐 놀고 있을때 힌트 제공 시간
    public const int TILE_KIND_COUNT = 4; //타일 종류 갯수 (0~3) -> 4개  //Petito
    public const int TILE_BLOCK_MAX_HP = 3; //타일일때 (1*0, 1*1, 1*2, 1*3) 최대한 할수 있는 갯수의 최고값

    //=================================
    #endregion

    #region Image Name
    public static readonly string ImageBlock_NormalRandom = "B99"; //리소스내부에 없는 이미지를 지정해서 랜덤 이미지 출력
    public static readonly string ImageBlock_NormalNull = "BNull";
    public static readonly string[] ImageBlock_Normal = { "B0", "B1", "B2", "B3", "B4", "B5", "B6", };
    public static readonly string[] ImageBlock_TypeSpecial = { "Rainbow", "_Bomb", "_LC", "_LR" };
    public static readonly string[] ImageBlock_Vine = { "Vine0", "Vine1", "Vine2" };
    public static readonly string[] ImageBlock_Ice = { "Ice0", "Ice1", "Ice2" };
    public static readonly string[] ImageBlock_Box = { "Box0", "Box1", "Box2" };
    public static readonly string[] ImageBlock_NoneBlock = { "Bubble0", "Bubble1", "Bubble2" };
    public static readonly string[] ImageBlock_Ribbon = { "item_seed" };
    public static readonly string[] ImageBlock_Effect = { "Effect_Highlight" };

    public static string ImageTile_Normal = "T0"; //0부터 시작
    public static string[] ImageTile_Decrease = { "T1_0", "T1_1", "T1_2", "T1_3" }; //0부터 시작
    public static string ImageTile_Pass = "TPass"; //Optional Tile Count
    public static string ImageTile_Null = "TNull"; //Optional Tile Count //Custom Level Builder에서 타일을 깔지 않을때 사용하는 이미지

    public static readonly Vector3 SCALE_STANDARD = new Vector3(100f, 100f, 1f);

    // Puzzle save data name
    public static readonly string Name_PuzzleInfo = "Puzzle_info";
    public static readonly string Key_LevelSelected = "LevelSelected".Simple_Shake();
    #endregion

    #region ENUM
    public enum Game_Collider_Tag
    {
        PuzzleBoard
    }
    
    [Serializable]
    public class BoardPosition {
        public int x;
        public int y;
        public BoardPosition(int xx = 0, int yy = 0) {
            x = xx;
            y = yy;
        }
    }
    #endregion

    #region static Method

    public static Game_Collider_Tag? ToColliderTag(string _tag)
    {
        switch (_tag)
        {
            case "Gameboard":
                return Game_Collider_Tag.PuzzleBoard;
        }

        return null;
    }

    public static float ComputeX(float x) { return (x * (float)OBJECT_WIDTH + (float)(OBJECT_WIDTH / 2)); }
    public static float ComputeY(float y) { return (y * (float)OBJECT_HEIGHT + (float)(OBJECT_HEIGHT / 2)); }
    public static Vector2 ComputeXY(float x, float y) { return new Vector2(ComputeX(x), ComputeY(y)); }

    public static int ComputeBoardX(float x) { return (int)(x / (float)OBJECT_WIDTH); }
    public static int ComputeBoardY(float y) { return (int)(y / (float)OBJECT_HEIGHT); }

    #region RenderCache Value
    public const int OUTLINE_LEFT = 90;
    public const int OUTLINE_OTHERSIDE = 180;
    public const int OUTLINE_RIGHT = -90;
    public const int OBJECT_WIDTH = 64;
    public const int OBJECT_HEIGHT = -64; //아래로 내려가는 방향이 이상해서 조금 으이상하게 보여도 이렇게 작성
    public static readonly Vector2 BALL_OUT_POSITION = new Vector2(2000f, 0f);

    #endregion
    #endregion

    public static int Mission_Type_MaxCount = 14;
}
