/*
 * Runs the whole game end to end, one test for each feature. Each test restarts the program
 * through Play.Start on a fresh or given save file, with the random seed fixed at 7. It then feeds
 * text commands (tap, press, release, wait, key, video, screen) through Play.Do and reads back the
 * UI tree, the world generator's children, Saver and Host's sound log. Play.Run is the shared step
 * that taps start and waits six seconds until the car drives, so most tests begin from a moving
 * car. Play.Ahead drops pooled cars, boxes and cans a set distance in front of the player to force
 * pickups and hits. Each Play.Do call also fails the test if Host recorded an error.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SpiritFrame;
using Xunit;

// One test a job, through the game as the program starts it.
public class JobTests
{
    /// <summary>
    /// Only direct children count, and only those whose own active flag is set; activeSelf ignores
    /// whether a parent is hidden.
    /// </summary>
    static Transform[] Active(Transform parent) { return parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray(); }

    [Fact]
    public void StartShowsTheStartScreenTheLaidOutRoadAndMusic()
    {
        Play.Start();
        // The screen command's output is matched as plain text, so checks like "Start/imgLogo:
        // fill 1" depend on the exact wording Host prints.
        string screen = Play.Do("wait 0.5", "screen");
        Assert.Contains("Start/imgLogo: fill 1", screen);
        Assert.Equal(1f, Play.Find("Start/imgLogo").GetComponent<Image>().color.a);
        Assert.False(Play.Shown("Run"));
        string[] world = Active(Play.World.transform).Select(t => t.name).ToArray();
        // These are the start-up layout counts, taken before any run: eight road segments and
        // sixteen buildings.
        Assert.Equal(8, world.Count(n => n == "Road1"));
        Assert.Equal(16, world.Count(n => n.StartsWith("Building")));
        // With seed 7, the layout holds an oil can or some box, but the test does not pin which
        // kind.
        Assert.Contains(world, n => n == "oilBox" || n.StartsWith("box"));
        Assert.NotEmpty(Active(Play.World.cars));
        Assert.Contains("playing: BgMusic (loop)", screen);
    }

    [Fact]
    public void StartingARunCountsDownShowsTheQuestsAndTheFirstOrderThenDrives()
    {
        Play.Start();
        // The button sound is checked in Host.OneShots, the list of one-shot sounds Host records.
        Play.Do("tap OnClickStart", "wait 1");
        Assert.Contains("Button", Host.OneShots);
        Assert.True(Play.Shown("Ready"));
        Assert.False(Play.Shown("Start"));
        // The three quest texts are read from under the End panel; counting the distinct non-empty
        // ones requires three different, filled texts.
        string[] quests = Enumerable.Range(1, 3).Select(i => Play.Text("End/mask/QuestDesc/QuestPanel" + i + "/ReadyText")).ToArray();
        Assert.Equal(3, quests.Distinct().Count(q => q.Length > 0));
        // Five seconds after the start tap, the first order panel is up with a distance of 2000.
        Play.Do("wait 4");
        Assert.True(Play.Shown("Order"));
        Assert.Equal("2000", Play.Text("Order/newDistance1"));
        Play.Do("wait 2");
        // Gas is never pressed here, so the growing x shows that the car drives forward on its own
        // once the countdown ends.
        float x = Play.Player.transform.position.x;
        Play.Do("wait 1");
        Assert.True(Play.Player.transform.position.x > x);
    }

    [Fact]
    public void GasSteeringAndNitroDriveTheCarAndTheScreenFollows()
    {
        Play.Start();
        Play.Run();
        Player player = Play.Player;
        // CarEngine_1 loops while the car idles. Three seconds of gas switch the loop to
        // CarEngine_2 and stop the first sound.
        Assert.Contains("CarEngine_1 (loop)", Play.Do("screen"));
        Play.Do("press gas", "wait 3");
        Assert.InRange(player.speed, 8f, 20f);
        string playing = Play.Do("screen");
        Assert.Contains("CarEngine_2 (loop)", playing);
        Assert.DoesNotContain("CarEngine_1", playing);
        Play.Do("tap nitrogen", "wait 1");
        // Nitro lifts the speed above 20.5, beyond the cap of 20 that the car falls back to once
        // the nitro is spent.
        Assert.True(player.speed > 20.5f);
        // Once the nitro has burnt out, the car slows back to its top speed.
        Play.Do("wait 4.5");
        Assert.Equal(20f, player.speed);
        Play.Do("press left", "wait 0.2", "release left");
        // A short press of left moves the car to positive z.
        Assert.True(player.transform.position.z > 0.1f);
        // The speed is shown as speed times ten, truncated; for example, a speed of 20 shows
        // "200".
        Assert.Equal(((int)(player.speed * 10)).ToString(), Play.Text("Run/texSpeed"));
        Assert.Equal(((int)player.OnTime).ToString(), Play.Text("Run/TimeNum"));
        // The distance text ends in "m", which is trimmed before parsing.
        Assert.InRange(int.Parse(Play.Text("Run/RunNum").TrimEnd('m')), 1, 1900);
        // By now the last fuel bar, OilBar4, has begun to drain.
        Assert.True(Play.Fill("Run/OilBar4") < 1f);
    }

    [Fact]
    public void DeliveringAnOrderCountsItsBoxesIntoCoinsShowsTheNextOrderAndPlacesTheArrow()
    {
        Play.Start();
        Play.Run();
        // The Listener is registered only after the run has started, and Single below needs
        // exactly one E_Order event during the 25 seconds of driving.
        Listener.Listen("E_Order");
        // A targetedNum of 3 makes the order finished here count as the fourth (completeNum 4).
        Play.Player.targetedNum = 3;
        // A box2 placed four units ahead lies on the car's path, so the order carries at least one
        // box2.
        Play.Ahead("box2", 4f);
        Play.Do("press gas", "wait 25");
        OrderArgs order = (OrderArgs)Listener.Heard.Single();
        Assert.Equal(4, order.completeNum);
        Assert.True(order.box2 >= 1);
        // From the fourth order on, orders are 35 times car 1's speed x 5, with 40 to 49 seconds.
        Assert.Equal(3500, order.newOrderDis);
        Assert.InRange(order.newOrderTime, 40, 49);
        Assert.True(Play.Shown("Order"));
        Assert.Equal("3500", Play.Text("Order/newDistance1"));
        float x = Play.Player.transform.position.x;
        // The arrow stands where the new order ends: its distance, 3500, is 1400 ahead on the road.
        Assert.Contains(Active(Play.World.transform), t => t.name == "arrow" && t.position.x > x + 1000f && t.position.x <= x + 1400f);
        // The first order's arrow, passed and back in the pool, no longer bobs.
        Transform pooled = Game.Instance.transform.Cast<Transform>().Single(t => t.name == "arrow");
        float y = pooled.position.y;
        Play.Do("wait 5");
        Assert.Equal(y, pooled.position.y);
        // Each box kind pays its own rate: 50, 100, 200, 500 and 1000 coins for box1 to box5. For
        // example, a single box2 and nothing else gives "100".
        int coins = 50 * order.box1 + 100 * order.box2 + 200 * order.box3 + 500 * order.box4 + 1000 * order.box5;
        Assert.Equal(coins.ToString(), Play.Text("Order/coinText1"));
        // Five seconds on, the order panel has closed again.
        Assert.False(Play.Shown("Order"));
    }

    [Fact]
    public void AFuelCanRefillsTheFuelBarsUpToFull()
    {
        Play.Start();
        Play.Run();
        // An OnTime of 1000 lets the 24 seconds of draining pass within the run; the game-over
        // test uses the same setting to end the run by fuel rather than by time.
        Play.Player.OnTime = 1000f;
        Play.Do("wait 24");
        // Fuel is summed over the bars, each filled from 0 to 1, so a full tank sums to 5.
        Func<float> fuel = () => Play.Player.OilBar.Sum(b => b.fillAmount);
        for (int can = 0; can < 3; can++)
        {
            // The check below expects before plus 1, capped at 5, and compares to one decimal
            // place, which leaves room for the drain during the 0.3 s. For example, 2.4 gives 3.4,
            // and 4.6 gives 5.
            float before = fuel();
            // The can is placed two units ahead, so 0.3 s later the car has reached it and the can
            // is inactive.
            GameObject oil = Play.Ahead("oilBox", 2f);
            Play.Do("wait 0.3");
            Assert.False(oil.activeSelf);
            // A can adds a fifth of the tank, one bar here, and stops at full.
            Assert.Equal(Math.Min(5f, before + 1f), fuel(), 1);
        }
    }

    [Fact]
    public void PassingACarGivesTheBonusAndBumpingOnePushesItAndSlowsThePlayer()
    {
        Play.Start();
        Play.Run();
        int coins = int.Parse(Play.Text("Run/texCoin"));
        // Car1 is placed at z 1.2, off the z 0 line that the other placements use, so the player
        // drives past it without hitting it.
        Play.Ahead("Car1", 6f, 1.2f);
        // OneShots is cleared first, so the Car_Pass check can only match a sound played by this
        // pass.
        Host.OneShots.Clear();
        Play.Do("press gas", "wait 2", "release gas");
        Assert.True(int.Parse(Play.Text("Run/texCoin")) >= coins + 5);
        Assert.Contains("Car_Pass", Host.OneShots);
        // Car2 sits at z 0, three units ahead, so it is hit. The player drops to minSpeed, and the
        // bumped car is pushed above 20.
        Car car = Play.Ahead("Car2", 3f).GetComponent<Car>();
        Play.Do("wait 0.2");
        Assert.Equal(Play.Player.minSpeed, Play.Player.speed);
        Assert.True(car.getSpeed() > 20f);
    }

    [Fact]
    public void ARocketDestroysACarAhead()
    {
        Play.Start();
        Play.Run();
        // The Car3 eight units ahead must be gone half a second after the rocket is fired.
        GameObject car = Play.Ahead("Car3", 8f);
        Play.Do("tap rocketShot", "wait 0.5");
        Assert.False(car.activeSelf);
        // Single requires exactly one active Rocket in the world. Its Bomb child is shown after
        // the hit, and the rocket itself is inactive two seconds after firing.
        Rocket rocket = Active(Play.World.transform).Single(t => t.name == "Rocket").GetComponent<Rocket>();
        Assert.True(rocket.Bomb.activeSelf);
        Play.Do("wait 1.5");
        Assert.False(rocket.gameObject.activeSelf);
    }

    [Fact]
    public void TheRoadNeverEndsAndComesFromThePool()
    {
        Play.Start();
        Play.Run();
        Play.Do("press gas", "wait 20");
        float x = Play.Player.transform.position.x;
        Transform[] roads = Active(Play.World.transform).Where(t => t.name == "Road1").ToArray();
        Assert.Equal(8, roads.Length);
        // The farthest active segment lies more than 150 units ahead of the car, so road is laid
        // well before the car reaches it.
        Assert.True(roads.Max(r => r.position.x) > x + 150f);
        // More than 20 segments were driven past, yet fewer than 10 were ever made.
        Assert.True(x > 600f);
        // Segments are either in the world or pooled under Game.Instance, so the sum counts every
        // segment made. With eight active, a sum below 10 leaves at most one pooled.
        Assert.True(roads.Length + Game.Instance.transform.Cast<Transform>().Count(t => t.name == "Road1") < 10);
        // However often a piece was laid, it goes back to the pool once.
        foreach (Item item in Active(Play.World.transform).Concat(Active(Play.World.cars)).SelectMany(t => t.gameObject.GetComponents<Item>()))
            Assert.Single(((Delegate)item.GetType().GetField("GoDead", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item)).GetInvocationList());
    }

    [Fact]
    public void PauseStopsTheRunAndResumeGoesOn()
    {
        Play.Start();
        Play.Run();
        // Pause sets the state to Wait and freezes the car: its x stays exactly the same over the
        // next second.
        Play.Do("tap OnClickPause", "wait 1");
        Assert.True(Play.Shown("Pause"));
        Assert.Equal(GameState.Wait, Game.Instance.state);
        float x = Play.Player.transform.position.x;
        Play.Do("wait 1");
        Assert.Equal(x, Play.Player.transform.position.x);
        Play.Do("tap OnClickResume", "wait 1");
        Assert.False(Play.Shown("Pause"));
        Assert.True(Play.Player.transform.position.x > x);
    }

    [Theory]
    [InlineData("time")]
    [InlineData("fuel")]
    [InlineData("button")]
    public void GameOverSavesScoreBestAndCoinsAndOffersTheNextCar(string by)
    {
        Play.Start();
        Play.Run();
        // Two coins are added first, so the coin totals are above zero in every case, even when
        // the score is 0.
        Play.Do("tap OnClickAddCoin", "tap OnClickAddCoin");
        if (by == "fuel")
            Play.Player.OnTime = 1000f;
        // Each case ends the run its own way. The button ends it at once, time ends it within 30
        // s, and with OnTime at 1000 the 60 s wait empties the fuel.
        Play.Do(by == "button" ? "tap OnClickEnd" : by == "time" ? "wait 30" : "wait 60", "wait 2");
        int coins = int.Parse(Play.Text("Run/texCoin"));
        Assert.True(Play.Shown("End"));
        Assert.Equal(GameState.End, Game.Instance.state);
        Assert.Equal(coins, Saver.GetCoin());
        // Ending by button scores 0, while ending by time or by fuel scores the run's coins. The
        // best score matches either way, for example "Best:0" on a fresh save.
        int score = by == "button" ? 0 : coins;
        Assert.Equal(score.ToString(), Play.Text("End/texScore"));
        Assert.Equal("Best:" + score, Play.Text("End/texHiScore"));
        Assert.Equal(score, Saver.GetHiScore());
        Assert.Equal(coins.ToString(), Play.Text("End/texCoin"));
        // The next car costs 300 on a fresh save, and progress shows as coins over price, for
        // example "2/300".
        Assert.Equal("300", Play.Text("End/carPrice"));
        Assert.Equal(coins + "/300", Play.Text("End/progText"));
        if (by == "fuel")
            Assert.Equal(0f, Play.Fill("Run/OilBar0"));
        // Once the run has ended, coin events no longer reach the run's counter.
        Play.Do("tap OnClickAddCoin");
        Assert.Equal(coins.ToString(), Play.Text("Run/texCoin"));
    }

    [Fact]
    public void RestartFromTheEndScreenAndStartAgainStraightFromIt()
    {
        Play.Start();
        Play.Run();
        Play.Do("tap OnClickEnd", "wait 2");
        Player before = Play.Player;
        Play.Do("tap OnClickRestart", "wait 1");
        // The old Player compares equal to null after the restart, so restarting does not reuse
        // it.
        Assert.True(before == null);
        Assert.True(Play.Shown("Start"));
        Assert.False(Play.Shown("End"));
        // Restarting lays out the eight road segments again.
        Assert.Equal(8, Active(Play.World.transform).Count(t => t.name == "Road1"));
        Play.Run();
        // From the end screen, start goes straight to the ready countdown without passing through
        // the start screen.
        Play.Do("tap OnClickEnd", "wait 2", "tap OnClickStart", "wait 1");
        Assert.False(Play.Shown("Start"));
        Assert.True(Play.Shown("Ready"));
        Assert.False(Play.Shown("End"));
    }

    [Fact]
    public void TheGarageBrowsesWrapsRoundMakesAnOwnedCarCurrentAndCloses()
    {
        // The save marks the Van as owned from the start.
        Play.Start(Play.Prefs("Role_3_Van=1"));
        // The car shown in the garage is the single active child of transContent.
        Func<Image> centre = () => Active(Play.Find("Role/transContent")).Single().GetComponent<Image>();
        Play.Do("tap OnClickRole", "wait 1");
        Assert.Equal("Hatch", centre().sprite.name);
        Assert.Equal(8, Play.Find("Role/transBar").childCount);
        Play.Do("tap LeftBtn");
        Assert.Equal("Sport", centre().sprite.name);
        // The Sport is drawn black, and browsing to it already makes role 1 the saved role.
        Assert.Equal(Color.black, centre().color);
        Assert.Equal(1, Saver.GetRole());
        Play.Do("tap RightBtn", "tap RightBtn", "tap RightBtn");
        Assert.Equal("Van", centre().sprite.name);
        Assert.Equal(3, Saver.GetRole());
        // Once the boxes have settled, dragging them more than half a gap left steps to the next car.
        Play.Do("wait 1", "key Mouse0");
        ((RectTransform)Play.Find("Role/transContent")).anchoredPosition += new Vector2(-200f, 0f);
        // The 200-unit drag to the left is more than half a gap, so EndDrag steps from the Van to
        // the Pickup.
        Play.Do("wait 0.1");
        Play.Find("Role").GetComponent<UIRole>().EndDrag();
        Assert.Equal("Pickup", centre().sprite.name);
        Play.Do("tap OnClickRoleBack", "wait 1");
        Assert.False(Play.Shown("Role"));
    }

    [Fact]
    public void CarsUnlockFromTheEndScreenAndTheGarageButNotWithTooFewCoins()
    {
        Play.Start(Play.Prefs("S_Coins=1600"));
        // Unlocking from the end screen costs 300, so 1600 becomes 1300. The Taxi becomes owned
        // and current, and the next price shown is 600.
        Play.Do("tap OnClickEnd", "wait 2", "tap OnClickUnlock2", "wait 3");
        Assert.Equal(1300, Saver.GetCoin());
        Assert.True(Saver.GetRoleOwn(2, "Taxi"));
        Assert.Equal(2, Saver.GetRole());
        Assert.Equal("Taxi", Play.Find("Unlock/transBtnNewRole").GetComponent<Image>().sprite.name);
        Assert.Equal("1300/600", Play.Text("End/progText"));
        // The garage unlock of the Van costs 1000, so 1300 becomes 300.
        Play.Do("tap OnClickRestart", "wait 1", "tap OnClickRole", "wait 1", "tap RightBtn", "tap OnClickUnlock", "wait 3");
        Assert.Equal(300, Saver.GetCoin());
        Assert.True(Saver.GetRoleOwn(3, "Van"));
        Assert.Equal(3, Saver.GetRole());
        Assert.Equal("Van", Play.Find("Unlock/transBtnNewRole").GetComponent<Image>().sprite.name);
        // With only 300 coins left, the Pickup unlock fails. The coin display is scaled up
        // instead, and neither the coins nor the role change.
        Play.Do("tap RightBtn", "tap OnClickUnlock", "wait 0.1");
        Assert.True(Play.Find("Role/transCoin").localScale.x > 1f);
        Assert.Equal(300, Saver.GetCoin());
        Assert.False(Saver.GetRoleOwn(4, "Pickup"));
        Assert.Equal(3, Saver.GetRole());
        // With every car owned, a random unlock has nothing to draw and takes no coins.
        foreach (PlayerInfo info in Game.Instance.StaticData.PlayerInfo.Values)
            Saver.SetRoleOwn(info.id, info.name);
        Saver.SetCoin(1000);
        Play.Find("Role").GetComponent<UIRole>().isRandom = true;
        Play.Do("tap OnClickUnlock", "wait 0.1");
        Assert.Equal(1000, Saver.GetCoin());
    }

    [Fact]
    public void TheGiftCountsDownIsClaimedAndItsTimerStartsAgain()
    {
        // The saved timer is set to five minutes ago plus ten seconds, and only its day, hour,
        // minute and second are written. The countdown check below expects 1 to 10 seconds left.
        DateTime set = DateTime.Now.AddSeconds(10 - 5 * 60);
        Play.Start(Play.Prefs("Timer_D=" + set.Day, "Timer_H=" + set.Hour, "Timer_M=" + set.Minute, "Timer_S=" + set.Second));
        Play.Do("tap OnClickEnd", "wait 1");
        Assert.True(Play.Shown("End/Gift/texGift"));
        Assert.False(Play.Shown("End/Gift/imgBtnGift"));
        Assert.InRange(int.Parse(Play.Text("End/Gift/texGift").TrimEnd('s')), 1, 10);
        // After 12 more seconds, the countdown has passed and the claim button shows.
        Play.Do("wait 12");
        Assert.True(Play.Shown("End/Gift/imgBtnGift"));
        int coins = Saver.GetCoin();
        Play.Do("tap OnClickGift", "wait 1");
        int gift = Saver.GetCoin() - coins;
        // The gift pays 100 to 149 coins, and its text shows the amount with a leading "+".
        Assert.InRange(gift, 100, 149);
        Assert.Equal("+" + gift, Play.Text("End/Gift/texGift"));
        Assert.Equal(Saver.GetCoin() + "/300", Play.Text("End/progText"));
        // Claiming restarts the timer. The saved minute is the current one or the one before, in
        // case the minute rolled over during the test.
        Assert.InRange(Saver.GetTimer("M"), DateTime.Now.AddMinutes(-1).Minute, DateTime.Now.Minute);
    }

    [Fact]
    public void QuestsAreCountedCompletedForAHundredCoinsAndAVideoUnlocksOne()
    {
        // Slot 1 holds quest 3: collect 100 coins in one run.
        Play.Start(Play.Prefs("Quest1=3", "Quest2=1", "Quest3=2"));
        Play.Run();
        // The awards claim and the end tap both come before coins is read, so the 100-coin gain
        // during the two-second wait is the quest reward alone.
        MVC.SendEvent("E_Awards");
        Play.Do("tap OnClickAwards", "tap OnClickEnd");
        int coins = Saver.GetCoin();
        Play.Do("wait 2");
        Assert.Equal(coins + 100, Saver.GetCoin());
        // Quest 3 moves to level 2, and slot 1 is emptied (ID 0) until a video is watched.
        Assert.Equal(2, Saver.GetQuestLv(3));
        Assert.Equal(0, Saver.GetQuest1ID());
        GameObject questBg = Play.Find("End/mask/QuestDesc/QuestPanel1/QuestBg").gameObject;
        Assert.False(questBg.activeSelf);
        Assert.True(Play.Shown("End/mask/QuestDesc/QuestPanel1/videoBtn"));
        // Tapping the video button only asks the ad side for video 1. The "video 1" command then
        // delivers the finished video, which refills the slot with a quest that differs from the
        // other two.
        Assert.Contains("showVideo(1)", Play.Log(() => Play.Do("tap OnClickVideo1")));
        Play.Do("video 1");
        Assert.True(questBg.activeSelf);
        Assert.NotEqual(0, Saver.GetQuest1ID());
        Assert.Equal(3, new[] { Saver.GetQuest1ID(), Saver.GetQuest2ID(), Saver.GetQuest3ID() }.Distinct().Count());
    }

    [Fact]
    public void TheAwardsPanelShowsOnItsEventAndItsClaimSavesTheCoins()
    {
        Play.Start();
        MVC.SendEvent("E_Awards");
        Assert.True(Play.Shown("Awards"));
        // The first character of the amount text is stripped before parsing. The amount, 1000 to
        // 1499, is claimed into an empty save, so the coins equal it.
        int amount = int.Parse(Play.Text("Awards/awardsNum").Substring(1));
        Assert.InRange(amount, 1000, 1499);
        Play.Do("tap OnClickAwards");
        Assert.False(Play.Shown("Awards"));
        Assert.Equal(amount, Saver.GetCoin());
    }

    [Fact]
    public void TheShopOpensAndCloses()
    {
        Play.Start();
        // The shop shows within half a second and is gone a second after its back button.
        Play.Do("tap OnClickShop", "wait 0.5");
        Assert.True(Play.Shown("Shop"));
        Play.Do("tap OnClickShopBack", "wait 1");
        Assert.False(Play.Shown("Shop"));
    }

    [Fact]
    public void TheNitroAndRocketButtonsEmptyOnATapAndRecharge()
    {
        Play.Start();
        Play.Run();
        foreach (string button in new[] { "nitro", "rocket" })
        {
            Assert.True(Play.Shown("Run/" + button + "/GameObjBtn"));
            // A tap hides the button and drops its charge fill below 0.1. A second tap is refused
            // with "not ready", and five seconds recharge the button.
            Play.Do("tap " + (button == "nitro" ? "nitrogen" : "rocketShot"), "wait 0.2");
            Assert.False(Play.Shown("Run/" + button + "/GameObjBtn"));
            Assert.True(Play.Fill("Run/" + button + "/fullObj") < 0.1f);
            Assert.Contains("not ready", Play.Do("tap " + (button == "nitro" ? "nitrogen" : "rocketShot")));
            Play.Do("wait 5");
            Assert.True(Play.Shown("Run/" + button + "/GameObjBtn"));
        }
    }

    [Fact]
    public void TheEndScreensBuyBarLooksPressedWhileHeld()
    {
        Play.Start(Play.Prefs("S_Coins=500"));
        Play.Do("tap OnClickEnd", "wait 2", "press bar");
        Image bar = Play.Find("End/bar").GetComponent<Image>();
        // While the bar is held, it shows ButtonDownImg and bbtnDown is true. On release its
        // sprite goes back to null.
        Assert.Equal("ButtonDownImg", bar.sprite.name);
        Assert.True(bar.GetComponent<ButtonClick>().bbtnDown);
        Play.Do("release bar");
        Assert.False(bar.GetComponent<ButtonClick>().bbtnDown);
        Assert.Null(bar.sprite);
    }

    [Fact]
    public void SavedProgressSurvivesANewStart()
    {
        Play.Start();
        Play.Run();
        // One coin is added, then the run ends by time within 30 s, so the coins and the best
        // score are saved.
        Play.Do("tap OnClickAddCoin", "wait 30");
        int coins = Saver.GetCoin(), best = Saver.GetHiScore(), quest = Saver.GetQuest2ID();
        Assert.True(best > 0);
        // Restarting on the same save file shows the saved coins and best score, keeps the quest
        // slot, and carries the coins into the garage.
        Play.Start(Play.Save);
        Assert.Contains("saved: coins " + coins + " best " + best, Play.Do("screen"));
        Assert.Equal(quest, Saver.GetQuest2ID());
        Play.Do("tap OnClickRole", "wait 1");
        Assert.Equal(coins.ToString(), Play.Text("Role/texCoin"));
    }

    [Fact]
    public void AndroidsBackKeyOnTheStartRunPauseAndEndScreens()
    {
        Play.Start();
        // On the start screen, the back key calls the platform's onBack, which Play.Log catches on
        // standard error.
        Assert.Contains("onBack", Play.Log(() => Play.Do("key Escape")));
        Play.Run();
        Play.Do("key Escape", "wait 1");
        Assert.True(Play.Shown("Pause"));
        Assert.Equal(GameState.Wait, Game.Instance.state);
        // The run's own back key pauses again, so the pause screen stays.
        Play.Do("key Escape", "wait 1");
        Assert.True(Play.Shown("Pause"));
        // On the end screen, the back key returns to the start screen.
        Play.Do("tap OnClickEnd", "wait 2", "key Escape", "wait 1");
        Assert.True(Play.Shown("Start"));
    }

    [Fact]
    public void TheAddScoreAddCoinAndAddBlockButtons()
    {
        Play.Start();
        Play.Run();
        Play.Do("tap OnClickAddScore");
        // The add-score button raises the model's score directly, from 0 to 1.
        Assert.Equal(1, MVC.GetModel<GameModel>().Score);
        int coins = int.Parse(Play.Text("Run/texCoin"));
        Play.Do("tap OnClickAddCoin");
        Assert.Equal(coins + 1, int.Parse(Play.Text("Run/texCoin")));
        Transform spawner = GameObject.FindGameObjectWithTag("Spawner").transform;
        Play.Do("tap OnClickAddBlock", "wait 0.5");
        // AddBlock puts one Block child under the Spawner within half a second, and a second later
        // it is gone.
        Assert.StartsWith("Block", Active(spawner).Single().name);
        Play.Do("wait 1");
        Assert.Empty(Active(spawner));
    }

    [Fact]
    public void TheAdCallsReachTheAdStandIn()
    {
        string log = Play.Log(() =>
        {
            Play.Start();
            Play.Run();
            Play.Do("tap OnClickPause", "wait 1", "tap OnClickResume", "tap OnClickEnd", "wait 2", "tap OnClickVideo1", "tap OnClickRestart");
        });
        // Each ad call is logged to standard error as "currentActivity." plus the call, and
        // Play.Log gathers that output.
        foreach (string call in new[] { "showBanner", "showNative", "showInterstitial(PAGE_PAUSE)", "hideNative", "showVideo(1)", "hideIcon" })
            Assert.Contains("currentActivity." + call, log);
    }

    [Fact]
    public void ToolsLoadImageFromAFileUrl()
    {
        Play.Start();
        string file = Path.GetTempFileName();
        File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 3, 0, 0, 0, 2 });
        Image image = new GameObject("image", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        Game.Instance.StartCoroutine(Tools.LoadImage(new Uri(file).AbsoluteUri, image));
        Play.Do("wait 0.1");
        Assert.Equal(3, image.sprite.texture.width);
        Assert.Equal(2, image.sprite.texture.height);
    }

    [Fact]
    public void TextPosKeepsItsElementAfterItsText()
    {
        Play.Start();
        Play.Run();
        Play.Do("wait 0.1");
        // The unit label's x equals RunNum's preferred width, which the stub UI sets at ten per
        // character, so the label sits just after the distance text.
        Assert.Equal(Play.Player.RunNum.preferredWidth, Play.Find("Run/unit").localPosition.x);
        Assert.True(Play.Player.RunNum.preferredWidth > 0f);
    }
}
