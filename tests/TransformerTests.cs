/*
 * Tests the keyframe timers Transformer_Scalar and Transformer_Scalar3 and the ArchGenerator arc
 * by calling Update with fixed time steps and checking value, position, elapsed time and
 * callbacks. Each test adds events, sets callbacks, then starts with OnPlay or OnStart before
 * calling Update. Update before the start does nothing, OnPause freezes time, and OnStop rewinds
 * to zero so the next start replays. The keyframe callback gets the index and event of each key
 * passed, in order, and the completion callback gets the last event once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The keyframe timers and tweens (issue 7): through ArchGenerator, a first-commit user that
// pauses, resumes and replays them, then the rules one by one.
public class TransformerTests
{
	[Fact]
	public void ArchGenerator_FlightPausesResumesEndsOnceAndReplays()
	{
		// Arc from the origin to x 10 with height factor 0.5; the halfway check after 1 second
		// shows the duration is 2 seconds.
		ArchGenerator arch = new ArchGenerator(Vector3.zero, new Vector3(10f, 0f, 0f), 0.5f, ArchGenerator.eCalculateType.eCalculate_Time, 2f);
		int done = 0;
		arch.SetCallback(a => done++);
		arch.OnStart();

		arch.Update(1f);					// half way: x 5, top of the arc (0.5 * 10)
		Assert.Equal(5f, arch.GetCurrPos().x, 3);
		Assert.Equal(5f, arch.GetCurrPos().y, 3);

		arch.OnPause();
		arch.Update(5f);
		Assert.Equal(5f, arch.GetCurrPos().x, 3);

		arch.OnStart();						// resumes, does not reload
		arch.Update(0.5f);
		Assert.Equal(7.5f, arch.GetCurrPos().x, 3);
		Assert.Equal(0, done);
		// These two steps bring the total to 1 + 0.5 + 0.5 = 2 seconds, which ends the flight, and
		// the extra second after the end does not fire the callback again.
		arch.Update(0.5f);
		arch.Update(1f);
		Assert.Equal(1, done);
		Assert.Equal(10f, arch.GetCurrPos().x, 3);
		Assert.Equal(0f, arch.GetCurrPos().y, 3);

		// OnStop followed by OnStart replays from the origin, so after 1 second x is back at 5.
		arch.OnStop();
		arch.OnStart();
		arch.Update(1f);
		Assert.Equal(5f, arch.GetCurrPos().x, 3);
	}

	[Fact]
	public void EqualTimesJump_AndEveryKeyframeIsReportedInOrder()
	{
		// GameEvent_BodySize's steps from 1 to 0.4.
		Transformer_Scalar scale = new Transformer_Scalar(1f);
		// Each pair is (time, value); two keys at the same time make a jump, such as 1 to 0.8 at
		// 0.2, rather than a slope.
		float[,] keys = { { 0f, 1f }, { 0.2f, 1f }, { 0.2f, 0.8f }, { 0.4f, 0.8f }, { 0.4f, 0.6f }, { 0.6f, 0.6f }, { 0.6f, 0.4f } };
		for (int i = 0; i < keys.GetLength(0); i++)
		{
			scale.AddEvent(new TransformerEvent_Scalar(keys[i, 0], keys[i, 1]));
		}
		List<int> passed = new List<int>();
		int completed = 0;
		scale.SetCallback((index, ev) => passed.Add(index), ev => completed++);

		scale.Update(1f);					// not playing yet
		Assert.Equal(0f, scale.GetCurTime());
		Assert.Empty(passed);

		scale.OnPlay();
		scale.Update(0.1f);
		Assert.Equal(1f, scale.GetCurScalar(), 4);
		// At t = 0.2, keys 0, 1 and 2 are all passed in one update, and the value is the later
		// key's 0.8.
		scale.Update(0.1f);
		Assert.Equal(0.8f, scale.GetCurScalar(), 4);
		Assert.Equal(new[] { 0, 1, 2 }, passed);
		// At t = 0.5, the timer sits between (0.4, 0.6) and (0.6, 0.6), so it holds 0.6 flat.
		scale.Update(0.3f);
		Assert.Equal(0.6f, scale.GetCurScalar(), 4);
		Assert.Equal(0, completed);
		// At t = 0.9, the timer is past the last key at 0.6, so it holds 0.4 and completion has
		// fired once.
		scale.Update(0.2f);
		scale.Update(0.2f);
		Assert.Equal(0.4f, scale.GetCurScalar(), 4);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6 }, passed);
		Assert.Equal(1, completed);
	}

	[Fact]
	public void Scalar3_InitBeforeFirstKey_LinearBetween_LastEventHandedToCompletion()
	{
		Vector3 a = new Vector3(0f, 0f, 10f), b = new Vector3(4f, 0f, 30f);
		Transformer_Scalar3 move = new Transformer_Scalar3(Vector3.one);
		// The third argument is a payload kept in the event's _object and handed back through the
		// callbacks.
		move.AddEvent(new TransformerEvent_Scalar3(1f, a, true));
		move.AddEvent(new TransformerEvent_Scalar3(3f, b, 4));
		List<object> payloads = new List<object>();
		TransformerEvent last = null;
		move.SetCallback((index, ev) => payloads.Add(ev._object), ev => last = ev);
		move.OnPlay();

		move.Update(0.5f);					// half way from the initial value (time 0) to a
		// The initial value (1,1,1) acts as a key at time 0, so at t = 0.5 the result is halfway
		// to a: (0.5, 0.5, 5.5).
		Assert.Equal(new Vector3(0.5f, 0.5f, 5.5f), move.GetCurScalar3());
		// At t = 2, the result is halfway from a (0,0,10) to b (4,0,30), giving x 2 and z 20.
		move.Update(1.5f);					// t = 2, half way from a to b
		Assert.Equal(2f, move.GetCurScalar3().x, 4);
		Assert.Equal(20f, move.GetCurScalar3().z, 4);
		Assert.Null(last);
		// At t = 4, past the last key at 3, the value stays at b. Both payloads have been reported
		// in order, and the completion callback holds the last event.
		move.Update(2f);
		Assert.Equal(b, move.GetCurScalar3());
		Assert.Equal(new object[] { true, 4 }, payloads);
		Assert.Equal(4, (int)last._object);
	}

	[Fact]
	public void Delay_PauseKeepsTime_StopRewindsForReplay_TimeGrowsWithoutKeys()
	{
		// The plain delay (GUI_Logo, GUI_GameOver...) and GUI_Continue's stop-then-play restart.
		Transformer_Scalar delay = new Transformer_Scalar(0f);
		delay.AddEvent(new TransformerEvent_Scalar(1f, 0f));
		int fired = 0;
		// A null keyframe callback is accepted when only completion matters.
		delay.SetCallback(null, ev => fired++);
		delay.OnPlay();
		delay.Update(0.6f);
		delay.OnPause();
		delay.Update(5f);
		Assert.Equal(0.6f, delay.GetCurTime(), 4);
		delay.OnPlay();
		delay.Update(0.4f);
		// Time reaches 1 after the 0.4 step; the further second does not fire completion a second
		// time.
		delay.Update(1f);
		Assert.Equal(1, fired);

		delay.OnStop();
		Assert.Equal(0f, delay.GetCurTime());
		delay.OnPlay();
		delay.Update(0.5f);
		Assert.Equal(1, fired);
		delay.Update(0.5f);
		Assert.Equal(2, fired);

		// GameMode_Endless's play time has no keys and still counts.
		Transformer_Scalar playTime = new Transformer_Scalar(0f);
		playTime.OnPlay();
		// With no keys, elapsed time still sums: 2 + 3 = 5.
		playTime.Update(2f);
		playTime.Update(3f);
		Assert.Equal(5f, playTime.GetCurTime(), 4);
	}
}
