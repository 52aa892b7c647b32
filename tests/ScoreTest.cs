using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreTest {
	[Fact]
	public void HeroRunningIntoBananaScores() {
		PlayerPrefs.path = Path.GetTempFileName();
		Engine.Register("Banana", () => {
			var hero = new GameObject("Hero");
			hero.AddComponent<Collider2D>();
			hero.AddComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
			hero.rigidbody2D.gravityScale = 0;
			var banana = new GameObject("Banana");
			banana.transform.position = new Vector3(3, 0, 0);
			banana.AddComponent<Collider2D>().isTrigger = true;
			banana.AddComponent<AudioSource>();
			banana.AddComponent<Banana>();
			var score = new GameObject("Score");
			score.AddComponent<GUIText>();
			score.AddComponent<Score>();
		});
		Engine.Load("Banana");
		for (int i = 0; i < 30; i++) Engine.Frame();
		Assert.Equal("Score: 1\nBest score: 1", GameObject.Find("Score").guiText.text);
	}
}
