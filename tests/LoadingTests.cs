/*
 * Runs the first scene with a music volume of 0.5 written into a copied UserInfo.xml, then checks
 * that Loading applies that volume, reaches 100% and asks for mainMenu.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoadingTests : SceneTest
{
	[Fact]
	public void FirstSceneSetsMusicVolumeCountsToHundredAndAsksForMainMenu()
	{
		string userInfo = Path.Combine(UseDataCopy(), "StreamingAssets", "UserInfo.xml");
		File.WriteAllText(userInfo, File.ReadAllText(userInfo).Replace("<MusicVolume>1<", "<MusicVolume>0.5<"));
		var music = Make<AudioSource>("Music");
		Make<GameController>("GameController");
		Loading loading = Make<Loading>("control", l =>
		{
			l.swipe = l.gameObject.AddComponent<SwipeRecognizer>();
			l.roleAnimArr = new[] { Make<tk2dSpriteAnimator>("role") };
			l.progress = Make<tk2dUIProgressBar>("ProgressBar");
			l.progressValueText = Make<tk2dTextMesh>("ProgressValue");
			l.leadingImg = new tk2dSprite[0];
		});
		// No level may be loaded during the first 99 frames; the 100th frame is the one that must
		// load mainMenu.
		for (int i = 0; i < 99; i++) Host.RunFrame();
		Assert.Null(Application.loadedLevelName);
		Host.RunFrame();
		Assert.Equal(0.5f, music.volume);
		Assert.Equal("100%", loading.progressValueText.text);
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}
}
