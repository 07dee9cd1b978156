/*
 * Tests game scripts against a simulated engine. Each test loads the "Battle" level or points the
 * persistent data path at a temporary folder, then attaches script components to new GameObjects.
 * Lifecycle messages such as Start, Awake and OnEnable are sent by hand before time is advanced
 * with Engine.Step. The tests then record emitter or collider state frame by frame, read back the
 * log file, or compare table entries at fixed indices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests {
	[Fact]
	public void HitBurstEmitsUntilMoreThanATenthOfASecondHasPassed () {
		Application.LoadLevel("Battle");
		GameObject hit = new GameObject("hit");
		ParticleEmitter emitter = hit.AddComponent<ParticleEmitter>();
		Pt_hit pt = hit.AddComponent<Pt_hit>();
		// Start is sent by hand, so the emitter must be off before ParticleOn is called.
		hit.SendMessage("Start");
		Assert.False(emitter.emit);

		pt.ParticleOn();
		List<bool> emitting = new List<bool>();
		// With 0.05 s steps, emission is expected to be on for the first three steps and off from
		// the fourth onward.
		for (int frame = 0; frame < 5; frame++) {
			Engine.Step(0.05f);
			emitting.Add(emitter.emit);
		}
		Assert.Equal(new[] { true, true, true, false, false }, emitting);
	}

	[Fact]
	public void RepeatDamageReenablesTheColliderUntilCancelled () {
		Application.LoadLevel("Battle");
		GameObject trap = new GameObject("trap");
		Collider collider = trap.AddComponent<Collider>();
		RepeatDamage damage = trap.AddComponent<RepeatDamage>();
		trap.SendMessage("Awake");
		// The collider is cleared before OnEnable and after every step, so each recorded frame is
		// one the script itself re-enabled.
		collider.enabled = false;
		trap.SendMessage("OnEnable");

		List<int> hits = new List<int>();
		for (int frame = 1; frame <= 10; frame++) {
			Engine.Step(0.1f);
			if (collider.enabled) hits.Add(frame);
			collider.enabled = false;
		}
		// At 0.1 s per step, the first hit comes at frame 5 and then every second frame after it.
		Assert.Equal(new[] { 5, 7, 9 }, hits);

		damage.DamageCancel();
		for (int frame = 0; frame < 5; frame++) Engine.Step(0.1f);
		Assert.False(collider.enabled);

		// Pooled: disabled and re-enabled without DamageCancel, the timing starts afresh.
		Application.LoadLevel("Battle");
		damage.repeatdelay = 0.5f;
		trap.SendMessage("OnEnable");
		Engine.Step(0.25f);
		// The second OnEnable comes 0.25 s after the first, and hits are then expected every 0.5 s
		// counted from it, so the first timer must not carry over.
		trap.SendMessage("OnEnable");
		hits.Clear();
		for (int frame = 1; frame <= 6; frame++) {
			Engine.Step(0.25f);
			if (collider.enabled) hits.Add(frame);
			collider.enabled = false;
		}
		Assert.Equal(new[] { 2, 4, 6 }, hits);
	}

	[Fact]
	public void PurchaseLogAppendsTimestampedEntriesInOrder () {
		// A unique folder keeps each run from reading an older log file.
		string dir = Path.Combine(Path.GetTempPath(), "purchaselog-test-" + Guid.NewGuid());
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		string file = Path.Combine(dir, "purchaselog.txt");

		PurchaseLog.LogOn("jade 100");
		PurchaseLog.LogOn("jade 500");
		string log = File.ReadAllText(file);
		string[] lines = log.Split('\n');
		// Each entry line starts with two tabs, and the line just before it must parse as a date.
		int first = Array.FindIndex(lines, l => l.StartsWith("\t\tjade 100"));
		int second = Array.FindIndex(lines, l => l.StartsWith("\t\tjade 500"));
		Assert.True(first > 0 && second > first);
		Assert.True(DateTime.TryParse(lines[first - 1], out _));
		Assert.True(DateTime.TryParse(lines[second - 1], out _));

		PurchaseLog.FileCreat();
		// FileCreat on an existing file is expected to add "\r\n" and a newline while keeping the
		// earlier entries.
		Assert.Equal(log + "\r\n" + Environment.NewLine, File.ReadAllText(file));
		Directory.Delete(dir, true);
	}

	[Fact]
	public void UiTextsKeepTheSameEntryInBothLanguages () {
		// Row 0 holds the English text and row 1 the Korean text, at the same column.
		Assert.Equal("Rankings", Language.intxt[0, 191]);
		Assert.Equal("랭킹", Language.intxt[1, 191]);
		Assert.Equal("Random", Language.intxt[0, 382]);
		Assert.Equal("랜덤", Language.intxt[1, 382]);
		Assert.Equal("Choose the slot to change.", Language.intxt[0, 394]);
		Assert.Equal("변경할 슬롯을 선택하세요.", Language.intxt[1, 394]);
	}

	[Fact]
	public void StoryLinesKeepTheSameLineInBothLanguages () {
		// txt_scene belongs to a component instance, so the test builds one on a GameObject.
		Language_Scenario scenario = new GameObject("story").AddComponent<Language_Scenario>();
		Assert.Equal("I guess.", scenario.txt_scene[0, 5]);
		Assert.Equal("그러게.", scenario.txt_scene[1, 5]);
	}
}
