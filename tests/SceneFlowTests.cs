using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The four scenes as the host builds them, played through its input lines.</summary>
public class SceneFlowTests : SceneTest
{
	static string Play(params string[] lines)
	{
		string state = Program.State();
		foreach (string line in lines) state = Program.Step(line);
		return state;
	}

	static GameObject Find(string name) { return GameObject.Find(name); }

	static void Load(string scene)
	{
		Engine.scene_builder = Scenes.Build;
		Engine.Load(scene);
	}

	[Fact]
	public void Stage07PlaysFromItsIntroToTheClear()
	{
		Load("Stage07");
		Assert.Equal("Stage07 | text: Intro 0 | items: ", Play("wait 3"));
		Assert.Contains("text: Common 0", Play("GameManager BackBtnAction", "tap St07_Lock", "wait 0.5"));
		Assert.Equal("Stage07 | text: Item 0 | items: item_birdfeed_01", Play("GameManager BackBtnAction", "tap St07_Birdfeed", "tap St07_Record"));
		Assert.Contains("text:  |", Play("GameManager BackBtnAction", "tap Sc07_Birdfeed", "tap St07_Record"));
		Assert.Contains("text: Stage 2", Play("wait 3.5"));
		Assert.True(Find("St07_Bird_01") != null);
		Play("tap St07_Key", "GameManager BackBtnAction", "tap St07_Lock", "wait 1.5", "tap Sc06_Chest_Close", "tap Up_CupBox_01", "GameManager BackBtnAction");
		Assert.Contains("items: item_cup_03", Play("tap Sc06_Chest_Close", "tap Up_CupBox_02", "GameManager BackBtnAction"));
		Assert.True(Find("Sc06_Chest") != null && Find("Up_CupBox_01") == null);

		Play("tap St07_Case", "GameManager InputAction 1", "GameManager InputAction 2", "GameManager InputAction 3", "GameManager InputAction 4", "wait 1.5");
		Assert.Equal("Common 4", Find("TextLabel").GetComponent<UILabel>().text);
		Assert.All(Enumerable.Range(0, 10), i => Assert.True(Find("St07_Input_Btn_" + i).GetComponent<Collider>().enabled));
		Play("GameManager InputAction 0", "GameManager InputAction 7", "GameManager InputAction 1", "GameManager InputAction 3", "wait 1.5");
		Assert.True(Find("St07_Input") == null && Find("St07_Case_Close").GetComponent<Collider>().enabled);

		Play("tap St07_Case_Close", "tap St07_Oil", "GameManager BackBtnAction", "tap St07_Set_Oil", "wait 1.5", "tap St07_Bag_Close", "tap St07_RingCase");
		Assert.Contains("text: Stage 18", Play("GameManager BackBtnAction", "wait 1"));
		Assert.Contains("text: Clear 0", Play("tap St07_Chara", "wait 3"));
		Assert.StartsWith("Result", Play("GameManager BackBtnAction", "wait 12"));
		Assert.True(PlayerPrefs.HasKey("ClearStage7"));
	}

	[Fact]
	public void Stage00ShowsItsIntroTestsItsItemAndMovesOn()
	{
		Load("Stage00");
		Assert.StartsWith("Stage00 | text:  |", Play("wait 0.5", "GameManager BackBtnAction", "wait 2.2"));
		Assert.Contains("text: Intro 0", Play("wait 1"));
		Assert.Contains("text: Common 0", Play("GameManager UseTest", "wait 0.5"));
		Assert.Contains("items: item_dummy_01", Play("GameManager GetTest"));
		Assert.Equal("Stage00 | text: Common 6 | items: ", Play("GameManager UseTest", "wait 0.5"));
		Assert.StartsWith("Stage01", Play("GameManager BackBtnAction", "wait 2.5"));

		Load("Stage00");
		Assert.StartsWith("Result", Play("wait 4", "GameManager ClearTest", "wait 12"));
		Assert.True(PlayerPrefs.HasKey("ClearStage0"));
	}

	[Fact]
	public void SelectOpensClearedStagesAndMovesOnce()
	{
		PlayerPrefs.SetInt("ClearStage1", 1);
		PlayerPrefs.SetInt("ClearStage2", 1);
		Load("Select");
		Play("wait 2");
		Assert.Equal(new[] { true, true, true, false }, new[] { "BtnSelect_01", "BtnSelect_02", "BtnSelect_03", "BtnSelect_04" }.Select(n => Find(n) != null));
		Assert.Equal(new[] { true, true, false }, new[] { "ClearMark_01", "ClearMark_02", "ClearMark_03" }.Select(n => Find(n) != null));
		Assert.Contains("ad: an interstitial would show", Engine.log);
		Play("GameManager BtnSelect BtnSelect_03", "GameManager BtnSelect BtnSelect_01");
		Assert.Single(Engine.log, "sound: btn_tap");
		Assert.StartsWith("Stage03", Play("wait 2.5"));

		PlayerPrefs.SetInt("stselect_showrate", 1);
		Engine.log.Clear();
		Load("Select");
		Assert.StartsWith("Title", Play("wait 2", "GameManager BtnHome", "wait 2.5"));
		Assert.DoesNotContain("ad: an interstitial would show", Engine.log);
	}

	[Fact]
	public void ResultShowsItsPanelThenStarsAndGoesToTitle()
	{
		Load("Result");
		Play("wait 3.9");
		Assert.True(Find("ResultPanel") == null);
		Play("wait 0.2");
		Assert.True(Find("ResultPanel") != null && Engine.log.Contains("music: ed3"));
		Play("GameManager ResultClose", "wait 1.1");
		Assert.True(Find("Star_01") != null && Find("Star_02") != null && Find("ResultPanel") == null);
		Assert.StartsWith("Title", Play("wait 5.1"));
	}
}
