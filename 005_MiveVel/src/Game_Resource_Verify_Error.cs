/*
 * Text numbers (DB texts) of the messages shown when the game's resources fail a check.
 */
public enum Game_Resource_Verify_Error
{
    Title_Game_Ready_Error = 19,    // the game-data error text that Bridge_PuzzleData and MandScroll_UI show too
}
