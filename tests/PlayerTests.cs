using UnityEngine;
using Xunit;

public class PlayerTests
{
	static Animation Clips() { return SumatraPlayer.instance.animatedObject.animation; }

	[Fact]
	public void ThePlayerGrabsABranchAndFlingsByThePivotsAngle()
	{
		Play.StartRun();
		Play.UntilGrab();
		SumatraPlayer player = SumatraPlayer.instance;
		Assert.True(player.line.enabled);
		Assert.True(Clips().IsPlaying("swing_L"));
		Assert.Equal(1.1f, Clips()["swing_L"].time);
		Assert.False(player.rightHand.collider.enabled);
		float y = player.transform.position.y;
		Host.Run(0.5f);
		Assert.Equal(y, player.transform.position.y);
		// The trajectory's first dot sits at the hands, 0.65 above the player, wherever he hangs.
		Vector3 dot = player.transform.Find("Sprite1").position;
		Assert.Equal(player.transform.position.x, dot.x, 3);
		Assert.Equal(y + 0.65f, dot.y, 3);
		// The sprite sheet steps through the swing frames with time.
		Assert.Equal(new int[] { 3, 4, 5, 6, 7, 6, 5, 4, 3, 2, 1, 0, 1, 2 }[(int)(Time.time * 10) % 14],
			-player.animatedObject.renderer.material.GetTextureOffset("_MainTex").y);

		// 120 degrees: strength 8.4 along the pivot's down axis, up and forward. A touch flings,
		// but not in the top-right corner.
		player.pivotObject.eulerAngles = new Vector3(0, 0, 120);
		Host.Touch(new Vector2(790, 470));
		Host.Step();
		Assert.True(player.line.enabled);
		Host.Touch(new Vector2(400, 240));
		Host.Step();
		Assert.Equal(8.4f * 0.866f, Manager.instance.scroll, 2);
		Assert.Equal(4.2f, player.velocity, 2);
		Assert.True(Clips().IsPlaying("jumpOff_L_02"));
		Assert.False(player.line.enabled);
		Host.Run(0.5f);
		Assert.True(player.transform.position.y > y);
		Play.NoExceptions();
	}

	[Fact]
	public void TheFlingsDirectionPicksTheJumpClip()
	{
		Play.StartRun();
		Play.UntilGrab();
		SumatraPlayer player = SumatraPlayer.instance;
		// Angle from straight up: under 15 gives 4, under 30 gives 3, under 88.8 gives 2, under 105 gives 1, else 0.
		float[] pivots = { 170, 155, 120, 85, 45 };
		for (int i = 0; i < pivots.Length; i++)
		{
			if (i > 0)
			{
				Host.Run(0.2f);
				player.gameObject.SendMessage("OnTriggerEnter", new GameObject("Branch" + i).AddComponent<SphereCollider>());
			}
			Play.Fling(pivots[i]);
			Assert.True(Clips().IsPlaying("jumpOff_" + (i % 2 == 0 ? "L_" : "") + "0" + (4 - i)), pivots[i] + " degrees");
		}
		Play.NoExceptions();
	}

	[Fact]
	public void TheDoubleJumpBoostsOncePerGrabAndScalesWithTheCooldown()
	{
		Play.StartRun();
		Play.UntilGrab();
		SumatraPlayer player = SumatraPlayer.instance;
		Play.Fling(120);
		float v = player.velocity;
		// Rising: the last fling's 4.2 is added.
		Play.Fling(120);
		Assert.Equal(v - 10f * Host.FrameTime + 4.2f, player.velocity, 3);
		Assert.True(player.particles.isPlaying);
		v = player.velocity;
		Play.Fling(120);
		Assert.Equal(v - 10f * Host.FrameTime, player.velocity, 3);
		Assert.Equal(0f, Play.Get<UISlider>("DoubleJumpSlider").sliderValue, 1);

		// A new grab re-arms it; falling, the boost replaces the velocity, scaled by the cooldown left.
		Host.Run(0.2f);
		player.gameObject.SendMessage("OnTriggerEnter", new GameObject("Branch2").AddComponent<SphereCollider>());
		Play.Fling(120);
		Host.Run(1f);
		Assert.True(player.velocity < 0);
		float cooldown = player.GetDoubleJumpCooldown();
		Play.Fling(120);
		Assert.Equal(4.2f * (1f - cooldown / 17f), player.velocity, 2);
		Assert.Equal(1f - cooldown / 17f, Play.Get<UISlider>("DoubleJumpShadow").sliderValue, 2);
		Play.NoExceptions();
	}
}
