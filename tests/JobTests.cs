using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests {
	static GameObject Find(string name) => Engine.objects.First(g => g.name == name);

	static void Play(params string[] lines) {
		foreach (var line in lines) Program.Run(line);
	}

	[Fact]
	public void StartGameInTheMenuLoadsTheLevel() {
		PlayerPrefs.path = Path.GetTempFileName();
		Program.Start();
		Play("tap 400 288");
		Assert.True(Find("Hero"));
	}
}
