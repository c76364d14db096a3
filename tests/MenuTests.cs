/*
 * Checks that each menu and game button logs its analytics event in tap order, and that a required
 * button left unassigned keeps later buttons from logging. Promo buttons switch off when there is
 * nothing to offer. The rating window chooses mail, the market page or another store link by the
 * star tapped and the company name. The resizer moves buttons by screen width, and the back button
 * shows only while a menu is open.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void MenuAndGameButtonsLogTheirEvents()
	{
		Load(0);
		foreach (string button in new[] { "Close shop", "More games", "Rate", "Play" }) Scenes.Tap(button);
		Run(2);
		Scenes.Tap("Shop");
		Scenes.Tap("Replay");
		// The logged names differ from the button names, and the list must match in order.
		Assert.Equal(new[] { "Close Shop", "Tap More Games MM", "Tap Rate App MM", "Tap Play Game MM", "Shop", "Tap Replay PW" }, Events);
	}

	[Fact]
	public void AMissingRequiredButtonLeavesTheButtonsAfterItUnhooked()
	{
		AnalyticsMenuManager menu = new GameObject("Menu").AddComponent<AnalyticsMenuManager>();
		AnalyticsGameManager game = new GameObject("Game").AddComponent<AnalyticsGameManager>();
		menu.CloseShopMM = new GameObject("Close").AddComponent<Button>();
		menu.MoreAppsMM = new GameObject("More").AddComponent<Button>();
		game.ShopOpenButton = new GameObject("Shop").AddComponent<Button>();
		game.ReplayGO = new GameObject("Replay").AddComponent<Button>();
		Run(1);
		// Only Close Shop and Shop log. More games and Replay stay silent, since an unassigned
		// required button comes before them when each manager hooks its buttons.
		foreach (Button button in new[] { menu.CloseShopMM, menu.MoreAppsMM, game.ShopOpenButton, game.ReplayGO }) button.onClick.Invoke();
		Assert.Equal(new[] { "Close Shop", "Shop" }, Events);
	}

	[Fact]
	public void PromoButtonsAreTurnedOffWithNothingToOffer()
	{
		Load(0);
		GBNHZShowCarrier carrier = Object.FindObjectOfType<GBNHZShowCarrier>();
		Assert.All(carrier.youtubeButtons.Concat(carrier.crosspromoButtons).Concat(carrier.rewardButtons).Append(carrier.policyButton), b => Assert.False(b.activeSelf));
	}

	[Fact]
	public void RatingLightsStarsOpensMailStoreOrAmazonAndResetsOnClose()
	{
		// The company name decides the target. The first name sends low stars to mail with a fixed
		// recipient, another name gives mail with no recipient, and a third sends star 5 to a
		// store link other than the market page.
		Application.companyName = "GBN";
		Application.productName = "Game";
		Application.bundleIdentifier = "com.example.game";
		Load(0);
		Scenes.Tap("Rate");
		Run(1);
		RateAs rate = Object.FindObjectOfType<RateAs>();
		Scenes.Tap("Star 2");
		Assert.Equal("mailto:rating08@mail.example?subject=Game&body=I rate this game at 2", Application.openedURL);
		// Tapping star 2 lights stars 1 and 2 and leaves 3 to 5 dark.
		Assert.Equal(new[] { true, true, false, false, false }, rate.starsOn.Select(s => s.activeSelf));
		Scenes.Tap("Star 4");
		Assert.Equal("market://details?id=com.example.game", Application.openedURL);
		Application.companyName = "Someone Else";
		Scenes.Tap("Star 1");
		Assert.Equal("mailto:?subject=Game&body=I rate this game at 1", Application.openedURL);
		Application.companyName = "Amazing Games";
		Scenes.Tap("Star 5");
		Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.example.game", Application.openedURL);
		Scenes.Tap("Back");
		Assert.All(rate.starsOn, s => Assert.False(s.activeSelf));
		Assert.All(rate.starsOff, s => Assert.True(s.activeSelf));
	}

	[Fact]
	public void ResizerMovesButtonsByTheAspectAndAgainOnU()
	{
		Load(0);
		Transform play = GameObject.Find("Play").transform;
		// Play starts at x 400. After the width changes to 1440, it moves to 300 only once U is
		// pressed and a frame runs.
		Assert.Equal(400, play.position.x, 2);
		Screen.width = 1440;
		Host.Press(KeyCode.U);
		Run(1);
		Assert.Equal(300, play.position.x, 2);
	}

	[Fact]
	public void BackShowsOnlyWhileAMenuIsOpen()
	{
		Load(0);
		GameObject back = Object.FindObjectOfType<ShowHide>().btns[0];
		Assert.False(back.activeSelf);
		Scenes.Tap("Rate");
		Run(1);
		Assert.True(back.activeSelf);
	}
}
