/*
 * Checks GlobalObject's rules through its static members: stamina, the game clock, saving, items,
 * packed counts, the cookie multiplier, costumes, the rewarded ad and restore. Each test gets a
 * fresh temporary save folder through GAME_DATA_PATH, and Open builds a new world holding one
 * GlobalObject on a "GameData" object. A restart is simulated by calling Open again, which reads
 * the same folder. The clock offset is static and survives Open, so Move keeps a tally and Dispose
 * shifts the clock back by that total.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// GlobalObject's rules through its public members, on a "GameData" object with its saved data in a fresh folder.
public class GlobalObjectTests : IDisposable
{
	/// <summary>
	/// Milliseconds in one minute, the unit of GetTime and the recovery timestamps.
	/// </summary>
	const long Minute = 60000;
	long moved;

	public GlobalObjectTests()
	{
		// A new GUID-named folder for each test, so no saved data from another test is loaded.
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		Open();
	}

	// A new app start on the same saved data.
	static void Open()
	{
		Engine.Reset();
		// Adding the component loads any saved data. SavedDataLoadsIntoAFreshInstance relies on
		// this when it reads values back after Open.
		new GameObject("GameData").AddComponent<GlobalObject>();
	}

	void Move(long ms)
	{
		// Offsets add up (see ClockOffsetAccumulates), so the sum in moved is enough to undo them.
		GlobalObject.SetAdditionalTime(ms);
		moved += ms;
	}

	public void Dispose()
	{
		// Shifts the clock back by the sum of all Move calls and drops any products marked paid.
		GlobalObject.SetAdditionalTime(-moved);
		StoreAccount.Clear();
	}

	[Fact]
	public void StaminaIsSpentAndNeverGoesBelowZero()
	{
		// GainStamina returns the new value. It starts at 7, and spending 10 from 6 stops at 0.
		Assert.Equal(7, GlobalObject.GainStamina(0));
		Assert.Equal(6, GlobalObject.GainStamina(-1));
		Assert.Equal(0, GlobalObject.GainStamina(-10));
	}

	[Fact]
	public void StaminaRecoversOnePer600Seconds()
	{
		GlobalObject.GainStamina(-4);
		long spent = GlobalObject.GetStaminaLastRecoveryTime();
		// From 3, after 25 minutes two full 10-minute steps give 3 + 2 = 5. The recovery time
		// moves by exactly 20 minutes, so the 5 minutes left over still count toward the next
		// point.
		Move(25 * Minute);
		Assert.Equal(5, GlobalObject.GainStamina(0));
		Assert.Equal(spent + 20 * Minute, GlobalObject.GetStaminaLastRecoveryTime());
	}

	[Fact]
	public void RecoveryStopsAtMaxAndTheCountdownStartsWhenBelowIt()
	{
		GlobalObject.GainStamina(-1);
		Move(24 * 60 * Minute);
		// A whole day refills stamina only up to the maximum of 7.
		Assert.Equal(7, GlobalObject.GainStamina(0));
		Assert.Equal(9, GlobalObject.GainStamina(2));	// an item may pass the max
		Move(30 * Minute);
		// Above the maximum, stamina neither recovers nor drops with time.
		Assert.Equal(9, GlobalObject.GainStamina(0));
		Assert.Equal(6, GlobalObject.GainStamina(-3));
		Assert.Equal(6, GlobalObject.GainStamina(0));
		// Dropping below the maximum restarts the countdown from now, not from an old recovery
		// time.
		Assert.InRange(GlobalObject.GetTime() - GlobalObject.GetStaminaLastRecoveryTime(), 0, 1000);
	}

	[Fact]
	public void StaminaRecoversWhileClosed()
	{
		GlobalObject.GainStamina(-4);
		// Saved at 3. Twenty minutes pass before the restart, and loading adds the two points.
		GlobalObject.instance.SaveGameData();
		Move(20 * Minute);
		Open();
		Assert.Equal(5, GlobalObject.GainStamina(0));
	}

	[Fact]
	public void ClockOffsetAccumulates()
	{
		long before = GlobalObject.GetTime();
		Move(Play.Day);
		Move(Play.Day);
		// The extra second allows for real time passing during the test.
		Assert.InRange(GlobalObject.GetTime() - before, 2 * Play.Day, 2 * Play.Day + 1000);
	}

	[Fact]
	public void SavedDataLoadsIntoAFreshInstance()
	{
		GlobalObject.gGetHoshiNumberTotal = 123;
		GlobalObject.GainJewel(30);
		GlobalObject.SetFlag(19, 1);
		GlobalObject.SetScore(2, 3, 9);
		GlobalObject.gArea[1] = 4;
		GlobalObject.gGetHoshikui[3] = 2;
		GlobalObject.SetHoshikui(3);
		GlobalObject.SetCostume(5);
		GlobalObject.AddItem(2);
		GlobalObject.SetHoshiBonus(2);
		GlobalObject.gSEVolume = 0.25f;
		GlobalObject.instance.SaveGameData();
		// Cleared before the restart, so 123 can only come back from the file.
		GlobalObject.gGetHoshiNumberTotal = 0;
		Open();
		Assert.Equal(123, GlobalObject.gGetHoshiNumberTotal);
		Assert.Equal(30, GlobalObject.GainJewel(0));
		Assert.Equal(1, GlobalObject.GetFlag(19));
		Assert.Equal(9, GlobalObject.GetScore(2, 3));
		Assert.Equal(4, GlobalObject.gArea[1]);
		Assert.Equal(2, GlobalObject.gGetHoshikui[3]);
		Assert.Equal(3, GlobalObject.GetHoshikui());
		Assert.Equal(3, GlobalObject.gSelectedHoshikui);
		Assert.Equal(5, GlobalObject.GetCostume());
		// The inventory stores item id plus one, so item 2 shows as 3 and 0 marks an empty slot.
		Assert.Equal(3, GlobalObject.gItemInventory[0]);
		Assert.Equal(2, GlobalObject.GetHoshiBonus());
		Assert.Equal(0.25f, GlobalObject.gSEVolume);
	}

	[Fact]
	public void ItemsAreCountedBySortItemAmount()
	{
		GlobalObject.AddItem(0);
		GlobalObject.AddItem(0);
		GlobalObject.AddItem(3);
		GlobalObject.gItemInventory[0] = 0;	// used, as the item menu does
		// Recounts gItemAmount from the slots: items 0 and 3 once each, two kinds in all.
		GlobalObject.SortItemAmount();
		Assert.Equal(2, GlobalObject.GetItemCount());
		Assert.Equal(1, GlobalObject.gItemAmount[0]);
		Assert.Equal(1, GlobalObject.gItemAmount[3]);
		GlobalObject.AddItem(5);
		// The freed first slot takes the next item, stored as 5 + 1.
		Assert.Equal(6, GlobalObject.gItemInventory[0]);
	}

	[Fact]
	public void ScoresAndAreasArePackedAsCountAndTotal()
	{
		// Packed as count × 10000 + total: 1 of 10 areas open.
		Assert.Equal(1 * 10000 + 10, GlobalObject.GetReleaseArea());
		GlobalObject.SetScore(0, 0, GlobalObject.instance.StagePassingMark[0]);
		GlobalObject.SetScore(0, 1, 1);
		GlobalObject.gArea[1] = 1;
		// Two stages of 60 have a score, one of them at its passing mark, and a second area is
		// open.
		Assert.Equal(2 * 10000 + 60, GlobalObject.GetNormalClearStage());
		Assert.Equal(1 * 10000 + 60, GlobalObject.GetPerfectClearStage());
		Assert.Equal(2 * 10000 + 10, GlobalObject.GetReleaseArea());
	}

	[Fact]
	public void CookieMultiplierExpiresAndItsRemainingTimeIsNeverNegative()
	{
		Assert.Equal(0, GlobalObject.GetHoshiBonusByItemRemainTime());
		GlobalObject.SetHoshiBonusByItem(2);
		Assert.InRange(GlobalObject.GetHoshiBonusByItemRemainTime(), 30 * Minute - 1000, 30 * Minute);
		Move(31 * Minute);
		Assert.Equal(0, GlobalObject.GetHoshiBonusByItem());
		// After 31 minutes the 30-minute multiplier has ended, and the remaining time is held at 0
		// rather than going negative.
		Assert.Equal(0, GlobalObject.GetHoshiBonusByItemRemainTime());
	}

	[Fact]
	public void CostumeSuitGrantsItsPieces()
	{
		GlobalObject.GetCostumeSuit(1, GlobalObject.ECostumeGetStasus.eCostumeGetHave);
		Assert.Equal(new[] { 0, 0, 2, 2, 0 }, GlobalObject.gGetCostume[..5]);
		// Suit 1 marks pieces 2 and 3 as owned (value 2), which counts as 2 of 12.
		Assert.Equal(2 * 10000 + 12, GlobalObject.GetCostumeGatheringCount());
	}

	[Fact]
	public void RewardedAdCallsExactlyOneCallbackOnce()
	{
		int reward = 0, error = 0;
		GlobalObject.instance.SetRewardAfter(() => reward++, () => error++);
		GlobalObject.instance.ShowRewardedAd();
		// The second call triggers neither callback, so each callback runs at most once.
		GlobalObject.instance.ShowRewardedAd();
		Assert.Equal(1, reward);
		Assert.Equal(0, error);
	}

	[Fact]
	public void RestoreGrantsEachPaidKindByItsIdAndEnds()
	{
		foreach (string id in new[] { "character_008", "costume_003", "bottling_003", "cookie_002", "starcandy_005", "adremove_001", "jewel_0030" })
			StoreAccount.MarkPaid("hk_jpn_" + id + "_app");
		GlobalObject.instance.RestorePurchase();
		// Flag 17 stays at 3 until the next frame, which sets it to 1.
		Assert.Equal(3, GlobalObject.GetFlag(17));
		Engine.Frame();
		Assert.Equal(1, GlobalObject.GetFlag(17));
		Assert.Equal(2, GlobalObject.gGetHoshikui[7]);
		Assert.Equal(2, GlobalObject.gGetCostumeSuit[2]);
		Assert.Equal(2, GlobalObject.gGetCostume[4]);
		// Several paid kinds land in the inventory as four non-zero slots.
		Assert.Equal(new[] { 3, 4, 5, 8 }, GlobalObject.gItemInventory.Where(i => i > 0).OrderBy(i => i));
		Assert.Equal(30, GlobalObject.GainJewel(0));
	}
}
