/*
 * Runs RankingManager the way the engine would and checks what its OnGUI passes draw, found by
 * kind and by x on the 480-wide grid. Open loads a level, which clears the scene, then resets
 * saved settings and the service, seeds the three members and builds the board with Awake and
 * Start. Frame copies one pass's records before the step clears them. A press set before Frame is
 * seen by that pass and clicks only once; it stays held until Release.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// RankingManager as the engine runs it: SendMessage, frame steps, OnGUI passes and presses, with
// the HSP stand-in holding Ann (KR, 300, signed in), Bob (US, 500) and Cid (KR, 100).
public class RankingTests {
	private GameObject board;
	private RankingManager ranking;
	private GameObject ui;

	private void Open (string _level, int _language, int _keys) {
		// Loaded first, since loading clears the scene; the size is set back because the drag test
		// changes it.
		Application.LoadLevel(_level);
		Screen.width = 960;
		Screen.height = 640;
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("language", _language);
		PlayerPrefs.SetInt("n10", _keys);
		HSPService.Reset();
		string[] names = { "Ann", "Bob", "Cid" };
		string[] nationalities = { "KR", "US", "KR" };
		int[] scores = { 300, 500, 100 };
		// Each member signs in to report, since scores are filed under the signed-in member; Ann
		// signs in last, as the viewer.
		for (int i = 0; i < names.Length; i++) {
			HSPService.AddMember(i + 1, names[i], nationalities[i], Avatar(names[i]));
			HSPService.SignIn(i + 1);
			HSPRanking.ReportRankingScore(scores[i], 1, string.Empty, null);
		}
		HSPService.SignIn(1);

		if (_level == "Map") {
			ui = new GameObject("ui") { tag = "ui" };
			ui.AddComponent<UI_map>();
		}
		board = new GameObject("ranking");
		ranking = board.AddComponent<RankingManager>();
		ranking.bg_title = new Texture2D { name = "bg_title" };
		ranking.bg_title_me = new Texture2D { name = "bg_title_me" };
		board.SendMessage("Awake");
		board.SendMessage("Start");
	}

	// A blank placeholder image.
	private static string Avatar (string _name) {
		// One file a member, so each row's avatar URL differs; the empty file still yields a
		// texture named by its URL.
		string file = Path.Combine(Path.GetTempPath(), "avatar-" + _name + ".png");
		File.WriteAllBytes(file, new byte[0]);
		return new Uri(file).AbsoluteUri;
	}

	// One OnGUI pass, then a frame; what the pass drew.
	private List<(string kind, Rect rect, string text)> Frame () {
		board.SendMessage("OnGUI");
		List<(string kind, Rect rect, string text)> drawn = new List<(string kind, Rect rect, string text)>(Engine.drawn);
		Engine.Step(0.02f);
		return drawn;
	}

	// The texts of what was drawn of a kind at x, in the scripts' 480-wide grid.
	private static string[] Texts (List<(string kind, Rect rect, string text)> _drawn, string _kind, float _x) {
		return _drawn.Where(d => d.kind == _kind && d.rect.x == _x * 2).Select(d => d.text).ToArray();
	}

	[Fact]
	public void BoardDrawsTheRankingHighToLowWithTheSignedInRowAndTotals () {
		Open("Title", 0, 0);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		ranking.RankingOn();
		List<(string kind, Rect rect, string text)> drawn = Frame();

		// Global scope, high to low: Bob 500, Ann 300, Cid 100, so Ann's grade is 2 and hers is
		// the row at index 1.
		Assert.Equal(new[] { "Bob", "Ann", "Cid" }, Texts(drawn, "Label", 78));
		Assert.Equal(new[] { "500", "300", "100" }, Texts(drawn, "Label", 180));
		Assert.Equal(new[] { Avatar("Bob"), Avatar("Ann"), Avatar("Cid") }, Texts(drawn, "DrawTexture", 40));
		string[] rows = Texts(drawn, "DrawTexture", 12);
		Assert.Equal(30, rows.Length);
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 30).Where(i => rows[i] == "bg_title_me"));
		Assert.Equal(new[] { "(Rankings 2)" }, Texts(drawn, "Label", 132));
		Assert.Equal(new[] { "Score 300" }, Texts(drawn, "Label", 266));

		Open("Title", 1, 0);
		// Only the labels are checked, after one step, where the first part waits two steps before
		// checking avatars as well.
		Engine.Step(0.02f);
		ranking.RankingOn();
		drawn = Frame();
		Assert.Equal(new[] { "(랭킹 2)" }, Texts(drawn, "Label", 132));
		Assert.Equal(new[] { "점수 300" }, Texts(drawn, "Label", 266));
	}

	[Fact]
	public void ScopeTogglesReloadTheBoardForTheirScope () {
		Open("Title", 0, 0);
		ranking.RankingOn();
		// Before the service answers the board is loading and the toggles are disabled.
		Engine.Press(300, 140);
		List<(string kind, Rect rect, string text)> drawn = Frame();
		Engine.Release();
		Assert.Equal(new[] { "Bringing info." }, Texts(drawn, "Label", 112));
		Assert.Equal(new[] { "Bob", "Ann", "Cid" }, Texts(Frame(), "Label", 78));

		// The toggle at grid x 118 is expected to narrow the board to Ann's nationality, KR: Ann
		// 300 then Cid 100, so her grade becomes 1. The reload's answers arrive in the step of the
		// pass that took the press.
		Engine.Press(300, 140);
		Assert.Contains("All Rankings", Texts(Frame(), "Button", 118));
		Engine.Release();
		drawn = Frame();
		Assert.Equal(new[] { "Ann", "Cid" }, Texts(drawn, "Label", 78));
		Assert.Equal(new[] { "(Rankings 1)" }, Texts(drawn, "Label", 132));

		Engine.Press(600, 140);
		Assert.Contains("Friend Rankings", Texts(Frame(), "Button", 232));
		Engine.Release();
		Assert.Equal(new[] { "Bob", "Ann", "Cid" }, Texts(Frame(), "Label", 78));
	}

	[Fact]
	public void DragInsideTheListScrollsByTheDragInDesignUnits () {
		Open("Title", 0, 0);
		// Twice 960x640, so a drag of 200 pixels is expected to scroll by 100 in the space of the
		// drawn rects.
		Screen.width = 1920;
		Screen.height = 1280;
		Engine.Step(0.02f);
		ranking.RankingOn();

		Engine.Press(100, 100);
		Frame();
		Engine.Move(100, 0);
		Assert.Equal(new[] { "0,0" }, Texts(Frame(), "ScrollView", 112));
		Engine.Release();

		// Held across the Frame's step, which ends the click but not the hold, so the Move
		// continues the same drag.
		Engine.Press(900, 800);
		Frame();
		Engine.Move(900, 600);
		Assert.Equal(new[] { "0,100" }, Texts(Frame(), "ScrollView", 112));
		Engine.Release();
	}

	[Fact]
	public void ReportedBestScoreShowsOnTheNextLoad () {
		Open("Title", 0, 0);
		Engine.Step(0.02f);
		// The first load was answered at the step above, so S_LoadRanking(0) queries again; Ann's
		// 600 is then expected above Bob's 500 with grade 1.
		ranking.RankUp(600);
		ranking.S_LoadRanking(0);
		Engine.Step(0.02f);
		ranking.RankingOn();
		List<(string kind, Rect rect, string text)> drawn = Frame();

		Assert.Equal(new[] { "Ann", "Bob", "Cid" }, Texts(drawn, "Label", 78));
		Assert.Equal("bg_title_me", Texts(drawn, "DrawTexture", 12)[0]);
		Assert.Equal(new[] { "(Rankings 1)" }, Texts(drawn, "Label", 132));
		Assert.Equal(new[] { "Score 600" }, Texts(drawn, "Label", 266));
	}

	[Fact]
	public void MapBoardHidesTheMapUiUntilBack () {
		Open("Map", 0, 0);
		Assert.False(ui.active);
		Engine.Step(0.02f);
		ranking.RankingOn();
		Assert.NotEmpty(Frame());

		// A press near the top right corner is expected to close the board and show the ui again;
		// the next pass then draws nothing.
		Engine.Press(900, 60);
		Frame();
		Engine.Release();
		Assert.True(ui.active);
		Assert.Empty(Frame());
	}

	[Fact]
	public void CaveStartSpendsAKeyAndLeavesForBattleOnlyWithAKey () {
		Open("Map", 0, 2);
		Engine.Step(0.02f);
		ranking.RankingOn();
		Assert.Contains("Enter the Cave of Seals", Texts(Frame(), "Button", 112));
		// Shown again, so that BattleStart is seen hiding it.
		ui.active = true;
		Engine.Press(480, 550);
		Frame();
		Engine.Release();
		Assert.Equal(1, PlayerPrefs.GetInt("n10"));
		Assert.Equal(1, PlayerPrefs.GetInt("caveplay"));
		// The ui object stays readable after the level load, which drops it from the scene without
		// touching its active flag.
		Assert.False(ui.active);
		Assert.Equal("Loading2", Application.loadedLevelName);

		// With no key the board is expected to show a Box message in place of the start button.
		Open("Map", 0, 0);
		Engine.Step(0.02f);
		ranking.RankingOn();
		List<(string kind, Rect rect, string text)> drawn = Frame();
		Assert.Equal(new[] { "You need the key to enter this dungeon." }, Texts(drawn, "Box", 112));
		Assert.DoesNotContain(drawn, d => d.kind == "Button" && d.text == "Enter the Cave of Seals");
	}
}
