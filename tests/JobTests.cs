using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's scene is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests() => Host.Clear();

    static GameObject Obj(float x = 0, float y = 0, int layer = 0)
    {
        var go = new GameObject("object") { layer = layer };
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Box(float x, float y, float width, float height, int layer = 0, bool trigger = false)
    {
        var go = Obj(x, y, layer);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    static GameObject Prefab(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static DeathParts Particles()
    {
        var go = Prefab(Obj());
        var main = go.AddComponent<ParticleSystem>().main;
        main.startLifetime = 0.1f;
        return Host.Add<DeathParts>(go, "myParticles", go.GetComponent<ParticleSystem>());
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Frames(int count)
    {
        while (count-- > 0)
            Host.Frame();
    }

    static GameObject Player(float x = 0, float y = 0.5f)
    {
        var player = Box(x, y, 1, 1, 7);
        player.AddComponent<Rigidbody2D>();
        Host.Add<PlayerController>(player, "speed", 10f, "jumpForce", 5f, "maxAngularVelocity", 3f, "groundCheckDist", 0.6f,
            "jumpableLayerMask", (LayerMask)1, "jumpSound", Clip("jump"));
        Host.Add<PlayerMortality>(player, "deathPrefab", Particles(), "DeathScreen", Prefab(Obj()), "DeathSound", Clip("death"));
        player.AddComponent<PlayerManager>();
        var view = new GameObject("View");
        view.transform.parent = player.transform;
        view.AddComponent<SpriteRenderer>();
        return player;
    }

    [Fact]
    public void PlayerWalkingIntoCoinCountsItAndRemovesIt()
    {
        Player();
        var text = Obj().AddComponent<Text>();
        Host.Add<CoinsManager>(Obj(), "CoinsCountText", text);
        var coin = Box(1, 0.5f, 0.5f, 0.5f, 0, true);
        Host.Add<Coin>(coin, "PickUpSound", Clip("coin"));
        Input.axes["Horizontal"] = 1;
        Frames(20);
        Assert.Equal(1, CoinsManager.instance.coinsCount);
        Assert.Equal("1", text.text);
        Assert.Equal(new[] { "coin" }, AudioSource.played);
        Assert.DoesNotContain(coin, Host.objects);
    }
}
