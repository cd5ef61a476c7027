/*
 * Checks game rules as xUnit facts, each starting a play session with Play.Start, sometimes seeded
 * with stored preferences. The facts read the static car and quest tables, drive the three quest
 * save slots through Saver, run the gift and quest countdowns, and sample which box kinds spawn on
 * a road.
 */
using System;
using System.Linq;
using UnityEngine;
using SpiritFrame;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void StaticDataReadsThePlayerAndQuestTablesAsTheGameReadsThem()
    {
        Play.Start(Play.Prefs("QuestLv_1=2"));
        var cars = Game.Instance.StaticData.PlayerInfo;
        // Sorting the keys makes the check ignore dictionary order; exactly ids 1 through 8 are
        // cars.
        Assert.Equal(Enumerable.Range(1, 8), cars.Keys.OrderBy(k => k));
        PlayerInfo first = cars[1];
        Assert.Equal(new object[] { 1, "Hatch", "0", 20f, 0.3f, 0.55f, 60f },
            new object[] { first.id, first.name, first.price, first.speed, first.acceleration, first.handLing, first.oil });
        // The last row is kept apart: the top stats that the stat bars divide by.
        PlayerInfo top = Game.Instance.StaticData.GetPlayerLock();
        Assert.Equal(-1, top.id);
        // Each car stat is at most the top row's, so a stat divided by it stays at or below 1.
        Assert.All(cars.Values, c => Assert.True(c.speed <= top.speed && c.acceleration <= top.acceleration
            && c.handLing <= top.handLing && c.oil <= top.oil && Game.Instance.Atlas.UIRolesSprites.ContainsKey(c.name)));
        Assert.Equal(9, DataTools.GetQuestListLength());
        Assert.Equal("E_OnceCross", DataTools.GetQuestName(1));
        // The text is two halves around the target number, which is 20 for quest 1 with QuestLv_1
        // set to 2.
        Assert.Equal("Pass 20 cars in one run", DataTools.GetQuestDesc1(1) + DataTools.GetQuestNum(1) + DataTools.GetQuestDesc2(1));
        // Id 0, the empty-slot value below, gives a target of 0.
        Assert.Equal(0, DataTools.GetQuestNum(0));
    }

    [Fact]
    public void SaverDrawsThreeDifferentQuestsKeepsAHeldOneAndDrawsAgainOnceOneIsDone()
    {
        Play.Start();
        Assert.Equal(0, Saver.GetQuest1ID());
        for (int slot = 1; slot <= 3; slot++)
            Saver.SelectQuest(slot);
        int[] ids = { Saver.GetQuest1ID(), Saver.GetQuest2ID(), Saver.GetQuest3ID() };
        Assert.Equal(3, ids.Distinct().Count());
        Assert.All(ids, id => Assert.InRange(id, 1, 8));
        // Selecting a slot that already holds a quest keeps it.
        Saver.SelectQuest(2);
        Assert.Equal(ids[1], Saver.GetQuest2ID());
        // Completing the quest raises its level from 1 to 2 and empties its slot.
        Saver.SetQuestLv(ids[1]);
        Assert.Equal(0, Saver.GetQuest2ID());
        Assert.Equal(2, Saver.GetQuestLv(ids[1]));
        Saver.SelectQuest(2);
        // A redraw skips 0 and the quests held in the other two slots.
        Assert.DoesNotContain(Saver.GetQuest2ID(), new[] { 0, ids[0], ids[2] });
    }

    [Fact]
    public void AQuestCompletedAtItsLastLevelKeepsThatLevelAndItsTarget()
    {
        // Quest 5 sits in slot 1 at level 3 before completion.
        Play.Start(Play.Prefs("Quest1=5", "Quest_5=1", "QuestLv_5=3"));
        Saver.SetQuestLv(5);
        Assert.Equal(3, Saver.GetQuestLv(5));
        Assert.Equal(5, DataTools.GetQuestNum(5));
    }

    [Fact]
    public void TheGiftAndQuestTimersShowTheTimeLeftAndUnlockAtZero()
    {
        Play.Start();
        UIGift gift = Play.Find("End/Gift").GetComponent<UIGift>();
        Saver.SetTimer();
        Assert.False(gift.IsGiftAvailable);
        // Either label is accepted in case one second passes.
        Assert.Matches("^(5min 0s|4min 59s)$", Play.Text("End/Gift/texGift"));
        // Setting RemainSec refreshes the label, and under a minute only seconds show.
        gift.RemainSec = 45;
        Assert.Equal("45s", Play.Text("End/Gift/texGift"));
        // Hiding the button first shows that reaching zero turns it back on.
        gift.imgBtnGift.gameObject.SetActive(false);
        gift.RemainSec = 0;
        Assert.True(gift.IsGiftAvailable);
        Assert.True(gift.imgBtnGift.gameObject.activeSelf);

        UIQuest quest = Play.Find("End/mask/QuestDesc/QuestPanel1").GetComponent<UIQuest>();
        Saver.SetTimerQuest(1);
        Assert.False(quest.IsGiftAvailable);
        Assert.Matches("^(60min 0s|59min 59s)$", Play.Text("End/mask/QuestDesc/QuestPanel1/QuestTime"));
        // A second argument of 1 makes the quest reward available at once.
        Saver.SetTimerQuest(1, 1);
        Assert.True(quest.IsGiftAvailable);
    }

    [Fact]
    public void BoxOddsOpenRarerBoxesAsMoreOrdersAreDone()
    {
        Play.Start();
        GameObject road = Play.World.transform.Cast<Transform>().First(t => t.name == "Road1").gameObject;
        Func<int, int, string[]> draw = (done, times) =>
        {
            Play.Player.targetedNum = done;
            return Enumerable.Range(0, times).Select(i =>
            {
                // The new box is the world's last child; unspawning returns it to the pool before
                // the next draw.
                Play.World.SpawnBox(road, 0);
                GameObject box = Play.World.transform.GetChild(Play.World.transform.childCount - 1).gameObject;
                Game.Instance.ObjectPool.Unspawn(box);
                return box.name;
            }).Distinct().OrderBy(n => n).ToArray();
        };
        Assert.Equal(new[] { "box1" }, draw(1, 300));
        Assert.Equal(new[] { "box1", "box2" }, draw(2, 300));
        Assert.Equal(new[] { "box1", "box2", "box3", "box4" }, draw(6, 300));
        // Box5 is rare, so it takes ten done orders and 1000 draws to appear.
        Assert.Equal(new[] { "box1", "box2", "box3", "box4", "box5" }, draw(10, 1000));
    }
}
