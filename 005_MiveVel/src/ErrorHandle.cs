/*
 * Server result numbers after which the client fetches its items or hearts again
 * (Bridge_UserData.SyncData): the values are the codes that the game and item requests answer.
 */
using ER = TalraDor.ErrorNumbers;

public class ErrorHandle
{
    public enum Type
    {
        InvalidResource = (int)ER.GAME_ITEM_INVALID,                     // 404: the items sent differ from the server's
        InvalidUserKey = (int)ER.GAME_IN_ITEM_USE_NOT_ENOUGH_ITEM,       // 706: an item used that the server doesn't count
        HeartChage = (int)ER.INVALID_HAVE_HEART,                         // 2001: the hearts sent differ from the server's
    }
}
