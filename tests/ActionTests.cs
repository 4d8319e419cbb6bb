/*
 * Runs chains of action components against a target object and checks, step by step, where the
 * target is and how often callbacks have fired. Each action is added to a separate holder object
 * and configured with its actionWith call. Containers such as CSequence, CSpawnAction and CRepeat
 * take parts that are already configured, and only the outermost one gets runAction. Each test
 * starts from Engine.Clear and advances time only through Engine.Step.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ActionTests
	{
		/// <summary>
		/// The component lives on the holder, not on the target, which is only the object it moves.
		/// The action is returned configured but not run, so a container can take it as a part.
		/// </summary>
		static CMoveTo MoveTo(GameObject holder, GameObject target, Vector3 pos, float duration)
		{
			CMoveTo lMove = holder.AddComponent<CMoveTo>();
			lMove.actionWith(target, pos, duration);
			return lMove;
		}

		static CCallFunc CallFunc(GameObject holder, CCallFunc.CallBack callBack)
		{
			CCallFunc lCall = holder.AddComponent<CCallFunc>();
			lCall.actionWithCallBack(callBack);
			return lCall;
		}

		[Fact]
		public void SequenceRunsPartsInOrderThenCallsBack()
		{
			Engine.Clear();
			GameObject lTarget = new GameObject("Target");
			GameObject lHolder = new GameObject("Actions");
			int liCalls = 0;
			CSequence lSequence = lHolder.AddComponent<CSequence>();
			// Two moves of 1 s each, then the callback, and the second move starts from wherever
			// the first one ended.
			lSequence.actionWithActions(MoveTo(lHolder, lTarget, new Vector3(2, 0, 0), 1),
				MoveTo(lHolder, lTarget, new Vector3(2, 2, 0), 1),
				CallFunc(lHolder, () => liCalls++));
			lSequence.runAction();

			// Moves interpolate linearly from the target's position at their start. After 0.5 s of
			// the 1 s move to (2,0,0) the target is at (1,0,0), and 0.5 s into the second leg it
			// is at (2,1,0).
			Engine.Step(0.5f);
			Assert.Equal(new Vector3(1, 0, 0), lTarget.transform.position);
			Engine.Step(0.5f);
			Assert.Equal(new Vector3(2, 0, 0), lTarget.transform.position);
			Engine.Step(0.5f);
			Assert.Equal(new Vector3(2, 1, 0), lTarget.transform.position);
			Assert.Equal(0, liCalls);
			// The callback fires once, when the last move completes at 2 s, and never again in
			// later steps.
			Engine.Step(0.5f);
			Assert.Equal(new Vector3(2, 2, 0), lTarget.transform.position);
			Assert.Equal(1, liCalls);
			Engine.Step(0.5f);
			Assert.Equal(1, liCalls);
		}

		[Fact]
		public void SpawnEndsWithItsLongestPart()
		{
			Engine.Clear();
			GameObject lTarget = new GameObject("Target");
			GameObject lHolder = new GameObject("Actions");
			int liCalls = 0;
			CScaleTo lScale = lHolder.AddComponent<CScaleTo>();
			// Scales to 3 over 2 s from a Vector2, so z stays at 1. At 0.5 s the scale is a
			// quarter of the way, and x and y are 1 + 0.25 × 2 = 1.5.
			lScale.actionWith(lTarget, new Vector2(3, 3), 2);
			CSpawnAction lSpawn = lHolder.AddComponent<CSpawnAction>();
			lSpawn.actionWithActions(MoveTo(lHolder, lTarget, new Vector3(1, 0, 0), 1), lScale);
			CSequence lSequence = lHolder.AddComponent<CSequence>();
			lSequence.actionWithActions(lSpawn, CallFunc(lHolder, () => liCalls++));
			lSequence.runAction();

			Engine.Step(0.5f);
			Assert.Equal(new Vector3(0.5f, 0, 0), lTarget.transform.position);
			Assert.Equal(new Vector3(1.5f, 1.5f, 1), lTarget.transform.localScale);
			Engine.Step(0.5f);
			// By 1.5 s the 1 s move is done, but the spawn lasts as long as the 2 s scale, so the
			// callback has not fired yet.
			Engine.Step(0.5f);
			Assert.Equal(new Vector3(1, 0, 0), lTarget.transform.position);
			Assert.Equal(0, liCalls);
			Engine.Step(0.5f);
			Assert.Equal(new Vector3(3, 3, 1), lTarget.transform.localScale);
			Assert.Equal(1, liCalls);
		}

		[Fact]
		public void RepeatForEverKeepsTurning()
		{
			Engine.Clear();
			GameObject lTarget = new GameObject("Target");
			GameObject lHolder = new GameObject("Actions");
			int liRounds = 0;
			CRotateTo lRotate = lHolder.AddComponent<CRotateTo>();
			lRotate.actionWith(lTarget, new Vector3(0, 0, 360), 1);
			CSequence lSequence = lHolder.AddComponent<CSequence>();
			lSequence.actionWithActions(lRotate, CallFunc(lHolder, () => liRounds++));
			CRepeat lRepeat = lHolder.AddComponent<CRepeat>();
			// A count of -1 repeats the sequence without end.
			lRepeat.actionWithAction(lSequence, -1);
			lRepeat.runAction();

			// 200 steps of 0.25 s are 50 s, and 50 rounds means each round takes exactly the
			// rotation's 1 s, with no step lost between rounds. The next two steps show a new
			// round turning again from 0, first to 90 and then to 180 degrees, compared to one
			// decimal place.
			for(int i = 0; i < 200; i++)
				Engine.Step(0.25f);
			Assert.Equal(50, liRounds);
			Engine.Step(0.25f);
			Assert.Equal(90, lTarget.transform.eulerAngles.z, 1);
			Engine.Step(0.25f);
			Assert.Equal(180, lTarget.transform.eulerAngles.z, 1);
		}

		[Fact]
		public void DestroyingTheHolderStopsIt()
		{
			Engine.Clear();
			GameObject lTarget = new GameObject("Target");
			GameObject lHolder = new GameObject("Actions");
			int liCalls = 0;
			CSequence lSequence = lHolder.AddComponent<CSequence>();
			lSequence.actionWithActions(MoveTo(lHolder, lTarget, new Vector3(4, 0, 0), 2),
				CallFunc(lHolder, () => liCalls++));
			lSequence.runAction();

			Engine.Step(0.5f);
			// Destroying the holder halts the move part-way. One more step is allowed before x is
			// read, then ten further steps must leave it unchanged and short of 4, and the
			// callback never fires.
			Object.Destroy(lHolder);
			Engine.Step(0.5f);
			float lfX = lTarget.transform.position.x;
			for(int i = 0; i < 10; i++)
				Engine.Step(0.5f);
			Assert.Equal(lfX, lTarget.transform.position.x);
			Assert.True(lfX < 4);
			Assert.Equal(0, liCalls);
		}
	}
}
