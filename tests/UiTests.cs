/*
 * Tests the UI manager's cutscene and the timer controller. The cutscene test checks that the
 * callback fires once and that the closing half hides the view. The timer test counts how often a
 * repeating task fires before and after it is removed.
 */
using UnityEngine;
using Xunit;

public class UiTests : GameTest
{
	/// <summary>
	/// Counts each onCovered message it receives.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int mCalls;
		void onCovered() { mCalls++; }
	}

	[Fact]
	public void TheManagersCutsceneCallsBackOnceOnlyWhenActiveAndItsClosingHalfHidesIt()
	{
		MHUIManager ui = null;
		Engine.BuildScene(() =>
		{
			ui = Engine.CreateSceneObject("UI Root", typeof(MHUIManager)).GetComponent<MHUIManager>();
			foreach (Transform child in ui.transform) child.gameObject.SetActive(false);
			ui.enabled = false;
		});
		MHUICutscenesView view = ui.mCutscenesView;
		Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
		ui.showCutscenesView(true, receiver.gameObject, "onCovered");
		Assert.True(view.gameObject.activeSelf);
		Wait(1f);
		Assert.Equal(Vector3.zero, view.mLeftCloud.transform.localPosition);
		Assert.Equal(1, receiver.mCalls);

		// Deactivating the receiver checks that the closing half does not call it back.
		receiver.gameObject.SetActive(false);
		ui.showCutscenesView(false, receiver.gameObject, "onCovered");
		Wait(1f);
		Assert.Equal(new Vector3(-640, 0, 0), view.mLeftCloud.transform.localPosition);
		Assert.Equal(1, receiver.mCalls);
		Assert.False(view.gameObject.activeSelf);
	}

	[Fact]
	public void TimerTaskRepeatsEachIntervalUntilRemoved()
	{
		int fired = 0;
		// With a 1-second interval and a count of -1, waiting 3.5 seconds gives 3 firings.
		TimerTask task = new TimerTask(new GameObject("owner"), o => fired++, 1f, -1, null);
		TimerController.getInstance.addTimerTask(task);
		Wait(3.5f);
		Assert.Equal(3, fired);
		TimerController.getInstance.removeTimerTask(task);
		Wait(2f);
		Assert.Equal(3, fired);
	}
}
