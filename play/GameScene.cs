/*
 * Assembles the "game" scene entirely in code. Register hands Build to Host under the scene name
 * and adds the pickup prefabs and sound clips under Resources; Build then creates every object
 * when the scene is loaded. Small helpers (Make, Box, Sprite, Text, Button) create a positioned,
 * parented object and attach a collider, sprite or text, so the builders stay short. Build goes in
 * a set order: managers and cameras, enemies, the player's attack zone, chainsaw and stall
 * handler, nail gun and crosshair, then HUD, menus, tutorials and finally the start object.
 * Objects that later scripts need are wired by assigning fields directly as they are made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the scene "game" as Unity's scene and prefabs would hold it, with the fields the scene sets. Art and sound
/// are blank placeholders. The UI lives in pixel units on the plane z = 0, seen by the orthographic UI camera; the
/// world is a few metres around the player, who stands at the origin looking along +z.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// A flat list of pairs: each even index is a message name and the next index is its popup
    /// text. Build walks it two at a time, so the length must stay even or tutorials[i + 1] would
    /// run past the end.
    /// </summary>
    static readonly string[] tutorials = {
        "tutorial-stall", "The saw has stalled! Flick the stick to pull the starter cord.",
        "tutorial-stall-complete", "The saw is running again. Mind the heat.",
        "tutorial-pickup-health", "A health pickup: tap it to heal.",
        "tutorial-pickup-nails", "Nails for the nail gun: tap them to reload.",
        "tutorial-rat-attack", "Rats! Hold the trigger and swing the saw at them.",
        "tutorial-zombie-launch", "That zombie has been launched. Watch where it lands.",
    };

    /// <summary>Registers the scene and the assets under Resources.</summary>
    public static void Register()
    {
        // Build is passed to Host, not called here, so none of the scene objects exist until
        // "game" is loaded, as Program does right after Register.
        Host.RegisterScene("game", Build);
        // The three pickups go into the same "pickups" folder and differ only in the component
        // type T passed to Pickup.
        Host.AddResource("pickups", Pickup<HealthPickup>("HealthPickup"));
        Host.AddResource("pickups", Pickup<NailGunPickup>("NailsPickup"));
        Host.AddResource("pickups", Pickup<GivePickup>("GivePickup"));
        // AudioStore keys what it loads from "audio" by clip name, so a name played but missing
        // from this list only logs a warning there.
        foreach (string clip in new[] { "chainsaw-hit", "nailgun-fire", "nailgun-hit", "gui-accept", "gui-cancel", "gui-pickup" })
            Host.AddResource("audio", new AudioClip(clip));
    }

    /// <summary>
    /// Builds a pickup prefab on the Pickup layer, with a 0.3 m sphere collider to be hit, a
    /// renderer and the pickup component T.
    /// </summary>
    static GameObject Pickup<T>(string name) where T : Pickup
    {
        return Host.Asset(name, go =>
        {
            go.layer = LayerMask.NameToLayer("Pickup");
            go.AddComponent<SphereCollider>().radius = 0.3f;
            go.AddComponent<MeshRenderer>();
            go.AddComponent<T>();
        });
    }

    /// <summary>
    /// Every scene object goes through here. The parent is set before the local position, so the
    /// position is relative to the parent, or to the world when parent is null. The local rotation
    /// is reset so children start aligned with their parent.
    /// </summary>
    static GameObject Make(string name, Vector3 localPosition, Transform parent = null, int layer = 0)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    /// <summary>
    /// Adds a box collider of the given size, centred on the object. A trigger box reports overlaps
    /// without blocking, as the run and attack zones need.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// The sprite is blank and named after the object; shown = false builds it disabled, as most
    /// HUD, menu and tutorial sprites here are.
    /// </summary>
    static SpriteRenderer Sprite(GameObject go, float width, float height, bool shown)
    {
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        sprite.sprite = new Sprite(go.name, width, height);
        sprite.enabled = shown;
        return sprite;
    }

    /// <summary>
    /// Visibility lives on the MeshRenderer. At the end of a run, Program prints a text only if its
    /// object is active, its renderer enabled and its text non-empty.
    /// </summary>
    static TextMesh Text(string name, Vector3 localPosition, Transform parent, bool shown = true)
    {
        GameObject go = Make(name, localPosition, parent);
        go.AddComponent<MeshRenderer>().enabled = shown;
        return go.AddComponent<TextMesh>();
    }

    /// <summary>
    /// A button here is only an object with a solid box collider of the given size. Any behaviour
    /// comes from components the caller adds.
    /// </summary>
    static GameObject Button(string name, Vector3 localPosition, Transform parent, Vector3 size, int layer = 0)
    {
        GameObject go = Make(name, localPosition, parent, layer);
        Box(go, size);
        return go;
    }

    static void Build()
    {
        // Layers are looked up by name once and passed down: rats, zombies and the tank share
        // enemyLayer, and the start object and tutorial buttons use guiLayer.
        int enemyLayer = LayerMask.NameToLayer("Enemy"), guiLayer = LayerMask.NameToLayer("GUI");
        // A 180° turn about y, so enemies placed ahead of the player on +z face back toward the
        // origin.
        Quaternion facingPlayer = Quaternion.Euler(0, 180, 0);

        // The three managers are bare objects at the origin with one component each, created
        // before everything else in the scene.
        Make("GameStates", Vector3.zero).AddComponent<GameStates>();
        Make("StoreHandler", Vector3.zero).AddComponent<StoreHandler>();
        Make("HealthTracker", Vector3.zero).AddComponent<HealthTracker>();

        // At z = -10 with the identity rotation from Make, the camera looks along +z at the UI
        // plane z = 0.
        GameObject uiCameraObject = Make("UICamera", new Vector3(0, 0, -10));
        Camera uiCamera = uiCameraObject.AddComponent<Camera>();
        uiCamera.orthographic = true;
        // Half the screen height in pixels makes one world unit one pixel; for a 1440-high screen
        // the view spans y from -720 to 720. Screen.height / 2 is integer division, so an odd
        // height loses half a pixel.
        uiCamera.orthographicSize = Screen.height / 2;
        uiCameraObject.AddComponent<UICamera>();

        GameObject rigObject = Make("OVRCameraRig", Vector3.zero);
        OVRCameraRig rig = rigObject.AddComponent<OVRCameraRig>();
        // The eye sits 1.6 m above the rig at the origin, the height at which the crosshair, start
        // object and VR menus are placed.
        GameObject eye = Make("CenterEyeAnchor", new Vector3(0, 1.6f, 0), rig.transform);
        // Tagged MainCamera so that Camera.main finds this eye rather than the UI camera.
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>().fieldOfView = 90;
        eye.AddComponent<VRTimeLimit>();
        eye.AddComponent<OVRScreenFadeIN_OUT>();
        // The nail gun, crosshair and VR menus below are handed this rig, and Program turns the
        // head through centerEyeAnchor, so it must be set here.
        rig.centerEyeAnchor = eye.transform;

        // The arrow prefab, a visible 64×64 sprite with a TutorialIndicator, is only stored on the
        // spawner.
        Make("TutorialIndicatorSpawner", Vector3.zero).AddComponent<TutorialIndicatorSpawner>().prefab = Host.Asset("TutorialArrow", go =>
        {
            Sprite(go, 64, 64, true);
            go.AddComponent<TutorialIndicator>();
        });

        // Enemies come before the player, so that on the player's death a rat stops flying before its attack
        // sends it back to flight.
        for (int i = 0; i < 3; i++) Rats(new Vector3(0, 1, 14 + 10 * i), facingPlayer, enemyLayer);
        // Each zombie's path begins at its own position: this one walks on x = 1.5 from z = 12 to
        // z = 3.
        GameObject zombie = Zombie(new Vector3(1.5f, 0, 12), facingPlayer, enemyLayer);
        zombie.GetComponent<ZombieMovement>().path = new List<Vector3> { new Vector3(1.5f, 0, 12), new Vector3(1.5f, 0, 3) };
        // This zombie walks on x = -1.5 from z = 10 to z = 3, passing the launch trigger at z = 7
        // halfway along.
        GameObject launched = Zombie(new Vector3(-1.5f, 0, 10), facingPlayer, enemyLayer);
        launched.GetComponent<ZombieMovement>().path = new List<Vector3> { new Vector3(-1.5f, 0, 10), new Vector3(-1.5f, 0, 3) };
        Make("ZombieLaunchTrigger", new Vector3(-1.5f, 0, 7)).AddComponent<ZombieLaunchTrigger>().triggers = new[] { Vector3.zero };
        Make("LaunchTargetA", new Vector3(-3, 0, 16)).AddComponent<ZombieLaunchTarget>();
        Make("LaunchTargetB", new Vector3(3, 0, 18)).AddComponent<ZombieLaunchTarget>();
        // The tank stands 20 m out, slightly off-centre at x = 0.2; Tank gives it its own path and
        // walking speed.
        Tank(new Vector3(0.2f, 0, 20), facingPlayer, enemyLayer);
        // Invisible triggers: on Ignore Raycast, so the crosshair looks through them.
        GameObject runTrigger = Make("RunTrigger", new Vector3(0, 1, 6), null, LayerMask.NameToLayer("Ignore Raycast"));
        // At 8 m wide and 0.5 m deep, the trigger spans x -4 to 4 and z 5.75 to 6.25, across both
        // zombie lanes at x = ±1.5.
        Box(runTrigger, new Vector3(8, 2, 0.5f), true);
        runTrigger.AddComponent<RunTrigger>();

        GameObject player = Make("Player", Vector3.zero);
        // The zone is 4 m wide and 1.5 m tall, centred 1.5 m ahead, so it covers z 1.25 to 1.75.
        // Any collider with an ActorAttack that enters it starts an attack.
        GameObject attackZone = Make("AttackTrigger", new Vector3(0, 0.75f, 1.5f), null, LayerMask.NameToLayer("Ignore Raycast"));
        Box(attackZone, new Vector3(4, 1.5f, 0.5f), true);
        AttackTrigger attackTrigger = attackZone.AddComponent<AttackTrigger>();
        // This links the zone to the player's ActorAttackTarget: attacks started here are aimed at
        // it, and isPlayer makes AttackRelease send the damage messages.
        attackTrigger.target = player.AddComponent<ActorAttackTarget>();
        attackTrigger.isPlayer = true;

        // The projectile starts at x = -4 moving +z at 2 m/s, in the same lane as the wall placed
        // at z = 9.
        GameObject splatter = Make("SplatterProjectile", new Vector3(-4, 1, 6));
        splatter.AddComponent<SphereCollider>().radius = 0.1f;
        splatter.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);
        splatter.AddComponent<SplatterProjectile>();
        Make("Particles", Vector3.zero, splatter.transform).AddComponent<ParticleSystem>();
        Box(Make("Wall", new Vector3(-4, 1, 9)), new Vector3(2, 2, 0.2f));

        // The chainsaw, with its dingus off until the round starts.
        Chainsaw chainsaw = Make("Chainsaw", new Vector3(0, 1, 0.5f)).AddComponent<Chainsaw>();
        // The stall minigame prefab below copies these same three clip references.
        chainsaw.stallAudio = new AudioClip("chainsaw-stall");
        chainsaw.pullAudio = new AudioClip("chainsaw-pull");
        chainsaw.restartAudio = new AudioClip("chainsaw-restart");
        // The dingus sits 0.3 m ahead of the saw and carries the attack, its hit and miss
        // particles, the attack audio and two audio sources; StallHandler and StartMenu both hold
        // it.
        GameObject dingusObject = Make("Dingus", new Vector3(0, 0, 0.3f), chainsaw.transform);
        Make("Attack-Miss", Vector3.zero, dingusObject.transform).AddComponent<ParticleSystem>();
        Make("Attack-Hit", Vector3.zero, dingusObject.transform).AddComponent<ParticleSystem>();
        AttackDingus dingus = dingusObject.AddComponent<AttackDingus>();
        dingus.attackSource = Make("AttackSource", new Vector3(0, 0, 0.2f), dingusObject.transform);
        dingusObject.AddComponent<AttackAudio>();
        dingusObject.AddComponent<AudioSource>().clip = new AudioClip("ChainsawIdle");
        dingusObject.AddComponent<AudioSource>().clip = new AudioClip("ChainsawActive");
        // Deactivated only after all its components are added; in Unity their Awake waits until
        // the object is activated.
        dingusObject.SetActive(false);

        // The stall handler gets both the dingus component and the chainsaw, and its minigame
        // prefab reuses the chainsaw's clips.
        GameObject stallObject = Make("StallHandler", Vector3.zero);
        StallHandler stall = stallObject.AddComponent<StallHandler>();
        stall.dingus = dingus;
        stall.chainsawObject = chainsaw;
        stall.minigamePrefab = Host.Asset("StallMinigame", go =>
        {
            // The minigame sits 0.4 m below and 1.2 m ahead of its parent's origin. Its Starter
            // child, 0.2 m above it, carries the prefab's only collider, a 0.1 m sphere.
            go.transform.localPosition = new Vector3(0, -0.4f, 1.2f);
            StallMinigame minigame = go.AddComponent<StallMinigame>();
            minigame.stallAudio = chainsaw.stallAudio;
            minigame.pullAudio = chainsaw.pullAudio;
            minigame.restartAudio = chainsaw.restartAudio;
            Make("Starter", new Vector3(0, 0.2f, 0), go.transform).AddComponent<SphereCollider>().radius = 0.1f;
        });

        // The nail gun is a RangedAttack given the rig; the crosshair, 3 m ahead at eye height,
        // reaches it through attackobject.
        GameObject nailGun = Make("NailGun", Vector3.zero);
        nailGun.AddComponent<RangedAttack>().cameraController = rig;
        GameObject crosshairObject = Make("Crosshair", new Vector3(0, 1.6f, 3));
        crosshairObject.AddComponent<MeshRenderer>();
        Crosshair3D crosshair = crosshairObject.AddComponent<Crosshair3D>();
        crosshair.cameraController = rig;
        crosshair.attackobject = nailGun;
        Make("PickupCollector", Vector3.zero).AddComponent<PickupCollector>();

        // The cheat toggle is a hidden box up and to the right of the view. Its label is built
        // hidden, so Program prints it only once something enables its renderer.
        GameObject cheat = Make("CheatToggle", new Vector3(1.2f, 2.2f, 3));
        Box(cheat, new Vector3(0.6f, 0.3f, 0.1f));
        cheat.AddComponent<MeshRenderer>().enabled = false;
        cheat.AddComponent<CheatMode>();
        Text("CheatText", Vector3.zero, cheat.transform, false);

        Hud();
        // PauseMenu returns its PauseUI so that Menus can hand it to the game-over UI, so it must
        // be built first.
        PauseUI pause = PauseMenu(uiCamera);
        Menus(uiCamera, pause);
        // The VR menus receive the rig and stall handler as GameObjects, not as their components.
        VRMenus(rigObject, stallObject);
        // Steps by two through tutorials, making one popup per message name.
        for (int i = 0; i < tutorials.Length; i += 2) Tutorial(tutorials[i], tutorials[i + 1], guiLayer);

        // Made last, so that on a restart every other script has started before its round begins.
        GameObject start = Make("StartObject", new Vector3(0, 1.6f, 3), null, guiLayer);
        // At eye height 3 m ahead, the start box shares the crosshair's starting position, so
        // looking straight ahead aims at it.
        Box(start, new Vector3(1, 0.5f, 0.2f));
        StartMenu startMenu = start.AddComponent<StartMenu>();
        // StartMenu is given the dingus and stall handler objects, the pieces kept off until the
        // round starts.
        startMenu.dingus = dingusObject;
        startMenu.stallhandler = stallObject;
    }

    /// <summary>
    /// Each swarm is one body with a sphere collider, 1 m up; Build places the three at z = 14, 24
    /// and 34. Its movement, attack and damage scripts share the object, and its sprite and ragdoll
    /// prefabs are stored on RatSwarm.
    /// </summary>
    static void Rats(Vector3 position, Quaternion rotation, int layer)
    {
        GameObject go = Make("RatSwarm", position, null, layer);
        go.tag = "Enemy";
        go.transform.rotation = rotation;
        go.AddComponent<SphereCollider>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<RatMovement>();
        go.AddComponent<RatAttack>();
        go.AddComponent<RatDamage>();
        RatSwarm swarm = go.AddComponent<RatSwarm>();
        swarm.spritePrefab = Host.Asset("RatSprite", sprite =>
        {
            Sprite(sprite, 32, 32, true);
            sprite.AddComponent<Animator>();
        });
        swarm.deathPrefab = Host.Asset("RatRagdoll", ragdoll =>
        {
            ragdoll.AddComponent<MeshRenderer>();
            Make("Body", Vector3.zero, ragdoll.transform).AddComponent<Rigidbody>();
        });
    }

    /// <summary>
    /// The capsule is centred at 0.9 m and 1.8 m tall, so it spans y 0 to 1.8 with a 0.4 m radius,
    /// standing on the ground. The zombie is returned so that Build can give it its path.
    /// </summary>
    static GameObject Zombie(Vector3 position, Quaternion rotation, int layer)
    {
        GameObject go = Make("Zombie", position, null, layer);
        go.tag = "Enemy";
        go.transform.rotation = rotation;
        CapsuleCollider body = go.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0, 0.9f, 0);
        body.radius = 0.4f;
        body.height = 1.8f;
        go.AddComponent<Rigidbody>();
        go.AddComponent<ZombieMovement>();
        go.AddComponent<ZombieDamage>();
        go.AddComponent<ZombieLaunchMovement>().particlesPrefab = Host.Asset("LandingDust", dust => dust.AddComponent<ParticleSystem>());

        // A minimal bone chain: Hips at 1 m, Head 0.6 m above them at 1.6 m, and LeftArm 0.35 m
        // left and 0.2 m up. The dismemberment locations refer to these bones.
        Transform hips = Make("Hips", new Vector3(0, 1, 0), go.transform).transform;
        Transform head = Make("Head", new Vector3(0, 0.6f, 0), hips).transform;
        Transform arm = Make("LeftArm", new Vector3(-0.35f, 0.2f, 0), hips).transform;
        DismembermentLocations locations = go.AddComponent<DismembermentLocations>();
        locations.locations = new[] {
            Location(go, "head", head, new Vector3(0.2f, 0, 0), false),
            Location(go, "torso", hips, new Vector3(0.3f, 0, 0), false),
            Location(go, "leftArm", arm, new Vector3(0.15f, 0.6f, 0.15f), true),
        };

        // The ragdoll repeats the bone names Hips, Head and LeftArm, each limb with its own
        // rigidbody and box.
        go.AddComponent<RagdollController>().ragdollPrefab = Host.Asset("ZombieRagdoll", ragdoll =>
        {
            GameObject ragHips = Make("Hips", Vector3.zero, ragdoll.transform);
            Rigidbody hipsBody = ragHips.AddComponent<Rigidbody>();
            ragHips.AddComponent<CapsuleCollider>();
            foreach (string bone in new[] { "Head", "LeftArm" })
            {
                GameObject part = Make(bone, Vector3.zero, ragHips.transform);
                part.AddComponent<Rigidbody>();
                Box(part, Vector3.one * 0.2f);
                // With connectedBody set to the hips, each limb hangs from them; with it unset, a
                // Unity joint would attach to the world.
                part.AddComponent<CharacterJoint>().connectedBody = hipsBody;
            }
        });
        return go;
    }

    /// <summary>
    /// Each location gets its own skinned renderer child on the zombie and its own cutoff prefab,
    /// both named after it: "head" gives "headMesh" and "headCutoff".
    /// </summary>
    static DismembermentLocations.Location Location(GameObject zombie, string name, Transform bone, Vector3 size, bool useBox)
    {
        DismembermentLocations.Location loc = new DismembermentLocations.Location();
        loc.name = name;
        loc.bone = bone;
        loc.size = size;
        loc.useBox = useBox;
        loc.bodyRenderer = Make(name + "Mesh", Vector3.zero, zombie.transform).AddComponent<SkinnedMeshRenderer>();
        loc.cutoffPrefab = Host.Asset(name + "Cutoff", part =>
        {
            part.AddComponent<MeshRenderer>();
            part.AddComponent<DismemberedPart>();
        });
        return loc;
    }

    static void Tank(Vector3 position, Quaternion rotation, int layer)
    {
        GameObject go = Make("Tank", position, null, layer);
        go.tag = "Enemy";
        go.transform.rotation = rotation;
        // The box is 1.2 × 1.5 × 2 m with its centre raised 0.75, so it sits on y = 0 and reaches
        // 1 m ahead and behind.
        Box(go, new Vector3(1.2f, 1.5f, 2)).center = new Vector3(0, 0.75f, 0);
        go.AddComponent<Rigidbody>();
        ZombieMovement movement = go.AddComponent<ZombieMovement>();
        movement.walkSpeed = 1.5f;
        // The path begins at the tank's own position; for (0.2, 0, 20) it runs straight to (0.2,
        // 0, 2) at 1.5 m/s.
        movement.path = new List<Vector3> { position, new Vector3(position.x, 0, 2) };
        // The proxy stands just before the tank's front face, so the saw meets it first.
        GameObject proxy = Make("AttackProxy", new Vector3(0, 1, 1.15f), go.transform, layer);
        Box(proxy, new Vector3(1, 1, 0.3f));
        // TankAttack holds the proxy's component, not the tank's own collider.
        go.AddComponent<TankAttack>().proxy = proxy.AddComponent<TankAttackProxy>();
    }

    // Each panel's outer edge is on the screen's edge (2560 wide), so that sliding out by its width hides it.
    static void Hud()
    {
        Vector3 hudScale = new Vector3(100, 100, 1);
        // Ammo (bottom left) and score (top left) share x = -1180; health (top right) and the
        // gauge (bottom right) share x = 1230. y = ±600 puts each near the top or bottom of a
        // 1440-pixel view, whose edges are at ±720.
        GameObject ammo = Make("AmmoDisplay", new Vector3(-1180, -600, 0));
        ammo.transform.localScale = hudScale;
        Sprite(ammo, 200, 100, false);
        ammo.AddComponent<AmmoDisplay>();
        Text("AmmoText", Vector3.zero, ammo.transform);

        GameObject score = Make("ScoreDisplay", new Vector3(-1180, 600, 0));
        score.transform.localScale = hudScale;
        Sprite(score, 200, 100, true);
        score.AddComponent<ScoreDisplay>();
        Text("ScoreText", Vector3.zero, score.transform);

        GameObject health = Make("HealthBar", new Vector3(1230, 600, 0));
        health.transform.localScale = hudScale;
        Sprite(health, 100, 200, false);
        // Each bar has a Fill child the same size as its frame, and both start hidden.
        Sprite(Make("Fill", Vector3.zero, health.transform), 100, 200, false);
        health.AddComponent<PlayerHealth>();

        GameObject gauge = Make("ChainsawGauge", new Vector3(1230, -600, 0));
        gauge.transform.localScale = hudScale;
        Sprite(gauge, 100, 200, false);
        Sprite(Make("Fill", Vector3.zero, gauge.transform), 100, 200, false);
        gauge.AddComponent<ChainsawGauge>();

        // Coins and the touch readouts are loose texts with no parent, placed in pixel units near
        // the left edge.
        Text("Coins", new Vector3(-1000, 500, 0), null).gameObject.AddComponent<CoinCounter>();
        Text("TouchX", new Vector3(-1200, -650, 0), null).gameObject.AddComponent<getTouchX>();
        Text("TouchY", new Vector3(-1100, -650, 0), null).gameObject.AddComponent<getTouchY>();

        // The indicator names match the class names AttackTrigger sends as "attacker", so rat and
        // tank attacks each show their own indicator.
        foreach (string attacker in new[] { "RatAttack", "TankAttack" })
        {
            GameObject hit = Make(attacker + "Indicator", Vector3.zero);
            Sprite(hit, 128, 128, false);
            HitIndicator indicator = hit.AddComponent<HitIndicator>();
            indicator.attackerType = attacker;
            // Alpha rises from 0 to 1 by time 0.1, then falls back to 0 at time 1.
            indicator.alphaCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 1), new Keyframe(1, 0));
        }

        // One full screen height below the centre, so the whole object starts below the bottom of
        // the view, which spans ±height/2.
        GameObject blood = Make("BloodBackground", new Vector3(0, -Screen.height, 0));
        Sprite(Make("Blood", Vector3.zero, blood.transform), 256, 256, false);
        blood.AddComponent<BloodBackground>();
    }

    static PauseUI PauseMenu(Camera uiCamera)
    {
        // Placed above the view; the panel's pivot is its top edge and the pause button is in its bottom strip.
        GameObject go = Make("PauseUI", new Vector3(0, Screen.height / 2 + 626, 0));
        Vector3 size = new Vector3(300, 100, 10);
        Button("PauseButton", new Vector3(0, -572, 0), go.transform, size);
        Button("ResumeButton", new Vector3(0, -150, 0), go.transform, size);
        Button("RestartButton", new Vector3(0, -280, 0), go.transform, size);
        Button("QuitButton", new Vector3(0, -410, 0), go.transform, size);
        PauseUI pause = go.AddComponent<PauseUI>();
        pause.uiCamera = uiCamera;
        return pause;
    }

    static void Menus(Camera uiCamera, PauseUI pause)
    {
        // The game-over pieces all start hidden: the four sprites overlap at y = 300 and the four
        // texts at y = 200, so which ones show is left to GameOverUI.
        Vector3 size = new Vector3(180, 100, 10);
        GameObject gameOver = Make("Menu-Game-Over", Vector3.zero);
        foreach (string name in new[] { "NewHighScore", "HighScoreBox", "TimeBox", "TimeUpSign" })
            Sprite(Make(name, new Vector3(0, 300, 0), gameOver.transform), 300, 100, false);
        foreach (string name in new[] { "CurrentScoreText", "HighScoreText", "TimeText", "UnlockText" })
            Text(name, new Vector3(0, 200, 0), gameOver.transform, false);
        Sprite(Button("UnlockButton", new Vector3(-400, -400, 0), gameOver.transform, size), 180, 100, false);
        Sprite(Button("RestoreButton", new Vector3(400, -400, 0), gameOver.transform, size), 180, 100, false);
        Sprite(Button("ContinueButton", new Vector3(0, -400, 0), gameOver.transform, size), 180, 100, false);
        GameOverUI gameOverUI = gameOver.AddComponent<GameOverUI>();
        gameOverUI.uiCamera = uiCamera;
        gameOverUI.pauseMenu = pause;

        GameObject pre = Make("Menu-Pre-Game", Vector3.zero);
        Button("EquipmentLeft", new Vector3(-900, -100, 0), pre.transform, size);
        Button("StartButton", new Vector3(0, -100, 0), pre.transform, size);
        pre.AddComponent<PreGameMenu>();

        GameObject equipment = Make("Menu-Equipment-Select", Vector3.zero);
        Button("BackButton", new Vector3(-900, 300, 0), equipment.transform, size);
        string[] equips = { "EquipA", "EquipB", "EquipC", "EquipD" };
        // Equipment buttons step 200 from x = -300, giving -300, -100, 100 and 300; the 180-wide
        // boxes leave 20-pixel gaps.
        for (int i = 0; i < equips.Length; i++) Button(equips[i], new Vector3(-300 + 200 * i, 300, 0), equipment.transform, size);
        equipment.AddComponent<EquipmentSelectMenu>();

        GameObject post = Make("Menu-Post-Game", Vector3.zero);
        Button("MenuButton", new Vector3(-300, -600, 0), post.transform, size);
        Button("RestartButton", new Vector3(300, -600, 0), post.transform, size);
        post.AddComponent<PostGameMenu>();
    }

    static void VRMenus(GameObject rig, GameObject stallHandler)
    {
        // The VR pause menu stands to the right (the rig turns to +x to show it), the game over menu to the left.
        int gui = LayerMask.NameToLayer("GUI");
        // Thin boxes, 0.1 m along x and 0.8 m along z, so they face a viewer looking along +x. The
        // three sit 3 m out at z = 0, -1 and 1.
        Vector3 size = new Vector3(0.1f, 0.4f, 0.8f);
        GameObject pauseMenu = Make("VRPauseMenu", Vector3.zero);
        GameObject backObject = Make("BackButton", Vector3.zero);
        ovrbackbutton back = backObject.AddComponent<ovrbackbutton>();
        back.pausemenu = pauseMenu;
        back.ovrcamera = rig;
        // The back button holds the pause menu, the rig and the stall handler; the VR resume
        // button reaches it through backbutton.
        back.stallhandler = stallHandler;
        Button("VRResume", new Vector3(3, 1.6f, 0), pauseMenu.transform, size, gui).AddComponent<VRPauseUI>().backbutton = back;
        Button("VRRestart", new Vector3(3, 1.6f, -1), pauseMenu.transform, size, gui).AddComponent<vrrestart>();
        Button("VRQuit", new Vector3(3, 1.6f, 1), pauseMenu.transform, size, gui).AddComponent<vrquitmenu>();

        GameObject menu = Make("GameOverVRMenu", new Vector3(-3, 1.6f, 0));
        gameovermenu gameOver = Make("GameOverVR", Vector3.zero).AddComponent<gameovermenu>();
        gameOver.menu = menu;
        gameOver.ovrcamera = rig;
        // The score texts sit 0.2 m above and below the menu's centre, 3 m to the left, and are
        // stored on gameovermenu as objects.
        gameOver.currentscore = Text("CurrentScore", new Vector3(0, 0.2f, 0), menu.transform).gameObject;
        gameOver.highscore = Text("HighScore", new Vector3(0, -0.2f, 0), menu.transform).gameObject;
    }

    static void Tutorial(string message, string text, int guiLayer)
    {
        // Each popup is named after its message and given that name and text. Its text box and
        // icon, 2.1 m up and 1.5 m ahead, start hidden.
        GameObject go = Make("Tutorial-" + message, Vector3.zero);
        TutorialPopup popup = go.AddComponent<TutorialPopup>();
        popup.messageName = message;
        popup.popupText = text;
        // The icon sprite is named after the message, e.g. "tutorial-stall-icon".
        popup.iconSprite = new Sprite(message + "-icon", 64, 64);

        GameObject textBox = Make("TextBox", new Vector3(0, 2.1f, 1.5f), go.transform);
        Sprite(textBox, 400, 120, false);
        textBox.AddComponent<TutorialSprite>();
        Text("Text", Vector3.zero, textBox.transform, false);
        GameObject icon = Make("Icon", new Vector3(-0.6f, 2.1f, 1.5f), go.transform);
        Sprite(icon, 64, 64, false);
        icon.AddComponent<TutorialSprite>();
        // In the line of sight, so the nail gun's shot clicks it.
        GameObject continueButton = Button("ContinueButton", new Vector3(0, 1.6f, 1.4f), go.transform, new Vector3(0.4f, 0.2f, 0.05f), guiLayer);
        // The collider starts disabled, so a shot can hit the button only once something enables
        // it.
        continueButton.GetComponent<Collider>().enabled = false;
        Sprite(continueButton, 100, 50, false);
        continueButton.AddComponent<TutorialSprite>();
    }
}
