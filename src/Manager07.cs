/*
 * Runs one stage's puzzle flow on top of GameManager. Gimmic maps each tapped 3D object's name to
 * a handler that either picks up an item (ItemGet plus an item view on the upper screen), uses a
 * held item checked in item.item_state, or toggles a container's open and closed visuals. Item
 * uses start coroutines that block input with EventMode during a sound and delay, then enable the
 * collider for the next step. Two int fields step from 0 to 1 on a pickup and to 2 on the next
 * back press. Using the ring case plays the clear scene and sets clear_flg, and the following back
 * press runs the stage-clear sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager07 : GameManager
{
	//参照先のゲームオブジェクト宣言
	public GameObject st07_birdfeed;
	public GameObject st07_key;
	public GameObject[] st07_cup_case;
	public GameObject st07_case;
	public GameObject st07_oil;
	public GameObject st07_ringcase;

	public GameObject[] st07_case_open;
	public GameObject[] st07_bag_open;
	public GameObject[] st07_set_cup;
	public GameObject[] st07_case_ring;
	public GameObject st07_set_birdfeed;
	public GameObject[] st07_birds;
	public GameObject st07_lock;
	public GameObject st07_set_oil;

	//ミニゲーム用参照先
	public St07_Input st07_input;
	public GameObject[] st07_input_btn;
	public GameObject st07_input_obj;

	private int item_chest_open_limit;
	private int get_case_flg;

	// Use this for initialization
	protected override IEnumerator Start()
	{
		// Base setup runs to completion first; the screen fade and the toolbar fade are then
		// awaited one after the other, so the intro text appears only after both have finished.
		yield return StartCoroutine(base.Start());
		AudioController.PlayMusic("bgm");
		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		yield return StartCoroutine(ToolbarFade("in", 0.5f));
		// The top toolbar stays limited until the first back press, which clears this flag in
		// BackBtnAction.
		btn.top_limiter = true;
		UpscreenShow("TextUp","upscreen");
		TextShow("Intro", 0);
	}

	protected override void StageUpdate()
	{
		base.StageUpdate();
	}

	//オブジェクトなどをタップした時のイベントを管理
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{

		base.Gimmic(obj3d, obj2d);
		string s3d = string.Empty;
		string s2d = string.Empty;

		//タップしたのが3Dオブジェクトの場合「s3d」にオブジェクトネームを格納し、switchで使用
		if (obj3d != null)
		{
			s3d = obj3d.name;
			// Names not listed fall to default and get only what base.Gimmic did. An object named
			// "_Open" is the open-state visual, so tapping it closes the container; a "_Close" tap
			// first clears any text and then opens it.
			switch (s3d)
			{
				case "Sc06_Chest_Open":
					Sc06_Open_Chest (false);
					break;
				case "Sc06_Chest_Close":
					TextClose ();
					Sc06_Open_Chest (true);
					break;
				case "Sc06_Drawer_Open_01":
					Sc06_Open_Drawer_01 (false);
					break;
				case "Sc06_Drawer_Close_01":
					TextClose ();
					Sc06_Open_Drawer_01 (true);
					break;
				case "Sc06_Drawer_Open_02":
					Sc06_Open_Drawer_02 (false);
					break;
				case "Sc06_Drawer_Close_02":
					TextClose ();
					Sc06_Open_Drawer_02 (true);
					break;
				case "Sc06_Box_Open":
					Sc06_Open_Box (false);
					break;
				// This box is never opened from here; tapping it only shows text.
				case "Sc06_Box_Close":
					TextShow ("Stage", 12);
					break;
				case "Sc08_Storage_Open":
					Sc08_Open_Storage (false);
					break;
				case "Sc08_Storage_Close":
					TextClose ();
					Sc08_Open_Storage (true);
					break;
				case "St07_Case_Open":
					St07_Open_Case (false);
					break;
				case "St07_Case_Close":
					TextClose ();
					St07_Open_Case (true);
					break;
				case "St07_Bag_Open":
					St07_Open_Bag (false);
					break;
				case "St07_Bag_Close":
					TextClose ();
					St07_Open_Bag (true);
					break;
				case "St07_Chara":
					UseCase();
					break;
				case "St07_Input":
					TextClose ();
					break;
				case "St07_Birdfeed":
					GetBirdfeed ();
					break;
				case "Sc07_Birdfeed":
					UseBirdfeed ();
					break;
				case "St07_Key":
					GetKey ();
					break;
				case "St07_Lock":
					UseKey ();
					break;
				case "St07_Case":
					GetCase ();
					break;
				case "Up_CupBox_01":
					GetCup01 ();
					break;
				case "Up_CupBox_02":
					GetCup02 ();
					break;
				case "St07_Oil":
					GetOilcan ();
					break;
				case "St07_Set_Oil":
					UseOil ();
					break;
				case "St07_RingCase":
					GetRingCase ();
					break;
				case "St07_Record":
					TextShow ("Stage", 14);
					break;
				case "St07_Set_Cup_01":
					St07_CupOnCup (1);
					break;
				case "St07_Set_Cup_02":
					St07_CupOnCup (2);
					break;
				case "St07_Set_Cup_03":
					St07_CupOnCup (3);
					break;
				// Both _03 and _04 pass 3, which St07_CupOnCup sends to its reset branch.
				case "St07_Set_Cup_04":
					St07_CupOnCup (3);
					break;
				case "St07_Ticket":
					TextShow ("Stage", 16);
					break;
				default:
					break;

			}
		}

		//タップしたのが2Dオブジェクトの場合「s2d」にオブジェクトネームを格納し、switchで使用
		if (obj2d != null)
		{
			s2d = obj2d.name;
			switch (s2d)
			{
				default:
					break;
			}
		}
	}

	//タップボタンをタップした時のイベントを管理
	public override void TapBtnAction()
	{
		base.TapBtnAction();
		switch (ui.text.text_gimmic)
		{

		}
	}

	//バックボタンをタップした時のイベントを管理
	public override void BackBtnAction()
	{
		base.BackBtnAction();
		// The first back press only ends the intro. Because this is an else-if, the clear sequence
		// can start only on a later press once clear_flg is set.
		if (!intro_flg) {
			btn.top_limiter = false;
			intro_flg = true;
		}
		else if (clear_flg) {
			StartCoroutine (ClearEvent2 ());
		}

		// Every container left open is closed without sound. Each check looks at the container's
		// first open-state object.
		if (up_screen.sc06_box_open [0].activeSelf) {
			Sc06_Open_Box (false, false);
		}

		// While the limit is 1, the chest shown by GetCup02 or GetCase stays open on that press.
		// The step to 2 comes later in this method, so the next back press closes the chest
		// normally.
		if (up_screen.sc06_chest_open[0].activeSelf && item_chest_open_limit != 1) {
			Sc06_Open_Chest (false, false);
		}

		if (up_screen.sc06_drawer_01_open [0].activeSelf) {
			Sc06_Open_Drawer_01 (false, false);
		}

		if (up_screen.sc06_drawer_02_open [0].activeSelf) {
			Sc06_Open_Drawer_02 (false, false);
		}

		if (up_screen.sc08_storage_open [0].activeSelf) {
			Sc08_Open_Storage (false, false);
		}

		if (st07_case_open[0].activeSelf) {
			St07_Open_Case (false, false);
		}

		if (st07_bag_open[0].activeSelf) {
			St07_Open_Bag (false, false);
		}

		if (item_chest_open_limit == 1) {
			item_chest_open_limit = 2;
		}

		// GetRingCase sets this to 1. One back press then moves it to 2 and replaces the upper
		// screen with stage text 18; later presses skip this.
		if (get_case_flg == 1) {
			get_case_flg = 2;
			UpscreenClose ();
			UpscreenShow ("TextUp", "soundoff");
			TextShow ("Stage", 18);
		}
	}

	// ロケーション（画面遷移）が発生した時のイベントを管理
	public override void LocationEvent(int screen_num)
	{
		base.LocationEvent(screen_num);
		switch (screen_num)
		{
			default:
				break;
		}
	}

	/// <summary>
	/// Pickup pattern: hide the world object, add the item, then replace the upper screen with the
	/// item view and its text.
	/// </summary>
	public void GetBirdfeed(){
		st07_birdfeed.SetActive (false);
		ItemGet ("item_birdfeed_01", true);
		UpscreenClose ();
		UpscreenShow ("item_birdfeed_01","item");
		TextShow ("Item", 0);
	}

	public void GetKey(){
		st07_key.SetActive (false);
		ItemGet ("item_key_03", true);
		UpscreenClose ();
		UpscreenShow ("item_key_03", "item");
		TextShow ("Item", 2);
	}

	/// <summary>
	/// The cup taken second, found by the other box already being inactive, consumes the first cup
	/// and grants item_cup_03. Example: take box 0 while box 1 is active to get item_cup_01; later
	/// take box 1 while box 0 is inactive to use item_cup_01 and get item_cup_03.
	/// </summary>
	public void GetCup01(){
		st07_cup_case [0].SetActive (false);
		if (!st07_cup_case [1].activeSelf) {
			ItemUse ("item_cup_02");
			ItemGet ("item_cup_03", true);
			UpscreenClose ();
			UpscreenShow ("item_cup_03", "item");
			TextShow ("Item", 8);
		} else {
			ItemGet ("item_cup_01", true);
			UpscreenClose ();
			UpscreenShow ("item_cup_01","item");
			TextShow ("Item", 4);
		}
	}
	public void GetCup02(){
		st07_cup_case [1].SetActive (false);
		if (!st07_cup_case [0].activeSelf) {
			ItemUse ("item_cup_01");
			ItemGet ("item_cup_03", true);
			UpscreenClose ();
			// Only on the first of these pickups (limit 0) is the chest screen opened beneath the
			// item view; the limit then becomes 1 so it is not shown again.
			if (item_chest_open_limit == 0) {		
				UpscreenShow ("Sc06_Chest", "soundoff");
			}
			UpscreenShow ("item_cup_03", "item");
			TextShow ("Item", 8);
		} else {
			ItemGet ("item_cup_02", true);
			UpscreenClose ();
			if (item_chest_open_limit == 0) {
				UpscreenShow ("Sc06_Chest", "soundoff");
			}
			UpscreenShow ("item_cup_02", "item");
			TextShow ("Item", 6);
		}
		if (item_chest_open_limit == 0) {
			item_chest_open_limit = 1;
		}
	}

	public void GetCase(){
		st07_case.SetActive (false);
		ItemGet ("item_case_02", true);
		UpscreenClose ();
		// Shares item_chest_open_limit with GetCup02, so whichever of the two runs first opens the
		// chest screen.
		if (item_chest_open_limit == 0) {		
			UpscreenShow ("Sc06_Chest", "soundoff");
		}
		UpscreenShow ("item_case_02", "item");
		TextShow ("Item", 10);
		if (item_chest_open_limit == 0) {
			item_chest_open_limit = 1;
		}
	}

	public void GetOilcan(){
		st07_oil.SetActive (false);
		// Picking up the oil can consumes item_case_02.
		ItemUse ("item_case_02");
		ItemGet ("item_oilcan_01", true);
		UpscreenClose ();
		UpscreenShow ("item_oilcan_01", "item");
		TextShow ("Item", 12);
	}

	public void GetRingCase(){
		st07_ringcase.SetActive (false);
		// Marks the ring case as just taken; BackBtnAction reacts to this on the next back press.
		get_case_flg = 1;
		ItemGet ("item_case_03", true);
		UpscreenClose ();
		UpscreenShow ("item_case_03", "item");
		TextShow ("Item", 14);
	}

	//バードフィーダーを使用する
	public void UseBirdfeed(){
		// The item is consumed only when held; otherwise a hint text is shown and nothing changes.
		if (item.item_state.Contains ("item_birdfeed_01")) {
			ItemUse ("item_birdfeed_01");
			StartCoroutine (ComeBird ());
		} else {
			TextShow ("Stage", 0);
		}
	}

	//鍵を使用する
	public void UseKey(){
		if (item.item_state.Contains ("item_key_03")) {
			ItemUse ("item_key_03");
			StartCoroutine (OpenLockChest ());
		} else {
			TextShow ("Common", 0);
		}
	}

	//オイル缶を使用する
	public void UseOil(){
		if (item.item_state.Contains ("item_oilcan_01")) {
			ItemUse ("item_oilcan_01");
			StartCoroutine (OpenLockBag ());
		} else {
			TextShow ("Stage", 8);
		}
	}

	//ケースを使用する
	public void UseCase(){
		// Holding item_case_03 starts the clear scene; without it the character's dialogue is
		// shown instead.
		if (item.item_state.Contains ("item_case_03")) {
			ItemUse ("item_case_03");
			StartCoroutine (ClearEvent ());
		} else {
			UpscreenShow ("TextUp","upscreen");
			TextShow ("Chara", 0);
		}
	}

	/// <summary>
	/// Same as UseCase, but does nothing when the item is missing.
	/// </summary>
	public void UseCaseSub(){
		if (item.item_state.Contains ("item_case_03")) {
			ItemUse ("item_case_03");
			StartCoroutine (ClearEvent ());
		}
	}

	//ミニゲーム
	public void InputAction(int num)
	{
		StartCoroutine(BtnInput(num));
	}

	//ミニゲーム数字が正解した際の処理
	public void InputClear()
	{
		StartCoroutine(OpenLockCase());
	}

	//ミニゲーム数字を間違えた際の処理
	public void InputFaild()
	{
		StartCoroutine(FaildAction());
	}

	// Input
	IEnumerator BtnInput(int num)
	{
		AudioController.Play ("comm_input_02");
		yield return null;
		// The pressed key stays disabled and lit until FaildAction resets all keys; its index is
		// then passed to st07_input.
		st07_input_btn[num].GetComponent<Collider>().enabled = false;
		st07_input_btn[num].GetComponent<SpriteRenderer>().enabled = true;
		st07_input.TenkeyInput(num);
	}

	//ミニゲーム数字を間違えた際の処理
	IEnumerator FaildAction()
	{
		// Input is blocked for one second. After that every key is unlit and tappable again, so
		// entry restarts from empty.
		EventMode(true);
		yield return new WaitForSeconds(1.0f);
		EventMode(false);
		for (int i = 0; i < st07_input_btn.Length; i++)
		{
			st07_input_btn[i].GetComponent<SpriteRenderer>().enabled = false;
			st07_input_btn[i].GetComponent<Collider>().enabled = true;
		}
		TextShow("Common", 4);
	}

	public void St07_Open_Case(bool open, bool sound = true){
		if (sound) {
			AudioController.Play ("comm_open_02");
		}
		// Element 0 is the open visual and element 1 the closed one; they are always set opposite
		// to each other. The back button passes sound false to close silently.
		st07_case_open [0].SetActive (open);
		st07_case_open [1].SetActive (!open);
	}

	public void St07_Open_Bag(bool open, bool sound = true){
		if (sound) {
			AudioController.Play ("comm_open_03");
		}
		st07_bag_open[0].SetActive(open);
		st07_bag_open[1].SetActive(!open);
	}

	/// <summary>
	/// 1 hides cups 0 and 1 and shows cup 3; 2 hides them and shows cup 2. Any other value restores
	/// cups 0 and 1 and hides 2 and 3, with no sound or text.
	/// </summary>
	public void St07_CupOnCup(int num){
		if (num == 1) {
			AudioController.Play ("comm_put_02");
			st07_set_cup [0].SetActive (false);
			st07_set_cup [1].SetActive (false);
			st07_set_cup [3].SetActive (true);
			TextShow ("Stage", 6);
		} else if (num == 2) {
			AudioController.Play ("comm_put_02");
			st07_set_cup [0].SetActive (false);
			st07_set_cup [1].SetActive (false);
			st07_set_cup [2].SetActive (true);
			TextShow ("Stage", 4);
		} else {
			st07_set_cup [0].SetActive (true);
			st07_set_cup [1].SetActive (true);
			st07_set_cup [2].SetActive (false);
			st07_set_cup [3].SetActive (false);
		}
	}

	IEnumerator ComeBird(){
		EventMode (true);
		// The feeder sprite is shown and its collider turned off so it cannot be used twice.
		st07_set_birdfeed.GetComponent<SpriteRenderer>().enabled = true;
		st07_set_birdfeed.GetComponent<Collider>().enabled = false;
		AudioController.Play ("st07_birdfeed");
		yield return new WaitForSeconds (1f);
		AudioController.Play ("st07_bird");
		st07_birds [1].GetComponent<TweenAlpha> ().PlayForward ();
		st07_key.GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (2f);
		EventMode (false);
		// The key has already faded in, but it becomes tappable only after the 1 s and 2 s waits,
		// and only once input is unblocked.
		st07_key.GetComponent<Collider>().enabled = true;
		st07_birds [0].SetActive (true);
		TextShow ("Stage", 2);
	}

	IEnumerator OpenLockChest(){
		AudioController.Play ("comm_unlock_01");
		EventMode (true);
		yield return new WaitForSeconds (1f);
		EventMode (false);
		st07_lock.SetActive (false);
		// Unlocking only enables the chest's closed-state collider on the upper screen, so the
		// chest can then be opened by tapping it.
		up_screen.sc06_chest_open [1].GetComponent<Collider> ().enabled = true;
		TextShow ("Common", 2);
	}

	IEnumerator OpenLockCase(){
		AudioController.Play ("comm_unlock_01");
		EventMode (true);
		yield return new WaitForSeconds (1f);
		EventMode (false);
		UpscreenClose ();
		UpscreenShow ("item_case_02","upscreen");
		// Handles a correct code: the keypad is hidden, the case view is shown, and the case's
		// closed-state object becomes tappable.
		st07_input_obj.SetActive (false);
		st07_case_open [1].GetComponent<Collider> ().enabled = true;
		TextShow ("Common", 2);
	}

	IEnumerator OpenLockBag(){
		EventMode (true);
		AudioController.Play ("st07_drop");
		yield return new WaitForSeconds (0.1f);
		AudioController.Play ("st07_drop");
		yield return new WaitForSeconds (1f);
		EventMode (false);
		st07_set_oil.SetActive (false);
		// The bag's closed-state object becomes tappable only after both drop sounds and the wait.
		st07_bag_open [1].GetComponent<Collider> ().enabled = true;
		TextShow ("Stage", 10);
	}

	IEnumerator ClearEvent(){
		UI_Fade top_fade = ui.tool.top.obj.GetComponent<UI_Fade> ();
		// The bottom toolbar is hidden and the music is stopped while the top bar fades over two
		// seconds.
		ScreenActive (false);
		ui.tool.bottom.obj.SetActive (false);
		AudioController.StopMusic (2);
		yield return StartCoroutine (top_fade.FadeOut (2, 1, 0));
		// Swaps the ring case from its element-1 visual to its element-0 visual before the bottom
		// toolbar returns.
		st07_case_ring [0].SetActive (true);
		st07_case_ring [1].SetActive (false);
		ui.tool.bottom.obj.SetActive (true);
		UpscreenShow ("item_case_03", "upscreen");
		TextShow ("Clear", 0);
		// From here the next back press starts ClearEvent2.
		clear_flg = true;
	}

	IEnumerator ClearEvent2(){
		// PreStageClear is awaited, but StageClear is started without waiting, so this coroutine
		// ends right away.
		yield return StartCoroutine (PreStageClear ());
		StartCoroutine (StageClear ());
	}
}
