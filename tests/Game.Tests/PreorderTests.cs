/*
 * Tests the preorder screen against the store object. StartScreen sets demo mode, wires the
 * buttons and four texts, and runs a frame. The tests tap buttons and read which text shows, what
 * the store was asked and what was saved. Dispose resets the store's static flags and request log,
 * which outlive each test instance.
 */
using System;
using UnityEngine;
using Xunit;

public class PreorderTests : SceneTest, IDisposable
{
	GunshipOnlinePreorder screen;
	TouchReceiver preorder, restore;

	public void Dispose()
	{
		AppStore.answerPaid = false;
		AppStore.paymentsAllowed = true;
		AppStore.asked.Clear();
	}

	/// <summary>
	/// The added Renderer matters because the failure and not-allowed texts are shown through
	/// renderer.enabled, while the intro and purchased texts toggle through active.
	/// </summary>
	GameObject Text(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<Renderer>();
		return go;
	}

	void StartScreen()
	{
		PlayerPrefs.SetInt("isDemoMode", 1);
		screen = Obj("Preorder").AddComponent<GunshipOnlinePreorder>();
		preorder = Button("btnPreOrder", screen.gameObject);
		restore = Button("btnRestore", screen.gameObject);
		screen.btnPreOrder = preorder.gameObject;
		screen.btnRestorePurchase = restore.gameObject;
		screen.txtIntro = Text("intro");
		screen.txtPurchased = Text("purchased");
		screen.txtDoesntAllow = Text("doesntAllow");
		screen.txtPurchaseFailed = Text("failed");
		screen.txtPurchaseFailed.AddComponent<ShowOnTap>();
		Host.Frame();
	}

	[Fact]
	public void UnpaidPreorderAndRestoreShowTheFailure()
	{
		StartScreen();
		Assert.True(screen.txtIntro.active && preorder.gameObject.active && restore.gameObject.active);
		Assert.False(screen.txtPurchased.active);
		Assert.False(screen.txtPurchaseFailed.renderer.enabled || screen.txtDoesntAllow.renderer.enabled);

		Tap(preorder);
		Assert.True(screen.txtPurchaseFailed.renderer.enabled);
		// Hiding the failure again makes the restore tap show it afresh.
		screen.txtPurchaseFailed.renderer.enabled = false;
		Tap(restore);
		Assert.True(screen.txtPurchaseFailed.renderer.enabled);
		Assert.Equal(new[] { "purchase preorder1lite", "restore preorder1lite" }, AppStore.asked);
		Assert.False(PlayerPrefs.HasKey("gunship-online-ordered"));
		Assert.True(preorder.gameObject.active);
		Assert.False(screen.txtDoesntAllow.renderer.enabled);
	}

	[Fact]
	public void WherePaymentsAreNotAllowedTheDeviceSaysSo()
	{
		AppStore.paymentsAllowed = false;
		StartScreen();
		Tap(preorder);
		Assert.True(screen.txtDoesntAllow.renderer.enabled);
		Assert.False(screen.txtPurchaseFailed.renderer.enabled);
		// With payments off, no request reaches the store.
		Assert.Empty(AppStore.asked);
	}

	[Fact]
	public void APaidAnswerSavesTheKeyAndShowsThePurchase()
	{
		StartScreen();
		AppStore.answerPaid = true;
		Tap(preorder);
		Assert.Equal(1, PlayerPrefs.GetInt("gunship-online-ordered"));
		Assert.True(screen.txtPurchased.active && screen.txtPurchased.renderer.enabled);
		Assert.False(preorder.gameObject.active || restore.gameObject.active || screen.txtIntro.active);

		// The saved key outlives Host.Reset, so the rebuilt screen opens in the purchased state
		// with the preorder button hidden.
		Host.Reset();
		StartScreen();
		Assert.True(screen.txtPurchased.active);
		Assert.False(preorder.gameObject.active);
	}
}
