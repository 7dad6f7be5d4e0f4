/*
 * Opens the email form from the start panel and signs up through the local web service. A good
 * address is stored by the service, pays 100 greenbacks, replaces signupDisplay with
 * successDisplay, and still shows success after a save reload, with no second payment. A blank
 * address and then a malformed one show the service's error text and leave EmailSignedUp false
 * until a corrected one succeeds. A cancelled Facebook login shows its own error and leaves both
 * buttons usable.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>J15: email sign-up through the web service stand-in.</summary>
public class J15EmailTests : GameTest {
	const string Form = "Canvas/slidersPanel/displayPanel/Email/";

	static void OpenEmail() {
		Returning();
		Run("click Canvas/startPanel/EmailButton/button");
		// 41 frames let the slider open before its form is used, as in the J14 tab test.
		Run("frames 41");
	}

	[Fact]
	public void TypedEmailSignsUpOnceWithTheRewardAndIsRemembered() {
		WebService service = WebServiceFixture.Service();
		OpenEmail();
		int greenbacks = StoreInventory.GetItemBalance("currency_greenbacks");
		Run("type " + Form + "signupDisplay/emailInput player@office.example");
		Run("click " + Form + "signupDisplay/signUpButton");
		Run("frames 2");
		Assert.Contains("player@office.example", service.Emails);
		Assert.Equal(greenbacks + 100, StoreInventory.GetItemBalance("currency_greenbacks"));
		Assert.NotNull(EngineHost.Find(Form + "successDisplay"));
		Assert.Null(EngineHost.Find(Form + "signupDisplay"));

		// Reloading the save and the Office checks that the sign-up was stored, not held only in
		// memory.
		StatsManager.instance.LoadSave();
		GameManager.instance.LoadLevel(Scene.Office);
		Run("frames 5");
		Run("click Canvas/startPanel/EmailButton/button");
		Assert.NotNull(EngineHost.Find(Form + "successDisplay"));
		Assert.Null(EngineHost.Find(Form + "signupDisplay"));
		Assert.Equal(greenbacks + 100, StoreInventory.GetItemBalance("currency_greenbacks"));
	}

	[Fact]
	public void BlankThenMalformedEmailShowTheErrorsAndACorrectedOneSignsUp() {
		WebService service = WebServiceFixture.Service();
		OpenEmail();
		int greenbacks = StoreInventory.GetItemBalance("currency_greenbacks");
		// With the field empty, the service answers 422 with "Email can't be blank", and the game
		// shows that text after its own prefix.
		Run("click " + Form + "signupDisplay/signUpButton");
		Run("frames 2");
		Assert.Contains("\"There was a problem submitting your email: Email can't be blank\"", Run("screen"));
		Assert.Contains(Form + "signupDisplay/signUpButton [button]", Run("screen"));
		Assert.False(StatsManager.instance.SaveData.EmailSignedUp);

		// pat@office has no dot after the @, so the service's pattern rejects it with "Email is
		// invalid".
		Run("type " + Form + "signupDisplay/emailInput pat@office");
		Run("click " + Form + "signupDisplay/signUpButton");
		Run("frames 2");
		Assert.Contains("\"There was a problem submitting your email: Email is invalid\"", Run("screen"));
		Run("type " + Form + "signupDisplay/emailInput pat.lee@office.example");
		Run("click " + Form + "signupDisplay/signUpButton");
		Run("frames 2");
		Assert.Contains("pat.lee@office.example", service.Emails);
		Assert.Equal(greenbacks + 100, StoreInventory.GetItemBalance("currency_greenbacks"));
		Assert.True(StatsManager.instance.SaveData.EmailSignedUp);
	}

	[Fact]
	public void FacebookCancelledLoginShowsTheErrorAndTheButtonsComeBack() {
		OpenEmail();
		Run("click " + Form + "signupDisplay/facebookButton");
		string screen = Run("screen");
		Assert.Contains("\"There was a problem getting your email from Facebook.\"", screen);
		Assert.Contains(Form + "signupDisplay/signUpButton [button]", screen);
		Assert.Contains(Form + "signupDisplay/facebookButton [button]", screen);
	}
}
