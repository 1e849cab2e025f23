/*
 * Scales the logo from zero to full size over two seconds, holds for two more seconds, then asks
 * the scene loader to open the update scene.
 */
using UnityEngine;
using DG.Tweening;


public class Logo_UI : MonoBehaviour {

	public Transform Logo_Img;


	// Use this for initialization
	void Start () {

		Logo_Img.localScale = Vector3.zero;

		Sequence mySequece = DOTween.Sequence();

		mySequece.Append(Logo_Img.DOScale(Vector3.one,2)); 
		mySequece.AppendInterval(2); 
		mySequece.OnComplete(Load_Lobby);  

	}
	void Load_Lobby(){
		LoadSceneManager.Instance.LoadScene (LoadSceneManager.Scene.Scene_Update);
	}
}
