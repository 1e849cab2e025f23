/*
 * Build indexes of scenes (the order of LoadSceneManager.Scene): MAIN is the lobby, where the
 * login popup links an account instead of creating one.
 */
public enum SCENES
{
    MAIN = (int)LoadSceneManager.Scene.Scene_Lobby,
}
