/*
 * Gameplay tests: steering, the dragon following the player, the rolling world and its pooled
 * spawns, animal kills, the season sequence with winter, saved progress, and the fade of the
 * camera mask.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void MouseSteersThePlayerAndTheDragonTrailsIt()
	{
		Game();
		Transform player = Go("Player").transform, first = Go("FirstPoint").transform, head = Go("Head").transform;
		// The mouse at x 460 puts the player at x 2 facing right. At x 700 the player stays at x 2
		// but turns left.
		Host.Mouse(460, 300);
		Run(0.5f);
		Assert.Equal(2, player.position.x, 3);
		Assert.True(PlayerController.instance.isRight);
		Assert.InRange(first.position.x, 0.5f, 2);
		Host.Mouse(700, 300);
		Run(0.1f);
		Assert.Equal(2, player.position.x, 3);
		Assert.False(PlayerController.instance.isRight);
		Host.Release();
		Run(1);
		// After release the first point drifts back to about x 0. The segments sit roughly 2
		// apart, checked to one decimal place.
		Assert.InRange(first.position.x, 0, 0.3f);
		Assert.Equal(-2, Go("Dragon").transform.position.y);
		Assert.Equal(2, Vector3.Distance(head.position, Go("Segment1").transform.position), 1);
		Assert.Equal(2, Vector3.Distance(Go("Segment1").transform.position, Go("Segment2").transform.position), 1);
		float sway = head.localPosition.x;
		Run(0.1f);
		Assert.NotEqual(sway, head.localPosition.x);
	}

	[Fact]
	public void WorldRollsSpawningBordersAnimalsAndLightningThroughThePool()
	{
		Game();
		int borders = Host.Active.Count(g => g.name == "Border");
		Run(1);
		Assert.True(Host.Active.Count(g => g.name == "Border") > borders);
		Play();
		// Starting a run spawns exactly one lightning.
		Assert.Single(Host.Active, g => g.name == "Lightning(Clone)");
		GameObject animal = Go("Animal");
		Assert.Same(Go("World").transform, animal.transform.parent);
		Run(0.1f);
		var kill = animal.GetComponent<AnimalKillManager>();
		// Within 0.1 s the animal is killed: its model is hidden and its particle system is
		// playing.
		Assert.False(kill.animalObj.activeSelf);
		Assert.True(kill.particelSystem.GetComponent<ParticleSystem>().isPlaying);
		Run(3);
		// After 3 s the World has turned 90 degrees about z, and the lightning is moving in +x.
		Assert.Equal(90, Go("World").transform.eulerAngles.z, 1);
		Assert.True(Go("Lightning(Clone)").GetComponent<Rigidbody>().velocity.x > 0.9f);
		var animals = Go("World").GetComponent<AnimalGenerationManager>();
		// The animal spawn rate stays between 0.5 and 1.5 for a full minute.
		for (int i = 0; i < 60; i++) { Run(1); Assert.InRange(animals.speedGeneration, 0.5f, 1.5f); }
		GameObject piece = Host.Active.First(g => g.name == "Border");
		piece.transform.position = Go("KillZone").transform.position;
		Host.Frame();
		Assert.False(piece.activeSelf);
		// A border moved into KillZone is disabled and returned to the pool. It comes back within
		// 20 CreateObj calls.
		Assert.Contains(piece, Enumerable.Range(0, 20).Select(i => PoolManager.Instance.CreateObj("Border")));
	}

	[Fact]
	public void AnimalMeetingABarrierAfterItsFirstSecondLives()
	{
		Game();
		GameObject animal = PoolManager.Instance.CreateObj("Animal");
		animal.transform.position = new Vector3(0, 10, 0);
		// An animal older than about a second survives reaching the barrier point, unlike the one
		// in the previous test, which died within 0.1 s.
		Run(1.1f);
		animal.transform.position = Go("BorderPointRight").transform.position;
		Run(0.1f);
		Assert.True(animal.GetComponent<AnimalKillManager>().animalObj.activeSelf);
	}

	[Fact]
	public void SeasonsRunToWinterAndTheProgressStopsShortWithoutASave()
	{
		Game();
		SeasonManager.Instance.seasonTime = 1;
		Play();
		Run(0.5f);
		Assert.Equal("spring", SeasonManager.Instance.ActiveSeason);
		// The bar empties as progress grows. For example, a SpringProgress of 0.5 gives 1 - 0.5/4
		// = 0.875.
		Assert.Equal(1 - SeasonManager.Instance.SpringProgress / 4, Go("ProgressBar").GetComponent<UITexture>().fillAmount, 2);
		Run(1);
		Assert.Equal("summer", SeasonManager.Instance.ActiveSeason);
		Run(1);
		Assert.Equal("autumn", SeasonManager.Instance.ActiveSeason);
		// With 1 s seasons, winter is reached by 6.5 s with its progress full.
		Run(4);
		Assert.Equal("winter", SeasonManager.Instance.ActiveSeason);
		Assert.Equal(1, SeasonManager.Instance.WinterProgress);
		var winter = Go("Managers").GetComponent<WinterManager>();
		Assert.Equal(new Color(1, 1, 1, 1), winter.matFir.color);
		Assert.Equal(new Color(1, 1, 1, 1), winter.matTree_0.color);
		Assert.Contains(Host.Active, g => g.name == "Tree" || g.name == "Fir" || g.name == "Rock");
		// Without a save the best progress stops between 0.9 and 0.95.
		Assert.InRange(PlayerPrefs.GetFloat("bestProgress"), 0.9f, 0.95f);
		Reload();
		Assert.Equal(System.Math.Round(PlayerPrefs.GetFloat("bestProgress") * 100, 2) + "%", Text("PercentLabel"));
		// For example, 0.92 shows "92%" and gives a width of (int)(0.92 * 914) = 840.
		Assert.Equal((int)(PlayerPrefs.GetFloat("bestProgress") * 914), Go("BestBar").GetComponent<UITexture>().width);
		// The reload puts the tree material's green back to 0.6, and switching the mode on and off
		// also leaves it at 0.6.
		Assert.Equal(0.6f, winter.matTree_0.color.g, 3);
		winter = Go("Managers").GetComponent<WinterManager>();
		winter.ActiveMode(1);
		Run(1.1f);
		winter.DeactiveMode(1);
		Run(1.1f);
		Assert.Equal(0.6f, winter.matTree_0.color.g, 3);
	}

	[Fact]
	public void SavedProgressReachesTheEndAndSavedSeasonsStartTheRunLater()
	{
		Game();
		PlayerPrefs.SetInt("isSaveProgress", 1);
		PlayerPrefs.SetInt("saveSummer", 1);
		Reload();
		// The saved summer makes the run start in autumn with summer full.
		Assert.Equal("autumn", SeasonManager.Instance.ActiveSeason);
		Assert.Equal(1, SeasonManager.Instance.SummerProgress);
		SeasonManager.Instance.seasonTime = 1;
		Play();
		Run(0.1f);
		Assert.InRange(PlayerPrefs.GetFloat("bestProgress"), 0.5f, 0.6f);
		Run(2);
		// With isSaveProgress the best progress reaches 1, where without a save it stops below
		// 0.95.
		Assert.Equal(1, PlayerPrefs.GetFloat("bestProgress"));
	}

	[Fact]
	public void CameraMaskFadesFromWhiteWhenTheGameSceneOpens()
	{
		Game();
		Material mask = Go("Mask").GetComponent<MeshRenderer>().material;
		// The mask starts nearly opaque and is fully clear within 3 s.
		Assert.True(mask.color.a > 0.9f);
		Run(3);
		Assert.Equal(0, mask.color.a, 2);
	}
}
