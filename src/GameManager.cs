using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of every scene's manager: holds the scene's UI, room, buttons, items, upper screen and
/// dialogue, turns taps into Gimmic calls and runs the text, view, fade, scene and clear steps.
/// </summary>
public class GameManager : MonoBehaviour
{
	public UISetting ui;
	public ScreenSetting screen;
	public BtnSetting btn;
	public ItemSetting item;
	public UpScreenSetting up_screen;
	//シーンのテキスト
	public List<TextEvent> text_events;

	protected bool clear_flg;
	protected bool intro_flg;
	protected bool ads_limiter;

	private bool event_mode;
	private TextEvent now_event;
	private int now_num;
	// Views of the upper screen in the order they were shown, the last one on top.
	private List<GameObject> shown_views = new List<GameObject>();

	[System.Serializable]
	//UIの各パーツ
	public class UISetting
	{
		public UI_Fade fade;
		public UI_Toolbar tool;
		public UI_Text text;
		public UI_Clear clear;
		public UI_Menu menu;
		public UI_Joint joint;
		public UI_Color color;

		// Nothing else starts these parts.
		public void InitUI()
		{
			fade.Init();
			tool.Init();
			clear.Init();
			menu.Init();
			joint.Init();
			color.Init();
		}
	}

	[System.Serializable]
	//ステージの部屋
	public class ScreenSetting
	{
		public GameObject obj;

		public void InitScreen()
		{
			obj.SetActive(true);
		}
	}

	[System.Serializable]
	//ボタンの制限
	public class BtnSetting
	{
		public bool system_limiter;
		public bool top_limiter;

		public void AllBtnLimiter(bool limit)
		{
			system_limiter = limit;
			top_limiter = limit;
		}
	}

	[System.Serializable]
	//所持アイテム
	public class ItemSetting
	{
		public List<string> item_state;
	}

	[System.Serializable]
	//上画面：子は名前で表示する拡大画面とアイテム画像。配列は[0]が開いた状態、[1]が閉じた状態
	public class UpScreenSetting
	{
		public GameObject obj;
		public GameObject[] sc06_box_open;
		public GameObject[] sc06_chest_open;
		public GameObject[] sc06_drawer_01_open;
		public GameObject[] sc06_drawer_02_open;
		public GameObject[] sc08_storage_open;
	}

	// The stage number comes from the scene's name: "Stage07" gives 7, any other scene -1.
	private void Awake()
	{
		string scene_name = SceneManager.GetActiveScene().name;
		int num;
		GameEngine.stage_num = (scene_name.StartsWith("Stage") && int.TryParse(scene_name.Substring(5), out num)) ? num : -1;
	}

	protected virtual IEnumerator Start()
	{
		ui.InitUI();
		screen.InitScreen();
		yield break;
	}

	private void Update()
	{
		StageUpdate();
	}

	/// <summary>
	/// A tap goes to Gimmic with what the rays hit, unless the buttons are limited or an event
	/// runs; while the text still scrolls, the tap shows it whole instead.
	/// </summary>
	protected virtual void StageUpdate()
	{
		if (!Input.GetMouseButtonDown(0) || btn.system_limiter || event_mode)
		{
			return;
		}
		if (!ui.text.text_completed && now_event != null)
		{
			ui.text.TextSkipShow(ui.text.text_labels, now_event, now_num);
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		Transform obj3d = Physics.Raycast(ray, out hit) ? hit.transform : null;
		RaycastHit2D hit2d = Physics2D.Raycast(ray.origin, ray.direction);
		Transform obj2d = hit2d ? hit2d.transform : null;
		if (obj3d != null || obj2d != null)
		{
			Gimmic(obj3d, obj2d);
		}
	}

	protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
	}

	//タップボタン：テキストを閉じる。ステージ側が ui.text.text_gimmic で処理する
	public virtual void TapBtnAction()
	{
		TextClose();
	}

	//バックボタン：テキストと一番上の画面だけを閉じる
	public virtual void BackBtnAction()
	{
		TextClose();
		if (shown_views.Count > 0)
		{
			shown_views[shown_views.Count - 1].SetActive(false);
			shown_views.RemoveAt(shown_views.Count - 1);
		}
	}

	public virtual void LocationEvent(int screen_num)
	{
	}

	protected void ItemGet(string item_name, bool sound)
	{
		item.item_state.Add(item_name);
		if (sound)
		{
			AudioController.Play("comm_get_01");
		}
	}

	protected void ItemUse(string item_name)
	{
		item.item_state.Remove(item_name);
	}

	/// <summary>
	/// Shows the upper screen's child of that name on top of the views already shown. "upscreen"
	/// plays the open sound, "item" the get sound, "soundoff" none.
	/// </summary>
	protected void UpscreenShow(string view_name, string mode)
	{
		GameObject view = up_screen.obj.transform.Find(view_name).gameObject;
		view.SetActive(true);
		shown_views.Remove(view);
		shown_views.Add(view);
		if (mode == "upscreen")
		{
			AudioController.Play("comm_open_01");
		}
		else if (mode == "item")
		{
			AudioController.Play("comm_item_01");
		}
	}

	protected void UpscreenClose()
	{
		for (int i = 0; i < shown_views.Count; i++)
		{
			shown_views[i].SetActive(false);
		}
		shown_views.Clear();
	}

	/// <summary>
	/// Scrolls entry num of the event into the text frame. The tap button shows when the entry
	/// carries a gimmick tag, else the back button.
	/// </summary>
	protected void TextShow(string event_name, int num)
	{
		now_event = text_events.Find(e => e.event_name == event_name);
		now_num = num;
		ui.tool.bottom.text_frame.SetActive(true);
		StartCoroutine(ui.text.TextScrollShow(ui.text.text_labels, now_event, num));
		ui.tool.ChangeBtnMode("action");
		ui.tool.ChangeBtnAction(string.IsNullOrEmpty(ui.text.text_gimmic) ? "back" : "tap");
	}

	protected void TextClose()
	{
		if (ui.text.coroutine != null)
		{
			ui.text.StopScroll();
		}
		ui.text.text_completed = true;
		ui.text.text_labels.text = string.Empty;
		ui.tool.bottom.text_frame.SetActive(false);
		ui.tool.ChangeBtnMode("move");
	}

	// While on, taps reach no Gimmic.
	protected void EventMode(bool mode)
	{
		event_mode = mode;
	}

	protected void ScreenActive(bool active)
	{
		screen.obj.SetActive(active);
	}

	public void Sc06_Open_Chest(bool open, bool sound = true)
	{
		OpenClose(up_screen.sc06_chest_open, open, sound);
	}

	public void Sc06_Open_Drawer_01(bool open, bool sound = true)
	{
		OpenClose(up_screen.sc06_drawer_01_open, open, sound);
	}

	public void Sc06_Open_Drawer_02(bool open, bool sound = true)
	{
		OpenClose(up_screen.sc06_drawer_02_open, open, sound);
	}

	public void Sc06_Open_Box(bool open, bool sound = true)
	{
		OpenClose(up_screen.sc06_box_open, open, sound);
	}

	public void Sc08_Open_Storage(bool open, bool sound = true)
	{
		OpenClose(up_screen.sc08_storage_open, open, sound);
	}

	private void OpenClose(GameObject[] pair, bool open, bool sound)
	{
		if (sound)
		{
			AudioController.Play("comm_open_01");
		}
		pair[0].SetActive(open);
		pair[1].SetActive(!open);
	}

	/// <summary>
	/// "in" shows the top and bottom bars and fades them in over time; "out" fades them out,
	/// then hides them.
	/// </summary>
	protected IEnumerator ToolbarFade(string mode, float time)
	{
		UI_Fade top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
		UI_Fade bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();
		if (mode == "in")
		{
			ui.tool.top.obj.SetActive(true);
			ui.tool.bottom.obj.SetActive(true);
			StartCoroutine(top_fade.FadeIn(time, 0f, 1f));
			yield return StartCoroutine(bottom_fade.FadeIn(time, 0f, 1f));
		}
		else if (mode == "out")
		{
			StartCoroutine(top_fade.FadeOut(time, 1f, 0f));
			yield return StartCoroutine(bottom_fade.FadeOut(time, 1f, 0f));
			ui.tool.top.obj.SetActive(false);
			ui.tool.bottom.obj.SetActive(false);
		}
	}

	protected IEnumerator SceneMove(string scene_name, IEnumerator fade)
	{
		yield return StartCoroutine(fade);
		SceneManager.LoadScene(scene_name);
	}

	protected IEnumerator PreStageClear()
	{
		TextClose();
		UpscreenClose();
		yield return StartCoroutine(ToolbarFade("out", 0.5f));
	}

	// The saved key is the one SelectManager reads to open the next stage.
	protected IEnumerator StageClear()
	{
		PlayerPrefs.SetInt("ClearStage" + GameEngine.stage_num, 1);
		yield return StartCoroutine(ui.clear.ClearShow());
		yield return StartCoroutine(ui.clear.ClearHide_A());
		yield return StartCoroutine(ui.clear.ClearHide_B());
		yield return StartCoroutine(SceneMove("Result", ui.fade.FadeIn(2, 0, 1)));
	}
}
