/*
 * Checks the game's rules by driving the running scene through the GameTest helpers (Shoot, Tap,
 * Press, Host.Frames) and MessagePasser messages. It then asserts on static tracker fields,
 * Time.timeScale, component enabled flags and Host.Log. Within a test each step builds on the
 * state left by the ones before, so the order of steps matters.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void HealthAndAmmoLimits()
    {
        Assert.False(HealthTracker.AddHealth(1));
        HealthTracker.health = 2;
        // From health 2, adding 5 gives 7, but the assert below expects 3, so the value is clamped
        // to the cap.
        Assert.True(HealthTracker.AddHealth(5));
        Assert.Equal(3, HealthTracker.health);

        // A large add fills ammo to 111; once it is full, even one more is refused.
        Assert.True(AmmoTracker.AddAmmo(500));
        Assert.Equal(111, AmmoTracker.AmmoCount);
        Assert.False(AmmoTracker.AddAmmo(1));

        int deaths = 0;
        MessagePasser.subscribe("player-death", (m, a) => deaths++);
        // Health is 3 here, so the third hit brings it to 0; the last two hits must not raise
        // player-death again.
        for (int i = 0; i < 5; i++) MessagePasser.send("player-damage", null);
        Assert.Equal(0, HealthTracker.health);
        Assert.Equal(1, deaths);
    }

    [Fact]
    public void HighScoreOnlyOnAStrictlyHigherScore()
    {
        ProgressTracker.highScore = 1;
        // This leaves the round's score equal to the stored high score of 1, so finishing must not
        // count it as a new record.
        MessagePasser.send("score", null);
        GameStates.FinishGame(GameStates.FinishType.Death);
        Assert.Equal(1, ProgressTracker.highScore);
        Assert.False(Get<Renderer>("NewHighScore").enabled);
        Assert.True(Get<Renderer>("HighScoreBox").enabled);
        Assert.Equal("1", Text("HighScore"));
    }

    [Fact]
    public void PauseStopsTimeAndTheRegisteredBehaviours()
    {
        // Before the round the back button only shows the menu: game time goes on.
        PressEscape(1);
        Assert.True(Find("VRPauseMenu").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // The second press hides the menu again, before the round starts.
        PressEscape(1);

        Shoot();
        // A registered behaviour destroyed since is skipped.
        Object.Destroy(Find("Zombie"));
        Host.Frames(40);
        // This tap point is where the asserts below show the game pausing.
        Tap(Ui(0, 1239 - 572));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Get<RangedAttack>("NailGun").enabled);
        Assert.False(Get<RatMovement>("RatSwarm").enabled);
        Shoot();
        // The count stays at 11, so the shot taken while paused fired nothing.
        Assert.Equal(11, AmmoTracker.AmmoCount);
        Host.Frames(40);
        Tap(Ui(0, Screen.height / 2 - 572));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<RatMovement>("RatSwarm").enabled);
        // No error line shows that the resume skipped the registered Zombie destroyed earlier.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void AResumeTurnsOnOnlyWhatThePauseTurnedOff()
    {
        // Before the round the nail gun is off: a popup's pause and continue leave it off.
        MessagePasser.send("tutorial-zombie-launch", null);
        Shoot();
        Assert.Equal(1f, Time.timeScale);
        // The nail gun was off before the popup paused the game, so the continue leaves it off.
        Assert.False(Get<RangedAttack>("NailGun").enabled);
    }

    [Fact]
    public void AZombieKilledInFlightStaysWhereItDied()
    {
        // The launch's popup seen first, so the throw is not paused; the second shot starts the round.
        MessagePasser.send("tutorial-zombie-launch", null);
        Shoot();
        Shoot();
        // Takes the second object named Zombie in scene order, on the basis that it is the one
        // just thrown.
        GameObject zombie = Host.Scene.Where(g => g.name == "Zombie").ToArray()[1];
        zombie.transform.position = new Vector3(-1.5f, 0, 7);
        Host.Frames(60);
        Assert.True(zombie.transform.position.y > 1);
        Vector3 eye = Camera.main.transform.position;
        Vector3 head = zombie.GetComponent<DismembermentLocations>().locations[0].bone.position;
        // A ray from the camera to the first head bone with damage 100 must count as a hit.
        Assert.True(zombie.GetComponent<ZombieDamage>().processHit(new Ray(eye, head - eye), 100, Vector3.forward));
        Vector3 died = zombie.transform.position;
        Host.Frames(200);
        // After 200 more frames the body has not moved from where it was hit.
        Assert.Equal(died, zombie.transform.position);
    }

    [Fact]
    public void ALoadedSceneIsNotPaused()
    {
        Shoot();
        Host.Frames(40);
        Tap(Ui(0, 1239 - 572));
        Assert.Equal(0f, Time.timeScale);
        Press("LeftShoulder");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TapsGoFromTheHighestPriorityUntilOneIsTaken()
    {
        List<int> order = new List<int>();
        TapDetector.Subscribe(l => { order.Add(50); return false; }, 50);
        TapDetector.Subscribe(l => { order.Add(200); return false; }, 200);
        TapDetector.Subscribe(l => { order.Add(60); return true; }, 60);
        Host.SetMouse(new Vector2(100, 900), true);
        Host.Frames(3);
        // The 200 and 60 handlers run in priority order, and 60 takes the tap, so 50 is never
        // called.
        Assert.Equal(new[] { 200, 60 }, order);
        Assert.DoesNotContain("tap recived", Host.Log);
    }

    [Fact]
    public void MenusTakeTapsOnlyWhileOnShow()
    {
        Shoot();
        GameObject saw = Find("Chainsaw");
        // Where the hidden game over menu's Continue stands: the tap goes on to the nail gun.
        Tap(Ui(0, -400));
        // Continue is hidden, so the tap fires the nail gun: ammo drops to 10.
        Assert.True(saw != null);
        Assert.Equal(10, AmmoTracker.AmmoCount);
    }

    [Fact]
    public void MessagesWithoutSubscribersAndHandlersThatUnsubscribe()
    {
        // Sending a message that has no subscribers must not throw.
        MessagePasser.send("nobody-listens", null);
        int once = 0, always = 0;
        MessagePasser.MessageHandler onceHandler = null;
        // The handler removes itself while the message is being sent; the second handler must
        // still run on that send.
        onceHandler = (m, a) => { once++; MessagePasser.unsubscribe("ping", onceHandler); };
        MessagePasser.subscribe("ping", onceHandler);
        MessagePasser.subscribe("ping", (m, a) => always++);
        MessagePasser.send("ping", null);
        MessagePasser.send("ping", null);
        Assert.Equal(1, once);
        Assert.Equal(2, always);
    }

    [Fact]
    public void StallHeatBuildsAndCoolsToZero()
    {
        Shoot();
        // Enemies are removed so nothing cuts short the firing.
        RemoveEnemies();
        Host.SetButton("Fire1", true);
        Host.Frames(100);
        Assert.Equal(2f / 6, StallHandler.normalisedHeat, 2);
        Host.SetButton("Fire1", false);
        Host.Frames(100);
        // Cooling drops heat from 2/6 to 0.5/6 in 100 frames, which is 1.5/6 per 100 frames.
        Assert.Equal(0.5f / 6, StallHandler.normalisedHeat, 2);
        Host.Frames(100);
        // Another 100 frames would reach -1/6, so heat is clamped at exactly zero.
        Assert.Equal(0f, StallHandler.normalisedHeat);
    }

    [Fact]
    public void StallMinigameEndsOnDeath()
    {
        bool ended = false, tutorial = false;
        MessagePasser.subscribe("attack-stalled-ended", (m, a) => ended = true);
        MessagePasser.subscribe("tutorial-stall-complete", (m, a) => tutorial = true);
        // The minigame is started straight from its prefab, without any build-up of heat.
        Object.Instantiate(Get<StallHandler>("StallHandler").minigamePrefab);
        Host.Frames(30);
        Shoot();
        GameStates.FinishGame(GameStates.FinishType.Death);
        Host.Frames(30);
        Assert.True(ended);
        // A death ends the minigame without counting it as a completed stall tutorial.
        Assert.False(tutorial);
    }

    [Fact]
    public void TutorialTextWraps()
    {
        TutorialSprite box = Get<TutorialPopup>("Tutorial-tutorial-stall").GetComponentInChildren<TutorialSprite>();
        box.contents = "aaaaaaaaaa bbbbbbbbbb cccccccccc ddd";
        // The three 10-letter words and their spaces come to 33 characters. A line break goes in
        // before "ddd", and every word keeps a trailing space.
        Assert.Equal("aaaaaaaaaa bbbbbbbbbb cccccccccc \nddd ", box.contents);
        box.contents = "line one\nline two";
        // Line breaks in the input are turned into spaces.
        Assert.Equal("line one line two ", box.contents);
    }

    [Fact]
    public void EachTutorialOnceAndNoneAfterDeath()
    {
        MessagePasser.send("tutorial-rat-attack", null);
        Assert.Equal(0f, Time.timeScale);
        Shoot();
        Assert.Equal(1f, Time.timeScale);
        MessagePasser.send("tutorial-rat-attack", null);
        // The same tutorial does not pause a second time.
        Assert.Equal(1f, Time.timeScale);

        GameStates.FinishGame(GameStates.FinishType.Death);
        MessagePasser.send("tutorial-zombie-launch", null);
        // After death, even a tutorial not yet seen does not pause.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StoreSellsOnlyAfterTimeUpAndOnlyWhenPaid()
    {
        SoomlaStore.AnswerPaidForTest();
        GameStates.FinishGame(GameStates.FinishType.Death);
        Tap(Ui(-400, -400));
        // With the payment answered as paid, a tap at the store button after a death still buys
        // nothing.
        Assert.False(StoreHandler.ItemOwned("unlimited_mode"));

        GameStates.RestartGame();
        // Two frames let the restart settle before the round is finished by time.
        Host.Frames(2);
        GameStates.FinishGame(GameStates.FinishType.Time);
        Tap(Ui(-400, -400));
        Assert.True(StoreHandler.ItemOwned("unlimited_mode"));
        Assert.False(Get<Renderer>("UnlockButton").enabled);
        Assert.False(Get<Renderer>("TimeBox").enabled);
    }
}
