/*
 * Shows the result screen: it sets up the UI, starts the ending music, fades the screen and shows
 * the result panel. Closing the panel hides it, stops the music, shows two stars and returns to
 * Title. The input overrides do not call their GameManager versions and take no action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultManager : GameManager {

	public GameObject result;
	public GameObject[] result_star;

	//------------------------------------------------------------
	//初期化処理
	//------------------------------------------------------------
	private void Awake (){
		// UI and screen are initialised here, and Start calls InitUI again.
		ui.InitUI();
		screen.InitScreen();
	}

	//------------------------------------------------------------
	//フレームシーン（開始時に呼ばれる処理）
	//------------------------------------------------------------
	protected override IEnumerator Start(){
		ui.InitUI();
		// Timeline: a one-second wait, the music, the fade, another second, then the panel.
		yield return new WaitForSeconds(1f);
		AudioController.PlayMusic("ed3");
		yield return StartCoroutine(ui.fade.FadeOut(2, 1, 0));
		yield return new WaitForSeconds(1f);
		result.SetActive(true);
	}

	//------------------------------------------------------------
	//フレーム事にコールされる処理
	//------------------------------------------------------------
	protected override void StageUpdate(){
	}

	//------------------------------------------------------------
	//プレーヤーのカメラを通して3Dオブジェをクリックした際のギミック
	//------------------------------------------------------------
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
		string obj3dname = string.Empty;
		string obj2dname = string.Empty;
		if (obj3d != null){
			obj3dname = obj3d.name;
			if (obj3dname != null){
				// An empty 3D object name ends the handling early; other names fall through with
				// no effect.
				if (obj3dname == string.Empty){
					return;
				}
			}
		}
		if (obj2d != null){
			obj2dname = obj2d.name;
			if (obj2dname != null){
				string gimmic_text = ui.text.text_gimmic;
				switch (obj2dname){
					default:
						break;
				}
			}
		}
	}

	//------------------------------------------------------------
	//画面横にボタンもそのギミックの際のイベント
	//------------------------------------------------------------
	public override void TapBtnAction (){
		string gimmic_text = ui.text.text_gimmic;
		switch (gimmic_text){
			default:
				break;
		}
	}

	//------------------------------------------------------------
	//右にスワイプした際のイベント
	//------------------------------------------------------------
	public override void BackBtnAction(){
	}

	//------------------------------------------------------------
	//スワイプやフリック終了後に動く処理
	//------------------------------------------------------------
	public override void LocationEvent(int screen_num){
		switch (screen_num) {
			default:
				break;
		}
	}

	public void ResultClose(){
		StartCoroutine(GoTitle());
	}

	private IEnumerator GoTitle(){
		result.SetActive(false);
		AudioController.StopMusic(0.5f);
		AudioController.Play("btn_title");
		yield return new WaitForSeconds(1f);
		// The stars appear one second after the tap, and the scene move starts two seconds later.
		// result_star needs at least two entries.
		result_star[0].SetActive(true);
		result_star[1].SetActive(true);
		yield return new WaitForSeconds(2f);
		// The move runs as its own coroutine, so GoTitle ends without waiting for it.
		StartCoroutine(SceneMove("Title", ui.fade.FadeIn(3,0,1)));
	}
}
