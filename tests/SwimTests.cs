/*
 * Drives the leader with the cross-platform axes and buttons, simulated touches and HUD callbacks,
 * then reads positions, angles, camera settings and animator values after set amounts of simulated
 * time. The Hud and Follow helpers reach the in-game HUD script and the main camera's
 * SmoothFollow. An axis value stays set until it is changed, so tests put axes back to 0 wherever
 * later steps need the leader still.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class SwimTests
{
	static ControllerUi Hud { get { return Play.Find("InGameHud").GetComponent<ControllerUi>(); } }
	static SmoothFollow Follow { get { return Camera.main.GetComponent<SmoothFollow>(); } }

	[Fact]
	public void StickSwimsAndTurnsUpButtonClimbsToTheSurfaceDownDives()
	{
		Play.NewGame();
		Transform shark = Play.Leader.transform;
		Play.Axis("Vertical", 1);
		Play.Wait(1);
		// One second at full stick moves the leader about 1.5 × WalkSpeed along z, checked to one
		// decimal place.
		Assert.Equal(1.5f * Play.Shark.WalkSpeed, shark.position.z, 1);
		Assert.True(RenderSettings.fog);
		Play.Axis("Horizontal", 1);
		Play.Wait(0.5f);
		Play.Axis("Horizontal", 0);
		// Half a second of full turn gives a yaw of 35°, checked to the nearest degree.
		Assert.Equal(35f, shark.eulerAngles.y, 0);

		Hud.onUpButtonPress();
		Play.Wait(4);
		RotatePlayerUpDown pitch = Play.Leader.GetComponent<RotatePlayerUpDown>();
		// Four seconds on the up button bring the leader to the surface height of 34. At the
		// surface, fog turns off and the Jump button shows.
		Assert.Equal(34f, shark.position.y, 2);
		Assert.True(pitch.isOnSurface);
		Assert.False(RenderSettings.fog);
		Assert.True(Play.Find("Jump").activeSelf);

		Hud.onUpButtonUnPress();
		Hud.onDownButtonPress();
		Play.Wait(2);
		Assert.True(shark.position.y < 33);
		Assert.False(pitch.isOnSurface);
		Assert.True(RenderSettings.fog);
		Assert.False(Play.Find("Jump").activeSelf);
		// The camera is expected level with a point that lies Follow.distance behind FollowTarget
		// along the leader's forward axis, checked on x and z only.
		Vector3 behind = shark.Find("FollowTarget").position - shark.forward * Follow.distance;
		Assert.Equal(behind.x, Camera.main.transform.position.x, 0);
		Assert.Equal(behind.z, Camera.main.transform.position.z, 0);
	}

	[Fact]
	public void TouchOrbitsAndPinchesOnlyWhileStopped()
	{
		Play.NewGame();
		Play.Axis("Vertical", 1);
		// A touch drag made while the leader is moving must not orbit the camera, so RotationY
		// stays at 0.
		Input.SetTouches(new Vector2(600, 300));
		Play.Wait(0.1f);
		Input.SetTouches(new Vector2(660, 240));
		Play.Wait(0.1f);
		Assert.Equal(0f, Follow.RotationY);

		Play.Axis("Vertical", 0);
		Input.SetTouches();
		Play.Wait(0.1f);
		// Touches were cleared and a step was run first, so this drag starts as a new touch. While
		// stopped, the same (60, -60) drag turns RotationY to 1 and height to 4, and holding the
		// finger still changes nothing more.
		Input.SetTouches(new Vector2(600, 300));
		Play.Wait(0.02f);
		Input.SetTouches(new Vector2(660, 240));
		Play.Wait(0.02f);
		Assert.Equal(1f, Follow.RotationY, 2);
		Assert.Equal(4f, Follow.height, 2);
		Play.Wait(0.1f);
		Assert.Equal(1f, Follow.RotationY, 2);
		// Dragging up a further 400 pixels brings the height to 1.
		Input.SetTouches(new Vector2(600, 700));
		Play.Wait(0.1f);
		Assert.Equal(1f, Follow.height);

		// Pinch trace: spreading from 200 to 400 gives a distance of 6, and 400 to 1200 gives 1.5,
		// the smallest value reached. Closing from 1200 to 1 gives 13.49, and doing it again gives
		// 15, the largest.
		Pinch(200, 400);
		Assert.Equal(6f, Follow.distance, 2);
		Pinch(400, 1200);
		Assert.Equal(1.5f, Follow.distance);
		Pinch(1200, 1);
		Assert.Equal(13.49f, Follow.distance, 2);
		Pinch(1200, 1);
		Assert.Equal(15f, Follow.distance);
	}

	// Two fingers down spread apart by one width, then moved to the other.
	static void Pinch(float from, float to)
	{
		// Touches are cleared first so the pinch starts with two new touches instead of continuing
		// the last gesture. Each stage lasts one 0.02 s step.
		Input.SetTouches();
		Play.Wait(0.02f);
		Input.SetTouches(new Vector2(0, 300), new Vector2(from, 300));
		Play.Wait(0.02f);
		Input.SetTouches(new Vector2(0, 300), new Vector2(to, 300));
		Play.Wait(0.02f);
	}

	[Fact]
	public void SprintSpeedsUpDrainsStaminaAndEndsAtZero()
	{
		Play.NewGame();
		PlayerStatsSystem stats = Play.Leader.GetComponent<PlayerStatsSystem>();
		Image bar = Play.Find("TopStats").GetComponent<PlayerSelectionSystem>().Speed;
		Play.Click("Sprint");
		// Pressing Sprint raises WalkSpeed to 25 and swaps in the pressed sprite.
		Assert.Equal(25f, Play.Shark.WalkSpeed);
		Assert.Equal("sprint-p", Play.Find("Sprint").GetComponent<Image>().sprite.name);
		Play.Axis("Vertical", 1);
		Play.Wait(2);
		Assert.True(stats.CurrentSpeedStamina < stats.MaxSpeedStamina);
		// The fill of the HUD speed bar is exactly the ratio of current to maximum stamina.
		Assert.Equal(stats.CurrentSpeedStamina / stats.MaxSpeedStamina, bar.fillAmount);
		Assert.True(Camera.main.fieldOfView > 79);

		// Stamina set just above zero runs out within the next second and ends the sprint. Speed
		// drops back to 10, the sprite and the 70° field of view return, and stamina then refills.
		stats.CurrentSpeedStamina = 0.1f;
		Play.Wait(1);
		Assert.False(Play.Leader.GetComponent<PlayerCollisionSystem>().isSprint);
		Assert.Equal(10f, Play.Shark.WalkSpeed);
		Assert.Equal("sprint-up", Play.Find("Sprint").GetComponent<Image>().sprite.name);
		Assert.Equal(70f, Camera.main.fieldOfView, 0);
		float low = stats.CurrentSpeedStamina;
		Play.Wait(1);
		Assert.True(stats.CurrentSpeedStamina > low);
	}

	[Fact]
	public void SneakButtonTogglesAndTheBlendFollowsTheStick()
	{
		Play.NewGame();
		Animator animator = Play.Leader.GetComponent<Animator>();
		Play.Click("Sneak");
		Assert.True(Play.Leader.GetComponent<PlayerCollisionSystem>().isSneak);
		Play.Axis("Vertical", 1);
		Play.Wait(0.1f);
		// While sneaking, the animator's Sneak float is half the vertical axis: an axis of 1 gives
		// 0.5, -1 gives -0.5 and 0 gives 0.
		Assert.Equal(0.5f, animator.GetFloat("Sneak"));
		Play.Axis("Vertical", -1);
		Play.Wait(0.1f);
		Assert.Equal(-0.5f, animator.GetFloat("Sneak"));
		Play.Axis("Vertical", 0);
		Play.Wait(0.1f);
		Assert.Equal(0f, animator.GetFloat("Sneak"));
		Play.Click("Sneak");
		Assert.False(Play.Leader.GetComponent<PlayerCollisionSystem>().isSneak);
	}

	[Fact]
	public void JumpAtTheSurfaceLiftsThenSinksBackAndLands()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(0, 34, 0));
		RotatePlayerUpDown pitch = Play.Leader.GetComponent<RotatePlayerUpDown>();
		Play.Click("Jump");
		// Jumping at the surface lifts surfaceLimit to 40 and hides the button. The leader rises
		// past 45, and three seconds later it is grounded at the lowered limit with the button
		// back.
		Assert.Equal(40f, pitch.surfaceLimit);
		Assert.False(Play.Find("Jump").activeSelf);
		Play.Wait(0.8f);
		Assert.True(Play.Leader.transform.position.y > 45);
		Play.Wait(3);
		Assert.True(Play.Shark.m_IsGrounded);
		Assert.True(pitch.surfaceLimit <= 34);
		Assert.Equal(pitch.surfaceLimit, Play.Leader.transform.position.y, 2);
		Assert.True(Play.Find("Jump").activeSelf);
	}

	[Fact]
	public void TenIdleSecondsRestAndForwardWakes()
	{
		Play.NewGame();
		// Ten seconds with no input put the leader to rest, with FlyEffect on and the Rest trigger
		// set; a forward stick wakes it within 0.2 s.
		Play.Wait(10);
		Assert.True(Play.Shark.isResting);
		Assert.True(Play.Shark.FlyEffect.activeSelf);
		Assert.True(Play.Leader.GetComponent<Animator>().GetTrigger("Rest"));
		Play.Axis("Vertical", 1);
		Play.Wait(0.2f);
		Assert.False(Play.Shark.isResting);
		Assert.False(Play.Shark.FlyEffect.activeSelf);
	}

	[Fact]
	public void ActivityRangeStays18BelowTheCamera()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(30, 10, 50));
		Play.Wait(1);
		Vector3 below = Camera.main.transform.position - new Vector3(0, 18, 0);
		// After one second, the ActivityRange object sits within 0.1 of the point 18 units below
		// the camera.
		Assert.True(Vector3.Distance(below, Play.Find("ActivityRange").transform.position) < 0.1f);
	}
}
