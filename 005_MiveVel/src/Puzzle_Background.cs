using UnityEngine;
using UnityEngine.UI;

public class Puzzle_Background : MonoBehaviour {
    public Image PuzzleBack;              // 배경 이미지 표시
    public Image PuzzleDefaultBack;

    // Use this for initialization
    void Start () {
        // 일러스트 이름이 없으면 기본 배경 표시
        string repName = DataBox.LoadLocal_Prefs<string>(Const.User_Key.REP_ILLUST.GetDescription());

        if (string.IsNullOrEmpty(repName))
        {
            PuzzleBack.gameObject.SetActive(false);
            PuzzleDefaultBack.gameObject.SetActive(true);
        }
        else // 일러스트 이름이 있으면 이미지 로드
        {
            Debug.Log("rep_name : " + repName);

            PuzzleDefaultBack.gameObject.SetActive(false);
            PuzzleBack.gameObject.SetActive(true);

            string m_path = DB.Get_Illust_Filepath(repName);
            ImageDownloader m_Getimage = PuzzleBack.gameObject.AddComponent<ImageDownloader>();
            m_Getimage.Load_Image(SetTexture_Background, m_path);      // 캐쉬 처리 불가능 - 그때마다 로드해야함.
        }
    }

    /// <summary>
    /// 배경 이미지를 UI에 표시합니다.
    /// </summary>
    void SetTexture_Background(Sprite sprite, ImageDownloader.RESULT result)
    {
        if (result == ImageDownloader.RESULT.SUCESS)
        {
            PuzzleBack.sprite = sprite;
        }
    }
}
