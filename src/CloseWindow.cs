/*
 * Closes a popup window. It plays sound effect 0, clears the window flag and records a per-window
 * flag for func 1 to 4. It then hides the object when func is 5 and destroys it otherwise.
 */
using UnityEngine;

public class CloseWindow : MonoBehaviour {

	//0:ハイスコア画面と延長戦の説明画面
	//1:雪との戦い説明画面
	//2:ロボットとの戦い説明画面
	//@週雪 &ねこ/宇宙恐竜 &ロボマス
	//3:国旗コレクション説明画面
	//@国旗
	//5:非表示
	public int func;

	void Start () {

	}

	void Update () {

	}

	public void OnClickCloseWindow(){
		SoundManager.instance.PlaySE (0);
		GlobalObject.instance.bIsWindow = false;
		if (func == 1) {
			GlobalObject.SetFlag (6, 2);
		}

		if(func == 2){
			GlobalObject.SetFlag (1, 3);
		}

		if(func == 3){
			GlobalObject.SetFlag (2, 3);
		}

		if(func == 4){
			GlobalObject.SetFlag (23, 3);
		}

		if (func == 5) {
			gameObject.SetActive (false);
		} else {
			Destroy (gameObject);
		}
	}
}
