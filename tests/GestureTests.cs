/*
 * Checks that a ScreenRaycaster can be added as a component and is still found after two engine
 * frames.
 */
using UnityEngine;
using Xunit;

public class GestureTests
{
	[Fact]
	public void ScreenRaycasterIsAnAddableComponent()
	{
		EngineLoop.Reset();
		GameObject go = new GameObject("gestures");
		ScreenRaycaster raycaster = go.AddComponent<ScreenRaycaster>();
		EngineLoop.RunFrames(2);
		Assert.Same(raycaster, go.GetComponent<ScreenRaycaster>());
	}
}
