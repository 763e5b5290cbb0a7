/*
 * Runs the opening stage on top of GameManager: it starts with the top tool bar hidden, fades in,
 * brings up the bottom bar and shows the intro text. A back swipe leaves for Stage01 once
 * clear_flg is set, and Start sets it at its end, so this stage has no puzzle to solve. The other
 * public methods are hooks for testing items, keyboard events and stage clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager00 : GameManager {

	public GameObject dummy;

	//------------------------------------------------------------
	//フレームシーン（開始時に呼ばれる処理）
	//------------------------------------------------------------
	protected override IEnumerator Start (){
		ads_limiter = true; // ステージ1での広告起動はifで制限をかける
		ui.tool.top.obj.SetActive( false );
		// The top bar is hidden before the base start runs and is not brought back here; only the
		// bottom bar is faded in below.
		yield return StartCoroutine( base.Start() );
		yield return StartCoroutine(ui.fade.FadeOut(2, 1, 0));
		/// UIトップとボトムの動きを管理するためにフェードコントローラーを取得
		UI_Fade top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
		UI_Fade bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();
		// All buttons are locked for the one second in which the bottom bar fades in, then
		// unlocked.
		btn.AllBtnLimiter(true);
		bottom_fade.gameObject.SetActive(true);
		StartCoroutine(bottom_fade.FadeIn(1, 0, 1));
		yield return new WaitForSeconds(1f);
		btn.AllBtnLimiter(false);
		ScreenActive(true);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Intro", 0);
		clear_flg = true;
	}

	//------------------------------------------------------------
	//フレーム事にコールされる処理
	//------------------------------------------------------------
	protected override void StageUpdate(){
		base.StageUpdate();
	}

	//------------------------------------------------------------
	//プレーヤーのカメラを通して3Dオブジェをクリックした際のギミック
	//------------------------------------------------------------
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
		// The base handling runs first. The names are read here, but no object name has its own
		// case.
		base.Gimmic(obj3d, obj2d);
		string obj3dname = string.Empty;
		string obj2dname = string.Empty;
		if (obj3d != null){
			obj3dname = obj3d.name;
			if (obj3dname != null){
			}
		}
		if (obj2d != null){
			obj2dname = obj2d.name;
			if (obj2dname != null){
			}
		}
	}

	//------------------------------------------------------------
	//画面横にボタンもそのギミックの際のイベント
	//------------------------------------------------------------
	public override void TapBtnAction (){
		base.TapBtnAction();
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
		base.BackBtnAction();
		// Because clear_flg is set only at the end of Start, a swipe during the intro sequence
		// does nothing.
		if ( clear_flg ) {
			EventMode( true );
			StartCoroutine(SceneMove("Stage01", ui.fade.FadeIn(2,0,1)));
		}
	}

	//------------------------------------------------------------
	//スワイプやフリック終了後に動く処理
	//------------------------------------------------------------
	public override void LocationEvent(int screen_num){
		base.LocationEvent(screen_num);
		switch (screen_num) {
			default:
				break;
		}
	}

	//------------------------------------------------------
	//テスト用の処理
	//------------------------------------------------------

	public void GetTest() {
		dummy.SetActive(false);
		ItemGet("item_dummy_01", true);
		UpscreenClose();
		UpscreenShow("item_dummy_01", "item");
		TextShow("Common", 4);
	}

	public void UseTest(){
		// Using the item only works once item_state holds its id; otherwise the common text at
		// index 0 is shown.
		if ( item.item_state.Contains( "item_dummy_01" ) ){
			ItemUse ("item_dummy_01");
			UpscreenShow("item_dummy_01", "upscreen");
			TextShow("Common", 6);
		} else {
			TextShow("Common", 0);
		}
	}

	//------------------------------------------------------------
	//キーボード３種類のテスト
	//------------------------------------------------------------
	public void InputAction01 () {
		
	}

	public void InputClear01 () {

	}

	public void InputFaild01() {

	}

	public void ClearTest () {
		StartCoroutine(StageClear());
	}

}
