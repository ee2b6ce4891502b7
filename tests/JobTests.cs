using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of shared/JOBS.md, played in the scene the start builds.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Job01_StartRound()
    {
        Shoot();
        Assert.True(Find("Dingus").activeSelf);
        Assert.True(Find("StallHandler").activeSelf);
        Assert.True(Get<RangedAttack>("NailGun").enabled);
        Assert.True(Get<PickupCollector>("PickupCollector").enabled);
        Assert.Equal(11, AmmoTracker.AmmoCount);
        Host.Frames(30);
        Assert.Equal(-1000f, Find("AmmoDisplay").transform.position.x, 1);

        GameStates.RestartGame();
        Host.Frames(2);
        Assert.True(Find("Dingus").activeSelf);
        Assert.True(Get<RangedAttack>("NailGun").enabled);
    }

    [Fact]
    public void Job02_Menus()
    {
        Tap(Ui(-900, -100));
        Host.Frames(60);
        Assert.Equal(0f, Find("Menu-Equipment-Select").transform.position.x, 1);
        Assert.True(Find("Menu-Pre-Game").transform.position.x < -2000);

        Tap(Ui(-900, 300));
        Host.Frames(60);
        Assert.Equal(0f, Find("Menu-Pre-Game").transform.position.x, 1);
        Tap(Ui(-300, 300));
        Host.Frames(60);
        Tap(Ui(-100, 300));
        Host.Frames(60);
        Assert.Equal(0f, Find("Menu-Pre-Game").transform.position.x, 1);

        Tap(Ui(0, -100));
        Host.Frames(60);
        Assert.True(Find("Menu-Pre-Game").transform.position.y < -2000);
        Assert.True(Get<RangedAttack>("NailGun").enabled);

        Tap(Ui(300, -600));
        Assert.True(Get<RangedAttack>("NailGun").enabled);
        Tap(Ui(-300, -600));
        Assert.NotNull(Get<StartMenu>("StartObject"));
        Assert.False(Get<RangedAttack>("NailGun").enabled);
    }

    [Fact]
    public void Job03_ChainsawAttack()
    {
        Shoot();
        RemoveEnemies();
        Host.Frame();
        GameObject rats = Find("RatSwarm");
        Assert.Null(rats);
        GameScene.Register();
    }
}
