/*
 * Keeps one Utils object alive across scene loads and exposes the managers found among its
 * children through static fields. The first instance to wake claims the role. Any later copy, such
 * as one in a reloaded scene, destroys its own GameObject, so the statics keep pointing at the
 * first instance's children.
 */
using UnityEngine;

public class Utils : MonoBehaviour
{
    public static SpriteAltasManager SpriteAtlas;
    public static TutorialManager Tutorial;
    public static SpineLoader SpineLoad;
    public static LocalNotificationManager Notification;

    private static Utils instance;

    private void Awake()
    {
        // 로컬 유틸 인스턴스가 비었다면, 내가 담당한다.
        if (instance == null)
        {
            // 인스턴스 셋팅.
            instance = this;

            // 유틸매니저를 Root;
            DontDestroyOnLoad(gameObject);

            // 자식에 있는 걸 조건검색
            SpriteAtlas = GetComponentInChildren<SpriteAltasManager>();
            Tutorial = GetComponentInChildren<TutorialManager>();
            SpineLoad = GetComponentInChildren<SpineLoader>();
            Notification = GetComponentInChildren<LocalNotificationManager>();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
