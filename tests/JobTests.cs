using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of shared/JOBS.md, played in the scene the start builds.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// The round starts within the shot's own two frames, so the enabled parts and the ammo count
    /// of 11 are checked with no extra frames; only the ammo display's position waits 30 frames.
    /// </summary>
    [Fact]
    public void StartRound()
    {
        Shoot();
        Assert.True(Find("Dingus").activeSelf);
        Assert.True(Find("StallHandler").activeSelf);
        Assert.True(Get<RangedAttack>("NailGun").enabled);
        Assert.True(Get<PickupCollector>("PickupCollector").enabled);
        Assert.Equal(11, AmmoTracker.AmmoCount);
        Host.Frames(30);
        Assert.Equal(-1180f, Find("AmmoDisplay").transform.position.x, 1);

        // Two frames after RestartGame the round is expected to be running again without another
        // shot at the start object.
        GameStates.RestartGame();
        Host.Frames(2);
        Assert.True(Find("Dingus").activeSelf);
        Assert.True(Get<RangedAttack>("NailGun").enabled);
    }

    /// <summary>
    /// A menu in view sits at 0 on the axis checked, and one sent away lies below -2000 on x
    /// (sideways) or y (down); 60 frames follow each tap so that move can finish before positions
    /// are read.
    /// </summary>
    [Fact]
    public void Menus()
    {
        RemoveEnemies();
        // Nothing in the game goes to these menus: shown as a caller would.
        MenuNavigation.GoTo("Menu-Pre-Game", 1f);
        // Ui gives pixel offsets from the screen centre, so (-900, -100) is 900 pixels left of
        // centre and 100 below it.
        Tap(Ui(-900, -100));
        Host.Frames(60);
        Assert.Equal(0f, Find("Menu-Equipment-Select").transform.position.x, 1);
        Assert.True(Find("Menu-Pre-Game").transform.position.x < -2000);

        // Two different taps, one at (-900, 300) and one at (-100, 300), each bring the pre-game
        // menu back from equipment select.
        Tap(Ui(-900, 300));
        Host.Frames(60);
        Assert.Equal(0f, Find("Menu-Pre-Game").transform.position.x, 1);
        Tap(Ui(-900, -100));
        Host.Frames(60);
        Tap(Ui(-100, 300));
        Host.Frames(60);
        Assert.Equal(0f, Find("Menu-Pre-Game").transform.position.x, 1);

        // Sending the pre-game menu down is what starts play, so the nail gun must be on
        // afterwards.
        Tap(Ui(0, -100));
        Host.Frames(60);
        Assert.True(Find("Menu-Pre-Game").transform.position.y < -2000);
        Assert.True(Get<RangedAttack>("NailGun").enabled);

        MenuNavigation.GoTo("Menu-Post-Game", 1f);
        // No frames beyond Tap's own two run here, so each post-game choice must take effect
        // within them: the right-hand tap keeps play going, and the left-hand one returns to the
        // start object with the nail gun off.
        Tap(Ui(300, -600));
        Assert.True(Get<RangedAttack>("NailGun").enabled);
        MenuNavigation.GoTo("Menu-Post-Game", 1f);
        Tap(Ui(-300, -600));
        Assert.NotNull(Get<StartMenu>("StartObject"));
        Assert.False(Get<RangedAttack>("NailGun").enabled);
    }

    [Fact]
    public void ChainsawAttack()
    {
        Shoot();
        GameObject rats = Find("RatSwarm");
        // The swarm is put 3.6 ahead at height 1, near enough that two frames of Fire1 land a hit.
        rats.transform.position = new Vector3(0, 1, 3.6f);
        Host.SetButton("Fire1", true);
        Host.Frames(2);
        // One hit is expected to leave the swarm with four children.
        Assert.Equal(4, rats.transform.childCount);
        Assert.Contains(Host.Scene, g => g.GetComponent<AudioSource>() != null && g.GetComponent<AudioSource>().clip.name == "chainsaw-hit");
        Host.Frames(3);
        // Still in the hit cooldown: no second hit.
        Assert.Equal(4, rats.transform.childCount);
        AudioSource[] saw = Find("Dingus").GetComponents<AudioSource>();
        // Of Dingus's two AudioSources, the second is louder while Fire1 is held and the first
        // after release, so this check depends on the order of the components.
        Assert.True(saw[1].volume > saw[0].volume);

        Host.SetButton("Fire1", false);
        // 30 frames of full Left_X_Axis are expected to carry the chainsaw to x 0.5.
        Host.SetAxis("Left_X_Axis", 1);
        Host.Frames(30);
        Assert.Equal(0.5f, Find("Chainsaw").transform.position.x, 1);
        Assert.True(saw[0].volume > saw[1].volume);
    }

    [Fact]
    public void ChainsawStall()
    {
        Shoot();
        RemoveEnemies();
        Host.SetButton("Fire1", true);
        // With nothing to cut, 305 frames of holding Fire1 stall the saw: Dingus goes inactive,
        // the nail gun stops and the gauge fills to scale 1.
        Host.Frames(305);
        Host.SetButton("Fire1", false);
        Assert.False(Find("Dingus").activeSelf);
        Assert.False(Get<RangedAttack>("NailGun").enabled);
        Assert.Equal(1f, Find("ChainsawGauge").transform.GetChild(0).localScale.y, 2);
        Shoot();

        bool ended = false;
        // The subscription is made before the pulls, because the ended message comes during the
        // last pull.
        MessagePasser.subscribe("attack-stalled-ended", (m, a) => ended = true);
        Chainsaw saw = Get<Chainsaw>("Chainsaw");
        // Each pull is the axis dropped to 0 for one frame and raised to 1 for the next, repeated
        // requiredPulls times.
        for (int pull = 1; pull <= saw.requiredPulls; pull++)
        {
            Host.SetAxis("Left_X_Axis", 0);
            Host.Frame();
            Host.SetAxis("Left_X_Axis", 1);
            Host.Frame();
            // After one pull the gauge reads 0.75 squared, which is 0.5625.
            if (pull == 1) Assert.Equal(0.75f * 0.75f, Find("ChainsawGauge").transform.GetChild(0).localScale.y, 2);
        }
        Assert.True(ended);
        Assert.True(Find("Dingus").activeSelf);
        Shoot();
        Assert.True(Get<RangedAttack>("NailGun").enabled);
    }

    [Fact]
    public void StallMinigame()
    {
        Shoot();
        RemoveEnemies();
        bool ended = false;
        MessagePasser.subscribe("attack-stalled-ended", (m, a) => ended = true);
        // The stall is raised by hand, through the broadcast and the instantiated prefab, so the
        // minigame is tested apart from the chainsaw's own stall.
        BehaviourDisabler.Broadcast("attack-stalled", false);
        GameObject minigame = (GameObject)Object.Instantiate(Get<StallHandler>("StallHandler").minigamePrefab);
        Host.Frames(30);
        // After 30 frames the minigame must sit 0.4 below and 1.2 ahead of the camera, measured in
        // the camera's own space.
        Assert.Equal(0f, (minigame.transform.position - Camera.main.transform.TransformPoint(new Vector3(0, -0.4f, 1.2f))).magnitude, 2);
        Shoot();
        Assert.Equal(1f, Time.timeScale);

        Host.SetAxis("Left_Y_Axis", 1);
        Host.Frame();
        Host.SetAxis("Left_Y_Axis", 0);
        // The drag starts on the minigame's first child and moves down 0.6 of the screen height in
        // one frame; the release set after it is only read on the next Shoot's press frame.
        Vector2 starter = Seen(minigame.transform.GetChild(0).position);
        Host.SetMouse(starter, true);
        Host.Frame();
        Host.SetMouse(new Vector2(starter.x, starter.y - 0.6f * Screen.height), true);
        Host.Frame();
        Host.SetMouse(starter, false);
        Assert.True(Get<StallHandler>("StallHandler").enabled);
        Shoot();
        // The end is not immediate: ended stays false right after the shot and must turn true
        // within 30 frames.
        Assert.False(ended);
        Host.Frames(30);
        Assert.True(ended);
        // A destroyed object compares equal to null, and this check relies on that.
        Assert.True(minigame == null);
    }

    [Fact]
    public void NailGun()
    {
        Shoot();
        Assert.Equal(11, AmmoTracker.AmmoCount);
        GameObject zombie = Find("Zombie");
        zombie.transform.position = new Vector3(0, 0, 8);
        // Tipped down at the zombie's body, the view passes through the invisible AttackTrigger and RunTrigger.
        Find("CenterEyeAnchor").transform.localRotation = Quaternion.Euler(6, 0, 0);
        Host.Frame();
        // The crosshair sits on the zombie that the nail hits.
        Assert.Equal(7.5f, Find("Crosshair").transform.position.z, 1);
        Shoot();
        // One nail costs one of the 11 rounds, and the hit scores one point.
        Assert.Equal(10, AmmoTracker.AmmoCount);
        Assert.Equal(1, ScoreTracker.Score);
        Assert.Contains(Host.Scene, g => g.GetComponent<AudioSource>() != null && g.GetComponent<AudioSource>().clip.name == "nailgun-hit");

        AmmoTracker.AmmoCount = 0;
        // With the count at 0 a shot must not take it below 0.
        Shoot();
        Assert.Equal(0, AmmoTracker.AmmoCount);

        // LeftShoulder leaves the round for the start object.
        Press("LeftShoulder");
        Assert.NotNull(Get<StartMenu>("StartObject"));
    }

    [Fact]
    public void Pickups()
    {
        RemoveEnemies();
        // The pickup is spawned before the round, and the Shoot after it starts the round.
        PickupSpawner.Spawn("HealthPickup", new Vector3(0, 0, 3));
        Host.Frame();
        Shoot();
        GameObject pickup = Find("HealthPickup(Clone)");
        Assert.Equal(3, HealthTracker.health);
        // At full health (3), tapping the health pickup leaves it in place; at 2, the same tap
        // takes it and restores health to 3.
        Tap(Seen(pickup.transform.position));
        Assert.True(pickup != null);

        HealthTracker.health = 2;
        Tap(Seen(pickup.transform.position));
        Assert.True(pickup == null);
        Assert.Equal(3, HealthTracker.health);

        PickupSpawner.Spawn("NailsPickup", new Vector3(1, 0, 3));
        Host.Frame();
        Shoot();
        // Ammo is emptied after the round starts; with no tap, the nails pickup is expected to be
        // gone and ammo to be at 10 after 260 frames.
        AmmoTracker.AmmoCount = 0;
        Host.Frames(260);
        Assert.Null(Find("NailsPickup(Clone)"));
        Assert.Equal(10, AmmoTracker.AmmoCount);

        // Both earlier pickups are gone, so the single Pickup the check expects is the one this
        // null-named spawn leaves.
        PickupSpawner.Spawn(null, new Vector3(-1, 0, 3));
        Host.Frame();
        Assert.Single(Host.Scene, g => g.GetComponent<Pickup>() != null);
    }

    /// <summary>
    /// Destroys every object with the name, then runs one frame so the destruction has taken effect
    /// before the caller goes on.
    /// </summary>
    static void Remove(string name)
    {
        foreach (GameObject go in Host.Scene.Where(g => g.name == name)) Object.Destroy(go);
        Host.Frame();
    }

    /// <summary>
    /// Whether the named object's renderer is on, which is how these tests measure being shown.
    /// </summary>
    static bool Shown(string name) { return Get<Renderer>(name).enabled; }

    [Fact]
    public void PlayerDamageAndDeath()
    {
        Shoot();
        // With the zombie and the tank removed, only the rats can hurt the player.
        Remove("Zombie");
        Remove("Tank");
        Host.Frames(250);
        Assert.Equal(2, HealthTracker.health);
        Assert.True(Shown("RatAttackIndicator"));
        // From straight ahead, at full width.
        Assert.Equal(1f, System.Math.Abs(Find("RatAttackIndicator").transform.localScale.x));
        // Health of 2 out of 3 shows as the bar's first child at 2/3 scale.
        Assert.Equal(2f / 3, Find("HealthBar").transform.GetChild(0).localScale.y, 2);

        // As the RatSwarm fact shows, time stands still after the hit until a shot; this shot lets
        // the rats finish the player over 600 frames.
        Shoot();
        Host.Frames(600);
        Assert.Equal(0, HealthTracker.health);
        Assert.Equal(1330f, Find("HealthBar").transform.position.x, 1);
        // The killing hit's indicator is placed before the view turns to the game over menu.
        Assert.InRange(Find("RatAttackIndicator").transform.position.x, -Screen.width / 2f, Screen.width / 2f);
        Assert.Equal(Screen.height / 2f, Find("BloodBackground").transform.position.y, 1);
        Assert.True(Find("GameOverVRMenu").activeSelf);
        Assert.True(Shown("ContinueButton"));
    }

    [Fact]
    public void Score()
    {
        Shoot();
        // The zombie is placed 5 straight ahead so that the next shot hits it, and 5 frames let
        // the score text catch up.
        Find("Zombie").transform.position = new Vector3(0, 0, 5);
        Host.Frame();
        Shoot();
        Host.Frames(5);
        Assert.Equal("1", Text("ScoreText"));

        // Finishing with 1 point beats the stored best, so the new-high-score sign shows.
        GameStates.FinishGame(GameStates.FinishType.Death);
        Assert.Equal("1", Text("CurrentScore"));
        Assert.Equal("1", Text("HighScore"));
        Assert.True(Shown("NewHighScore"));

        // The high score outlives RestartGame: a second finish with 0 points keeps HighScoreText
        // at 1 and hides the sign.
        GameStates.RestartGame();
        Host.Frames(2);
        GameStates.FinishGame(GameStates.FinishType.Death);
        Assert.Equal("0", Text("CurrentScore"));
        Assert.Equal("1", Text("HighScoreText"));
        Assert.False(Shown("NewHighScore"));

        // The coins text picks up the PlayerPrefs value on the next frame, prefixed with C, so 7
        // shows as C7.
        PlayerPrefs.SetInt("coins", 7);
        Host.Frame();
        Assert.Equal("C7", Text("Coins"));
    }

    [Fact]
    public void AmmoDisplayAndCheat()
    {
        RemoveEnemies();
        // The click toggles the cheat; the same tap fires at the start object in view, which starts the round.
        Tap(Seen(Find("CheatToggle").transform.position));
        Assert.True(CheatMode.on);
        // The cheat sets ammo to 111 instead of the round's usual 11.
        Assert.Equal(111, AmmoTracker.AmmoCount);
        Host.Frames(30);
        Assert.Equal("111", Text("AmmoText"));
        Assert.Equal(-1180f, Find("AmmoDisplay").transform.position.x, 1);

        AmmoTracker.AmmoCount = 0;
        Host.Frames(30);
        Assert.Equal("", Text("AmmoText"));
        // Out of ammo, the text empties and the display sits 200 pixels further left, at -1380
        // instead of -1180.
        Assert.Equal(-1380f, Find("AmmoDisplay").transform.position.x, 1);
    }

    [Fact]
    public void PauseTouch()
    {
        Shoot();
        RemoveEnemies();
        // Forty frames separate each step so the previous change settles before the next touch.
        Host.Frames(40);
        // The tap 667 pixels above centre (1239 - 572) pauses the game: time stops and Dingus is
        // turned off.
        Tap(Ui(0, 1239 - 572));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Get<AttackDingus>("Dingus").enabled);
        Host.Frames(40);
        // Ui(0, height/2 - n) lands n pixels below the top edge, so the pause buttons are hit at
        // 150, 280 and 410: the first two resume, and the third goes to the start object.
        Tap(Ui(0, Screen.height / 2 - 150));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<AttackDingus>("Dingus").enabled);

        Host.Frames(40);
        // Escape pauses just as the touch button does.
        PressEscape(1);
        Assert.Equal(0f, Time.timeScale);
        Host.Frames(40);
        Tap(Ui(0, Screen.height / 2 - 280));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<RangedAttack>("NailGun").enabled);

        Host.Frames(40);
        Tap(Ui(0, 1239 - 572));
        Host.Frames(40);
        Tap(Ui(0, Screen.height / 2 - 410));
        Assert.NotNull(Get<StartMenu>("StartObject"));
    }

    [Fact]
    public void PauseVR()
    {
        Shoot();
        RemoveEnemies();
        // One frame of Escape opens the VR pause menu and stops time, and the next shot closes it.
        PressEscape(1);
        Assert.True(Find("VRPauseMenu").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Shoot();
        Assert.False(Find("VRPauseMenu").activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Held for 120 frames, Escape asks the platform for its global menu instead of opening the
        // pause menu.
        PressEscape(120);
        Assert.Contains("OVRManager: platform global menu asked for", Host.Log);
        Assert.False(Find("VRPauseMenu").activeSelf);

        PressEscape(1);
        // The centre eye's yaw picks the menu item the shot aims at: 18.4 degrees to the left asks
        // for the quit dialog, and the same yaw to the right returns to the start object with time
        // running again.
        Get<OVRCameraRig>("OVRCameraRig").centerEyeAnchor.localRotation = Quaternion.Euler(0, -18.4f, 0);
        Shoot();
        Assert.Contains("OVRManager: platform quit dialog asked for", Host.Log);
        Get<OVRCameraRig>("OVRCameraRig").centerEyeAnchor.localRotation = Quaternion.Euler(0, 18.4f, 0);
        Shoot();
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Get<StartMenu>("StartObject"));

        Shoot();
        GameStates.FinishGame(GameStates.FinishType.Death);
        // After game over, Escape no longer opens the pause menu.
        PressEscape(1);
        Assert.False(Find("VRPauseMenu").activeSelf);
    }

    [Fact]
    public void TimeLimitAndUnlock()
    {
        // A limit of 1 makes time run out within the 160 frames that follow.
        Get<VRTimeLimit>("CenterEyeAnchor").timeLimit = 1;
        Shoot();
        RemoveEnemies();
        Host.Frames(160);
        Assert.Equal(1f, Get<OVRScreenFadeIN_OUT>("CenterEyeAnchor").fadeAlpha);
        Assert.True(Shown("TimeUpSign"));
        Assert.True(Shown("UnlockButton"));
        Assert.True(Shown("RestoreButton"));

        // Neither the tap at (-400, -400) nor the one at (400, -400) grants unlimited_mode, so the
        // unlock button stays.
        Tap(Ui(-400, -400));
        Tap(Ui(400, -400));
        Host.Frame();
        Assert.False(StoreHandler.ItemOwned("unlimited_mode"));
        Assert.True(Shown("UnlockButton"));

        // The centre tap at (0, -400) goes back to play and hides the sign.
        Tap(Ui(0, -400));
        Assert.True(Get<RangedAttack>("NailGun").enabled);
        Assert.False(Shown("TimeUpSign"));
    }

    [Fact]
    public void RatSwarm()
    {
        Remove("Zombie");
        Remove("Tank");
        Shoot();
        // The swarms are indexed in scene order, and the test needs at least three of them.
        RatSwarm[] swarms = Host.Scene.Select(g => g.GetComponent<RatSwarm>()).Where(r => r != null).ToArray();
        Vector3 start = swarms[1].transform.position;
        // A two-point path sends swarms[1] 3 to the right and 3 back from where it stands; 20
        // frames later it must have moved right by more than 0.1.
        swarms[1].GetComponent<RatMovement>().StartPath(new List<Vector3> { start, start + new Vector3(3, 0, -3) });
        Host.Frames(20);
        Assert.True(swarms[0].transform.position.z < 14);
        Assert.True(swarms[1].transform.position.x > 0.1f);

        Host.Frames(200);
        Assert.Equal(2, HealthTracker.health);
        // The attack's popup is continued: the swarm stays where its attack left it.
        Assert.Equal(0f, Time.timeScale);
        Shoot();
        Host.Frames(60);
        // While the swarm attacks it must not move: its position is the same 20 frames apart.
        Vector3 attacking = swarms[0].transform.position;
        Host.Frames(20);
        Assert.Equal(attacking, swarms[0].transform.position);
        GameStates.FinishGame(GameStates.FinishType.Death);
        Host.Frames(60);
        // After the death finish, the swarm is expected at (0, 0.75, 2.5) within 60 frames.
        Assert.Equal(0f, (swarms[0].transform.position - new Vector3(0, 0.75f, 2.5f)).magnitude, 2);

        RatDamage damage = swarms[2].GetComponent<RatDamage>();
        // processHit returns true while the swarm survives: the first hit leaves 2 ragdolls, and
        // the fourth returns false with 6 ragdolls in all and one point scored; the swarm is
        // destroyed on the next frame.
        Assert.True(damage.processHit(new Ray(), 1, Vector3.forward));
        Assert.Equal(2, Count("RatRagdoll(Clone)"));
        damage.processHit(new Ray(), 1, Vector3.forward);
        damage.processHit(new Ray(), 1, Vector3.forward);
        Assert.False(damage.processHit(new Ray(), 1, Vector3.forward));
        Assert.Equal(6, Count("RatRagdoll(Clone)"));
        Assert.Equal(1, ScoreTracker.Score);
        Host.Frame();
        Assert.True(swarms[2] == null);
    }

    [Fact]
    public void Zombies()
    {
        Shoot();
        Remove("RatSwarm");
        Remove("Tank");
        GameObject[] zombies = Host.Scene.Where(g => g.name == "Zombie").ToArray();
        // Only the first zombie is kept, so the checks follow one body.
        Object.Destroy(zombies[1]);
        GameObject zombie = zombies[0];
        Host.Frames(100);
        // A precision of 0 rounds the value, so any z that rounds to 10 passes.
        Assert.Equal(10f, zombie.transform.position.z, 0);
        Host.Frames(180);
        float z = zombie.transform.position.z;
        Host.Frames(10);
        // Measured after 280 frames in all, the zombie must close 0.6 over 10 frames, which is
        // 0.06 a frame.
        Assert.Equal(0.6f, z - zombie.transform.position.z, 2);

        zombie.transform.position = new Vector3(0, 0, 5);
        Shoot();
        // A shot at the zombie 5 ahead cuts off its head: a headCutoff clone appears whose
        // BaseTransform is Head, now with a Rigidbody, the head mesh is hidden, movement stops and
        // one point is scored.
        DismemberedPart head = Find("headCutoff(Clone)").GetComponent<DismemberedPart>();
        Assert.Equal("Head", head.BaseTransform.name);
        Assert.False(Get<Renderer>("headMesh").enabled);
        Assert.NotNull(head.BaseTransform.GetComponent<Rigidbody>());
        Assert.False(zombie.GetComponent<ZombieMovement>().enabled);
        Assert.Equal(1, ScoreTracker.Score);
    }

    [Fact]
    public void ZombieLaunch()
    {
        Shoot();
        Remove("RatSwarm");
        Remove("Tank");
        GameObject[] zombies = Host.Scene.Where(g => g.name == "Zombie").ToArray();
        Object.Destroy(zombies[0]);
        GameObject zombie = zombies[1];
        Host.Frames(200);
        // After 200 frames time is stopped, and the shot lets the launch go on.
        Assert.Equal(0f, Time.timeScale);
        Shoot();
        Host.Frames(105);
        ZombieLaunchTarget[] targets = { Get<ZombieLaunchTarget>("LaunchTargetA"), Get<ZombieLaunchTarget>("LaunchTargetB") };
        // The zombie is measured against whichever launch target is nearer: 2.8 to 3.01 away with
        // one dust cloud after 105 frames, then 0.4 to 0.5 away after 150 more.
        ZombieLaunchTarget target = targets.OrderBy(t => (t.GetLocation() - zombie.transform.position).magnitude).First();
        Assert.InRange((target.GetLocation() - zombie.transform.position).magnitude, 2.8f, 3.01f);
        Assert.Equal(1, Count("LandingDust(Clone)"));
        Host.Frames(150);
        Assert.InRange((target.GetLocation() - zombie.transform.position).magnitude, 0.4f, 0.5f);
    }

    [Fact]
    public void TankAttack()
    {
        Shoot();
        Remove("RatSwarm");
        Remove("Zombie");
        // The tank comes as in the game, running once past the RunTrigger; a straight swing meets the open proxy.
        Host.Frames(550);
        Assert.True(Get<Collider>("AttackProxy").enabled);
        // Five frames of Button A counter the open proxy, which closes it and keeps health at 3.
        Press("Button A", 5);
        Assert.Contains("Tank attack countered", Host.Log);
        Assert.False(Get<Collider>("AttackProxy").enabled);
        Host.Frames(120);
        Assert.Equal(3, HealthTracker.health);

        GameStates.RestartGame();
        Host.Frames(2);
        Remove("RatSwarm");
        Remove("Zombie");
        // Placed at (0.2, 0, 3.5), close in front, the tank must land a hit within 150 frames.
        Find("Tank").transform.position = new Vector3(0.2f, 0, 3.5f);
        Host.Frames(150);
        Assert.Equal(2, HealthTracker.health);
        Assert.True(Get<Renderer>("TankAttackIndicator").enabled);
    }

    [Fact]
    public void Tutorial()
    {
        Shoot();
        RemoveEnemies();
        PickupSpawner.Spawn("NailsPickup", new Vector3(0, 0, 3));
        // The first frame after a nails pickup is spawned shows its tutorial popup and stops time,
        // with an arrow placed at the pickup's z of 3.
        Host.Frame();
        TutorialPopup popup = Get<TutorialPopup>("Tutorial-tutorial-pickup-nails");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Nails for the nail gun: tap them to \nreload. ", popup.GetComponentInChildren<TextMesh>().text);
        Assert.Same(popup.iconSprite, popup.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite);
        GameObject arrow = Find("TutorialArrow(Clone)");
        Assert.Equal(3f, arrow.transform.position.z, 1);

        Shoot();
        // The extra frame after the closing shot lets the arrow's destruction take effect before
        // it is checked.
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(arrow == null);
        Assert.False(popup.transform.GetChild(0).GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void SplatterProjectile()
    {
        RemoveEnemies();
        GameObject splatter = Find("SplatterProjectile");
        // No shot is fired, so no round is running: by frame 75 the splatter has lost its
        // Rigidbody and its particles have stopped, and by frame 126 it is destroyed.
        Host.Frames(75);
        Assert.Null(splatter.GetComponent<Rigidbody>());
        Assert.False(Get<ParticleSystem>("Particles").isPlaying);
        Host.Frames(51);
        Assert.True(splatter == null);
    }

    [Fact]
    public void TouchReadout()
    {
        // The button is not down, so the readout must follow the pointer position without a touch.
        Host.SetMouse(new Vector2(1000, 500), false);
        Host.Frame();
        Assert.Equal("1000", Text("TouchX"));
        Assert.Equal("500", Text("TouchY"));
    }
}
