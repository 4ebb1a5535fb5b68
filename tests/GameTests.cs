/*
 * xUnit tests that build level 0 afresh in the constructor before each test, drive it through
 * Program.Play and read Program.Shown and the game's own fields. Application.Load resets only part
 * of the static engine state: Time.time keeps running and PlayerPrefs keep their values between
 * tests. Waits are traced at 50 frames a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine stand-in's static state, run one after another.
public class GameTests
{
    readonly Transform[] prefabs;

    public GameTests()
    {
        Application.levels = Program.Levels;
        Application.Load(0);
        prefabs = Dispenser.coin;
    }

    static T Get<T>(string name) => (T)(object)GameObject.Find(name).GetComponent(typeof(T));
    static Dispenser Dispenser => Get<Dispenser>("Dispenser");
    static Timer Timer => Get<Timer>("TimerText");
    /// <summary>
    /// Prefabs are outside the scene, so this finds only a dispensed copy; destroyed coins fail the
    /// bool test and are skipped.
    /// </summary>
    static Coin Current() => GameObject.scene.Select(g => (Coin)g.GetComponent(typeof(Coin))).FirstOrDefault(c => c);

    // Every draw gives the prefab at index i from now on; waits for that coin.
    Coin Spawn(int i)
    {
        Dispenser.coin = Enumerable.Repeat(prefabs[i], 8).ToArray();
        // 20 frames, longer than the 10 after which CoinIsDispensedAfterTheLastIsGone still finds
        // no coin.
        Program.Play("wait 0.4");
        return Current();
    }

    [Fact]
    public void CountdownShowsMinutesAndSeconds()
    {
        // Set before any frame runs; 50 frames later the text reads 1:58, and after 2975 frames in
        // all it has passed into the last minute at 0:59.
        Timer.Minutes = 1;
        Program.Play("wait 1");
        Assert.Equal("1:58", Program.Shown()[0]);
        Program.Play("wait 58.5");
        Assert.Equal("0:59", Program.Shown()[0]);
    }

    [Fact]
    public void RoundEndStoresScoreAndLoadsEndLevel()
    {
        Program.Play("wait 1");
        // Set after the first frame has run each Start; 58.1 s later, 59.1 s in all, the round has
        // ended, stored 7 and loaded the end level, whose text is then the only one shown.
        Dispenser.score = 7;
        Program.Play("wait 58.1");
        Assert.Equal(7, PlayerPrefs.GetInt("Score"));
        Assert.Equal(new[] { "Score:7" }, Program.Shown());
    }

    [Fact]
    public void LastFiveSecondsRemoveHoleAndGrowItsCollider()
    {
        var box = (BoxCollider)GameObject.Find("HoleCollider").collider;
        Program.Play("wait 53.5");
        Assert.NotNull(GameObject.Find("Hole"));
        Program.Play("wait 1");
        // Still there at 53.5 s and gone by 54.5 s, while the box taken earlier has grown from 1
        // to 5 in z.
        Assert.Null(GameObject.Find("Hole"));
        Assert.Equal((1f, 1f, 5f), (box.size.x, box.size.y, box.size.z));
    }

    [Fact]
    public void CoinIsDispensedAfterTheLastIsGone()
    {
        Program.Play("wait 0.2");
        Assert.Null(Current());
        var coin = Spawn(0);
        Assert.Equal(Dispenser.transform, coin.transform.parent);
        Assert.Equal("Score: 0", Program.Shown()[1]);
        // A drag of (-20, 20) moves the coin by a tenth, to (-2, 2) on SlotRosso; it is gone 10
        // frames later and the next coin is out within another 10.
        Program.Play("touch -20 20");
        Program.Play("wait 0.2");
        Assert.Null(Current());
        Program.Play("wait 0.2");
        Assert.NotNull(Current());
    }

    [Fact]
    public void TouchDragsCoinWithinItsLimits()
    {
        var coin = Spawn(0);
        Program.Play("touch 5 10");
        // (5, 10) moves a tenth, to (0.5, 1); (100, 0) would reach x 10.5 but stops at 2.5.
        Assert.Equal((0.5f, 1f), (coin.transform.position.x, coin.transform.position.y));
        Program.Play("touch 100 0");
        Assert.Equal((2.5f, 1f), (coin.transform.position.x, coin.transform.position.y));
    }

    [Fact]
    public void MouseDragsOnlyCoins()
    {
        var slot = GameObject.Find("SlotRosso").transform;
        // Screen (200, 500) maps to (-2, 2), SlotRosso's box, which stays put under the drag.
        Program.Play("press 200 500");
        Program.Play("move 250 450");
        Program.Play("release");
        Assert.Equal((-2f, 2f), (slot.position.x, slot.position.y));
        var coin = Spawn(0);
        // (400, 300) is the screen centre, over the coin at (0, 0); moving to (450, 350) carries
        // it to (0.5, 0.5), and the move after release leaves it there.
        Program.Play("press 400 300");
        Program.Play("move 450 350");
        Program.Play("release");
        Program.Play("move 500 300");
        Assert.Equal((0.5f, 0.5f), (coin.transform.position.x, coin.transform.position.y));
    }

    [Fact]
    public void CoinScoresInItsSlotAndLosesInAnother()
    {
        Spawn(0);
        Program.Play("touch -20 20");
        Assert.Equal(5, Dispenser.score);
        Spawn(0);
        Program.Play("touch 20 20");
        Assert.Equal(0, Dispenser.score);
        Assert.Null(Current());
    }

    [Fact]
    public void EndLevelShowsScoreAndTouchStartsNewRound()
    {
        PlayerPrefs.SetInt("Score", 12);
        Application.Load(1);
        Program.Play("wait 0.1");
        Assert.Equal(new[] { "Score:12" }, Program.Shown());
        Program.Play("tap");
        Program.Play("wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal("Score: 0", Program.Shown()[1]);
    }

    [Fact]
    public void MultipliersDoubleAndTripleUntilAWrongSlot()
    {
        // X2 into SlotGiallo gives 10, then X3 gives 40; a red coin in the wrong slot and then one
        // in its own slot leave 40 again.
        Spawn(6);
        Program.Play("touch 20 20");
        Assert.Equal(10, Dispenser.score);
        Spawn(7);
        Program.Play("touch 20 20");
        Assert.Equal(40, Dispenser.score);
        Spawn(0);
        Program.Play("touch 20 20");
        Spawn(0);
        Program.Play("touch -20 20");
        Assert.Equal(40, Dispenser.score);
    }

    [Fact]
    public void RainbowSlotAndSpecialCoinsTakeAnySlot()
    {
        Spawn(0);
        Program.Play("touch 0 20");
        Spawn(5);
        Program.Play("touch 20 -20");
        Assert.Equal(10, Dispenser.score);
    }

    [Fact]
    public void TimeCoinAddsFiveSecondsIntoTheNextMinute()
    {
        Spawn(4);
        // Less one 0.02 s frame, since the timer's Update runs before the trigger in the touch
        // frame; with 58.7 left, 63.7 carries into minute 1 with 3 whole seconds.
        var seconds = Timer.Seconds - 0.02f;
        Program.Play("touch 20 20");
        Assert.Equal((1f, (int)(seconds + 5 - 60)), (Timer.Minutes, Timer.Seconds));
        Program.Play("wait 10");
        Spawn(4);
        seconds = Timer.Seconds - 0.02f;
        Program.Play("touch 20 20");
        // Ten seconds later the sum stays under 60, so the minute is 0 and the seconds are not cut
        // to a whole number.
        Assert.Equal((0f, seconds + 5), (Timer.Minutes, Timer.Seconds));
    }
}
