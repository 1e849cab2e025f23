/*
 * Result numbers that the puzzle's response handlers switch on, under the game's own names. The
 * values are the server's result numbers (TalraDor.ErrorNumbers, as the begin/start responses'
 * Results repeat them).
 */
using ER = TalraDor.ErrorNumbers;

public static class MsgDefine
{
    public const int Success = (int)ER.SUCCESS;                                         // 0
    public const int WrongStage_OverStage = (int)ER.UNKOWN_FAILED;                      // 50
    public const int WrongStage_Highstage = (int)ER.NOT_SUPPORT_SHARE_LOGIC_VERSION;    // 100
    public const int AlreadyGameStarted = (int)ER.GAME_START_STAGE_INVALID;             // 402
    public const int GameStarted = (int)ER.INVALID_INPUT_PARAMMETER;                    // 1000
    public const int Not_Exist_Heart = (int)ER.GAME_START_COUNT_INVALID;                // 2002
}
