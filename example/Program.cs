// The start: a console program that plays the Unity engine's part for every script, with the
// stand-ins in stubs/. Its one argument is the language: 0 English (default), 1 Korean.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main (string[] _args) {
		// The argument picks the row of Language.intxt used for the printed button texts; no
		// argument means 0, and int.Parse throws on one that is not a number.
		int language = _args.Length > 0 ? int.Parse(_args[0]) : 0;
		Screen.width = 960;
		Screen.height = 640;
		// A folder under the temp directory holds the avatar file and the purchase log;
		// CreateDirectory does nothing when it already exists.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ranking-example");
		Directory.CreateDirectory(Application.persistentDataPath);
		PlayerPrefs.SetInt("language", language);

		// The service's members, each with a blank placeholder avatar; Ann is signed in.
		string avatar = Path.Combine(Application.persistentDataPath, "avatar.png");
		// An empty file still counts as downloaded: WWW gives a texture named by its URL whenever
		// the read succeeds, so each member's row gets an avatar record.
		File.WriteAllBytes(avatar, new byte[0]);
		string[] names = { "Ann", "Bob", "Cid", "Dan" };
		string[] nationalities = { "KR", "US", "KR", "US" };
		int[] scores = { 0, 5200, 3100, 4700 };
		// Each member signs in before reporting, because ReportRankingScore files the score under
		// the signed-in member. Ann's 0 is skipped, so she starts with no entry in ranking 1.
		for (int i = 0; i < names.Length; i++) {
			HSPService.AddMember(i + 1, names[i], nationalities[i], new Uri(avatar).AbsoluteUri);
			HSPService.SignIn(i + 1);
			if (scores[i] > 0) HSPRanking.ReportRankingScore(scores[i], 1, string.Empty, null);
		}
		// Signed in last, Ann is the member whose score comes back as the viewer's and whose
		// nationality the NATIONALITY scope uses.
		HSPService.SignIn(1);

		Console.WriteLine("== Ranking board on the Map (signed in: Ann, KR)");
		// Loading clears the scene, pending calls and answers, so every object is built after it;
		// the service's members and scores are kept.
		Application.LoadLevel("Map");
		GameObject ui = new GameObject("ui") { tag = "ui" };
		ui.AddComponent<UI_map>();
		GameObject board = new GameObject("ranking");
		RankingManager ranking = board.AddComponent<RankingManager>();
		ranking.bg_ranking = Blank("bg_ranking");
		ranking.bg_title = Blank("bg_title");
		ranking.bg_title_me = Blank("bg_title_me");
		ranking.icon_key = Blank("icon_key");
		ranking.toggle_active = Blank("toggle_active");
		ranking.bt_empty = new GUIStyle();
		ranking.bt_start = new GUIStyle();
		ranking.bt_back = new GUIStyle();
		ranking.basicSkin = new GUISkin();
		PlayerPrefs.SetInt("n10", 2);
		board.SendMessage("Awake");
		board.SendMessage("Start");
		ranking.RankUp(4900);
		Console.WriteLine("RankUp(4900) by Ann");
		// Answers posted while a step delivers answers arrive in that same step, since its loop
		// runs until the queue is empty; a coroutine started during a step first resumes on the
		// next.
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		ranking.RankingOn();
		List<(string kind, Rect rect, string text)> drawn = Pass(board);
		PrintBoard(drawn);

		Console.WriteLine("-- click \"" + Language.intxt[language, 193] + "\"");
		Click(board, drawn, Language.intxt[language, 193]);
		Engine.Step(0.02f);
		drawn = Pass(board);
		PrintBoard(drawn);

		Console.WriteLine("-- click \"" + Language.intxt[language, 88] + "\"");
		Click(board, drawn, Language.intxt[language, 88]);
		Console.WriteLine("n10 " + PlayerPrefs.GetInt("n10") + ", caveplay " + PlayerPrefs.GetInt("caveplay") + ", map ui shown " + ui.active + ", level loaded " + Application.loadedLevelName);

		Console.WriteLine();
		Console.WriteLine("== Hit burst and repeating damage, frames of 0.1 s (DamageCancel after 1.0 s)");
		GameObject hit = new GameObject("hit");
		ParticleEmitter emitter = hit.AddComponent<ParticleEmitter>();
		Pt_hit pt = hit.AddComponent<Pt_hit>();
		GameObject trap = new GameObject("trap");
		Collider collider = trap.AddComponent<Collider>();
		RepeatDamage damage = trap.AddComponent<RepeatDamage>();
		hit.SendMessage("Start");
		trap.SendMessage("Awake");
		collider.enabled = false;
		pt.ParticleOn();
		trap.SendMessage("OnEnable");
		for (int frame = 1; frame <= 12; frame++) {
			// Due InvokeRepeating calls fire inside the step in time order, several times in one
			// step when their rate is under 0.1 s.
			Engine.Step(0.1f);
			Console.WriteLine("t " + (frame / 10f).ToString("0.0") + "  emitting " + emitter.emit + "  collider enabled " + collider.enabled);
			// Each hit disables the collider until RepeatDamage enables it again.
			collider.enabled = false;
			// Cancelled after the tenth step, at 1.0 s, so the last two lines show the state after
			// the cancel.
			if (frame == 10) damage.DamageCancel();
		}

		Console.WriteLine();
		Console.WriteLine("== Purchase log");
		string log = Path.Combine(Application.persistentDataPath, "purchaselog.txt");
		// File.Delete does nothing when the file is missing; deleting first keeps the printout to
		// what the two LogOn calls write.
		File.Delete(log);
		PurchaseLog.LogOn("jade 100");
		PurchaseLog.LogOn("jade 500");
		Console.Write(File.ReadAllText(log));

		Console.WriteLine("== Story line 1");
		Language_Scenario scenario = new GameObject("story").AddComponent<Language_Scenario>();
		Console.WriteLine(scenario.txt_scene[language, 1]);
	}

	// A blank placeholder texture.
	private static Texture2D Blank (string _name) {
		return new Texture2D { name = _name };
	}

	// One OnGUI pass, then a frame; what the pass drew.
	private static List<(string kind, Rect rect, string text)> Pass (GameObject _board) {
		_board.SendMessage("OnGUI");
		// Copied before the step, because Engine.Step clears Engine.drawn.
		List<(string kind, Rect rect, string text)> drawn = new List<(string kind, Rect rect, string text)>(Engine.drawn);
		Engine.Step(0.02f);
		return drawn;
	}

	// A press on the middle of the button drawn with the text, through one pass.
	private static void Click (GameObject _board, List<(string kind, Rect rect, string text)> _drawn, string _text) {
		// First throws when no button with that text was drawn. The rect is in GUI.matrix space
		// but pressed as screen pixels; the two agree only while GUI.matrix neither scales nor
		// moves.
		Rect r = _drawn.First(d => d.kind == "Button" && d.text == _text).rect;
		// The click is taken by the first GUI.Button under it during the pass; the pass's step
		// ends the click, and Release ends the hold.
		Engine.Press(r.x + r.width / 2, r.y + r.height / 2);
		Pass(_board);
		Engine.Release();
	}

	// The rows with a name (rank, avatar, nickname, score; ">" marks the signed-in row), then the
	// labels under the list.
	private static void PrintBoard (List<(string kind, Rect rect, string text)> _drawn) {
		// Row i sits at grid y i*36; for row 2 the name label is sought at grid (78, 80), recorded
		// at (156, 160).
		for (int i = 0; i < 30; i++) {
			string name = Find(_drawn, "Label", 78, i * 36 + 8);
			if (name == null) continue;
			string me = Find(_drawn, "DrawTexture", 12, i * 36) == "bg_title_me" ? ">" : " ";
			string avatar = Find(_drawn, "DrawTexture", 40, i * 36 + 2);
			Console.WriteLine(me + Find(_drawn, "Label", 8, i * 36 + 8).PadLeft(3) + "  " + (avatar == null ? "no avatar" : Path.GetFileName(avatar)) + "  " + name.PadRight(4) + Find(_drawn, "Label", 180, i * 36 + 8).PadLeft(6));
		}
		// Record x 264 and 532 are grid x 132 and 266, where the tests find the ranking and score
		// labels.
		Console.WriteLine(string.Join("   ", _drawn.Where(d => d.kind == "Label" && (d.rect.x == 264 || d.rect.x == 532)).Select(d => d.text)));
	}

	private static string Find (List<(string kind, Rect rect, string text)> _drawn, string _kind, float _x, float _y) {
		// Grid figures are doubled to match Crypto.Rect2; whole numbers double exactly, so float
		// equality holds.
		return _drawn.Where(d => d.kind == _kind && d.rect.x == _x * 2 && d.rect.y == _y * 2).Select(d => d.text).FirstOrDefault();
	}
}
