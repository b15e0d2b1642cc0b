using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

// The engine's scene is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this clears the static scene, time scale,
    /// input and sound log left by the previous test.
    /// </summary>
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

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns a hidden DeathParts template with a 0.1 s lifetime, which is five frames of 0.02 s.
    /// </summary>
    static DeathParts Particles()
    {
        var go = Hidden(Obj());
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

    /// <summary>
    /// Host.Frame clears keysDown at its end, so the key counts as down during this frame only.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.keysDown.Add(key);
        Host.Frame();
    }

    static GameObject Turtle(float x, float y)
    {
        var turtle = Box(x, y, 1, 1, 0, true);
        turtle.AddComponent<Rigidbody2D>();
        Host.Add<TurtleEnemyController>(turtle, "speed", 1f, "visionDistance", 0.6f, "visionDepth", 0.6f, "layers", (LayerMask)1);
        return turtle;
    }

    /// <summary>
    /// Builds a player on layer 7 with a body. Its jumpableLayerMask of 1 covers only layer 0, so
    /// other players and layer 6 or 7 boxes are outside the jump mask.
    /// </summary>
    static GameObject Player(float x = 0, float y = 0.5f)
    {
        var player = Box(x, y, 1, 1, 7);
        player.AddComponent<Rigidbody2D>();
        Host.Add<PlayerController>(player, "speed", 10f, "jumpForce", 5f, "maxAngularVelocity", 3f, "groundCheckDist", 0.6f,
            "jumpableLayerMask", (LayerMask)1, "jumpSound", Clip("jump"));
        Host.Add<PlayerMortality>(player, "deathPrefab", Particles(), "DeathScreen", Hidden(Obj()), "DeathSound", Clip("death"));
        player.AddComponent<PlayerManager>();
        var view = new GameObject("View");
        view.transform.parent = player.transform;
        view.AddComponent<SpriteRenderer>();
        return player;
    }

    [Fact]
    public void PlayerWalkingIntoCoinCountsItAndRemovesItButOtherLayersDoNot()
    {
        Player();
        var text = Obj().AddComponent<Text>();
        Host.Add<CoinsManager>(Obj(), "CoinsCountText", text);
        var coin = Box(1, 0.5f, 0.5f, 0.5f, 0, true);
        Host.Add<Coin>(coin, "PickUpSound", Clip("coin"));
        // This layer 6 body overlaps the coin from the first frame, yet the text is still null
        // after frame one, so other layers don't pick the coin up.
        Box(1, 0.5f, 1, 1, 6).AddComponent<Rigidbody2D>();
        Frames(1);
        Assert.Null(text.text);
        Input.axes["Horizontal"] = 1;
        // With no ground under it the player speeds up by 0.1 a frame, and twenty frames move it
        // well past the 0.25 its right edge needs to reach the coin at 0.75.
        Frames(20);
        Assert.Equal(1, CoinsManager.instance.coinsCount);
        Assert.Equal("1", text.text);
        Assert.Equal(new[] { "coin" }, AudioSource.played);
        Assert.DoesNotContain(coin, Host.objects);
    }

    [Fact]
    public void RunAndJumpButInTheAirAccelerateByHalfAndNeverJump()
    {
        Box(0, -0.5f, 10, 1);
        var ground = Player().GetComponent<Rigidbody2D>();
        var air = Player(0, 5).GetComponent<Rigidbody2D>();
        Frames(1);
        // The jump must replace this -3: adding an impulse of 5 would give 2, not the 5 checked
        // below.
        ground.velocity = new Vector2(0, -3);
        Input.axes["Horizontal"] = 1;
        Press(KeyCode.Space);
        // On the ground, one frame adds speed × frame = 0.2. The player 4.5 units up gets half of
        // that, 0.1.
        Assert.Equal(10 * Host.frameLength, ground.velocity.x, 4);
        Assert.Equal(5, ground.velocity.y);
        Assert.Equal(new[] { "jump" }, AudioSource.played);
        Assert.Equal(5 * Host.frameLength, air.velocity.x, 4);
        Assert.Equal(0, air.velocity.y);
        Frames(100);
        // At 0.1 a frame the air speed settles near 3, the value passed as maxAngularVelocity.
        // Turning from 3 to -3 takes sixty of the next two hundred frames.
        Assert.InRange(air.velocity.x, 2.8f, 3);
        Input.axes["Horizontal"] = -1;
        Frames(200);
        Assert.InRange(air.velocity.x, -3, -2.8f);
    }

    [Fact]
    public void CameraLerpsTowardsTheTargetButNotLeftOfMaxLeft()
    {
        var target = Obj(10, 2);
        var camera = Obj();
        camera.transform.position = new Vector3(0, 0, -10);
        Host.Add<CameraTracker>(camera, "target", target.transform, "speed", 0.5f, "maxLeft", 0f);
        Frames(1);
        // Speed 0.5 moves the camera halfway each frame: from (0, 0) towards (10, 2) gives (5, 1),
        // with z kept at -10.
        Assert.Equal(new Vector3(5, 1, -10), camera.transform.position);
        target.transform.position = new Vector3(-10, 2, 0);
        Frames(1);
        // 2.5 is halfway from 5 to 0, so the target x is held at maxLeft first. Halfway to -10
        // would give -2.5.
        Assert.Equal(2.5f, camera.transform.position.x);
    }

    [Fact]
    public void ChestOpensOnceAndItsMemeMakesThePlayerARock()
    {
        var player = Player();
        var chest = Obj().AddComponent<SpriteRenderer>();
        var meme = Hidden(Obj());
        Host.Add<RockMemeManager>(meme, "RockPlayer", new Sprite { name = "rock" });
        Host.Add<ChestManager>(Box(0, 0.5f, 1, 1, 0, true), "memeInside", meme, "openedSprite", new Sprite { name = "open" }, "myRenderer", chest,
            "memeSpawnPoint", Obj(0, 2).transform, "OpenSound", Clip("open"));
        // The player overlaps the chest from the first frame, then leaves and comes back. One
        // spawned meme and one sound show the second entry opens nothing.
        Frames(2);
        player.transform.position = new Vector3(5, 0.5f, 0);
        Frames(1);
        player.transform.position = new Vector3(0, 0.5f, 0);
        Frames(1);
        // The hidden template is inactive, so only the clone at the spawn point's y of 2 passes
        // this filter.
        var spawned = Assert.Single(Host.objects, o => o.activeSelf && o.GetComponent<RockMemeManager>() != null);
        Assert.Equal(2, spawned.transform.position.y);
        Assert.Equal("open", chest.sprite.name);
        Assert.Equal(new[] { "open" }, AudioSource.played);
        Assert.Equal("rock", PlayerManager.instance.MyView.sprite.name);
        Assert.True(PlayerManager.instance.isTrueRock);
    }

    [Fact]
    public void TrapKillsThePlayerAndKillsAgainAfterRespawn()
    {
        var player = Player();
        // The trap spans y 0.5 to 1.5 and the player 0 to 1, so they touch on the first step. The
        // trap is not a trigger, so this is a collision enter.
        Host.Add<TrapManager>(Box(0, 1, 1, 1));
        Frames(1);
        Assert.False(player.activeSelf);
        Assert.Equal(new[] { "death" }, AudioSource.played);
        var parts = Assert.Single(Host.objects, o => o.activeSelf && o.GetComponent<DeathParts>() != null);
        Assert.Equal(Color.grey, parts.GetComponent<ParticleSystem>().main.startColor);
        Assert.Contains(Host.objects, o => o.activeSelf && o.transform.position.y == 3.5f);
        // Going inactive dropped the player's contacts, so the next step can report a fresh enter
        // and the trap kills again.
        PlayerManager.instance.MyMortality.Respawn();
        Frames(1);
        Assert.False(player.activeSelf);
    }

    [Fact]
    public void EnemyKnocksThePlayerBackThenNotAgainWithinInvulableTime()
    {
        var body = Player(1.5f).GetComponent<Rigidbody2D>();
        // The player at x 1.5 is within range 2 of the enemy at x 0, and power 1 gives a knock of
        // (1, 1).
        Host.Add<EnemyAttackManager>(Obj(0, 0.5f), "AttackRange", 2f, "Targets", (LayerMask)(1 << 7), "attackPower", 1f);
        Frames(1);
        Assert.Equal(new Vector2(1, 1), body.velocity);
        // No second hit comes through frame four, and one arrives by frame nine, so the
        // invulnerable time ends in between.
        Frames(3);
        Assert.Equal(new Vector2(1, 1), body.velocity);
        Frames(5);
        Assert.Equal(new Vector2(2, 2), body.velocity);
    }

    [Fact]
    public void TurtleTurnsAtALedgeOrALayer8ObjectAndStandsWhereNeitherSideHasGround()
    {
        Box(0, -0.5f, 4, 1);
        var walking = Turtle(0, 0.5f);
        Box(10, -0.5f, 4, 1);
        // This 0.4 box on layer 8 spans x 11.0 to 11.4, just ahead of the blocked turtle, which
        // must be walking left by frame thirty.
        Box(11.2f, 0.5f, 0.4f, 0.4f, 8);
        var blocked = Turtle(10, 0.5f);
        // This ground is only 0.2 wide, so neither side has ground and the turtle stays at 20.
        Box(20, -0.5f, 0.2f, 1);
        var standing = Turtle(20, 0.5f);
        Frames(30);
        Assert.Equal(1, walking.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-1, blocked.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(20, standing.transform.position.x);
        // Between frame thirty and eighty the walking turtle nears its ground's edge at x 2 and
        // flips its scale.
        Frames(50);
        Assert.Equal(-1, walking.transform.localScale.x);
    }

    [Fact]
    public void PlayerStompsTheTurtle()
    {
        var body = Player().GetComponent<Rigidbody2D>();
        // The turtle's trigger sits on the player's top. The stomp sets vertical speed to 7, and
        // the turtle leaves Host.objects in that frame's destroy pass.
        var turtle = Box(0, 1, 1, 1, 0, true);
        var mortality = Host.Add<TurtleMortality>(turtle, "deathPrefab", Particles());
        Host.Add<TurtleEnemyManager>(turtle, "playerBounceForce", 7f, "DeathSound", Clip("squash"), "myMortarity", mortality);
        Frames(1);
        Assert.Equal(7, body.velocity.y);
        Assert.Equal(new[] { "squash" }, AudioSource.played);
        Assert.DoesNotContain(turtle, Host.objects);
        Assert.Contains(Host.objects, o => o.activeSelf && o.GetComponent<DeathParts>() != null);
    }

    [Theory]
    [InlineData(3, true, false)]
    [InlineData(2, true, true)]
    [InlineData(3, false, true)]
    public void GuardianKillsTheTurtleOnlyWithThreeCoinsAndTheRock(int coins, bool rock, bool turtleStays)
    {
        var player = Player();
        Host.Add<CoinsManager>(Obj(), "CoinsCountText", Obj().AddComponent<Text>());
        var turtle = Obj(5, 5);
        var mortality = Host.Add<TurtleMortality>(turtle, "deathPrefab", Particles());
        Host.Add<TurtleGuardianManager>(Box(3, 0.5f, 1, 1, 0, true), "turtle", mortality);
        Frames(1);
        for (int i = 0; i < coins; i++)
            CoinsManager.instance.AddCoin();
        PlayerManager.instance.isTrueRock = rock;
        // The player enters the guardian's trigger only after the coins and rock are set, so that
        // entry is the first contact.
        player.transform.position = new Vector3(3, 0.5f, 0);
        Frames(1);
        Assert.Equal(turtleStays, Host.objects.Contains(turtle));
    }

    [Fact]
    public void EscapeTogglesPauseButNotWhileThePlayerIsInactive()
    {
        var player = Player();
        var menu = Hidden(Obj());
        Host.Add<PauseManager>(Obj(), "pauseMenu", menu);
        // At time scale 0, FixedUpdate and physics stop but Update still runs, so the second
        // Escape is read.
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(menu.activeSelf);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.activeSelf);
        player.SetActive(false);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SoundButtonPausesAllSoundAndSwapsTheIcon()
    {
        var icon = Obj().AddComponent<Image>();
        Sprite on = new Sprite(), off = new Sprite();
        // Sound starts paused, so the menu's first frame shows the off icon.
        AudioListener.pause = true;
        var menu = Host.Add<MenuManager>(Obj(), "SoundIcon", icon, "activeSound", on, "inActiveSound", off);
        Frames(1);
        Assert.Same(off, icon.sprite);
        menu.ChangeSoundsEnabled();
        Assert.False(AudioListener.pause);
        Assert.Same(on, icon.sprite);
        menu.ChangeSoundsEnabled();
        Assert.True(AudioListener.pause);
        Assert.Same(off, icon.sprite);
    }

    [Fact]
    public void RetryRespawnsTheDeadPlayerStillAtTheSpawnPointAndTogglesPause()
    {
        var player = Player();
        Host.Add<PauseManager>(Obj(), "pauseMenu", Hidden(Obj()));
        var menu = Host.Add<MenuManager>(Obj());
        Host.Add<TrapManager>(Box(2, 0.5f, 1, 1));
        // The player drifts right into the trap's box at x 1.5 to 2.5.
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        Frames(15);
        Assert.False(player.activeSelf);
        menu.RetryButton();
        Assert.True(player.activeSelf);
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position);
        Assert.Equal(Vector2.zero, player.GetComponent<Rigidbody2D>().velocity);
        // Retry also toggles pause, from 1 to 0, since nothing had paused the game.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ExitQuits()
    {
        Host.Add<MenuManager>(Obj()).Exit();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void PlayerReachingTheFinishLoadsItsSceneButOtherLayersDoNot()
    {
        Host.Add<LevelFinishManager>(Box(0, 0.5f, 1, 1, 0, true), "sceneID", 2);
        // A layer 6 body overlapping the finish loads nothing. The player added next is awoken and
        // touches the finish in the same second frame.
        Box(0, 0.5f, 1, 1, 6).AddComponent<Rigidbody2D>();
        Frames(1);
        Assert.Null(SceneManager.requestedIndex);
        Player();
        Frames(1);
        Assert.Equal(2, SceneManager.requestedIndex);
    }

    [Fact]
    public void MountainFadesInAlongRowMinusOneAndKeepsItsAlphaElsewhere()
    {
        var player = Player(25.5f, -0.5f);
        var image = Obj().AddComponent<Image>();
        var tilemap = Obj().AddComponent<Tilemap>();
        Host.Add<InfinityMountain>(tilemap.gameObject, "tMap", tilemap, "stupidMan", image);
        Frames(1);
        // The tilemap sits at the origin, so (25.5, -0.5) falls in cell (25, -1) on row -1, giving
        // alpha 0.5.
        Assert.Equal(0.5f, image.color.a);
        player.transform.position = new Vector3(40.5f, 0.5f, 0);
        Frames(1);
        // Floor takes -5.5 down to -6, so this is cell (-6, -1). Like the row 0 visit before it,
        // this cell leaves alpha at 0.5.
        player.transform.position = new Vector3(-5.5f, -0.5f, 0);
        Frames(1);
        Assert.Equal(0.5f, image.color.a);
    }

    [Fact]
    public void RollingManFadesAcrossTheTriggerAndHidesOnLeaving()
    {
        var player = Player(5);
        var image = Obj().AddComponent<Image>();
        Host.Add<RockRollingMan>(Box(6, 0.5f, 4, 1, 0, true), "manImage", image, "maxValue", 0.8f);
        // Frame one reports the enter and frame two a stay. Leaving then brings an exit that drops
        // alpha to 0.
        Frames(2);
        Assert.Equal(0.2f, image.color.a, 4);
        player.transform.position = new Vector3(20, 0.5f, 0);
        Frames(1);
        Assert.Equal(0, image.color.a);
    }

    [Fact]
    public void TextDriftsAlongItsOwnUpAxis()
    {
        var text = Obj();
        // 90° about z turns the up axis (0, 1) into (-1, 0), so speed 2 over ten 0.02 s frames
        // moves x by -0.4.
        text.transform.rotation = Quaternion.Euler(0, 0, 90);
        Host.Add<AnimatedText>(text, "speed", 2f);
        Frames(10);
        Assert.Equal(-0.4f, text.transform.position.x, 4);
        Assert.Equal(0, text.transform.position.y, 4);
    }

    [Fact]
    public void RandomColorPickerPicksFromTheListAndKeepsTheColourWhenItIsEmpty()
    {
        var picked = Obj().AddComponent<SpriteRenderer>();
        var kept = Obj().AddComponent<SpriteRenderer>();
        var colors = new List<Color> { Color.red, Color.magenta };
        Host.Add<RandomColorPicker>(picked.gameObject, "sprite", picked, "colors", colors);
        Host.Add<RandomColorPicker>(kept.gameObject, "sprite", kept, "colors", new List<Color>());
        Frames(1);
        Assert.Contains(picked.color, colors);
        // An empty list leaves the renderer's default white.
        Assert.Equal(new Color(1, 1, 1), kept.color);
    }

    [Fact]
    public void DeathPartsTakeTheirColourAndGoAfterTheirLifetime()
    {
        var parts = Object.Instantiate(Particles(), new Vector3(), Quaternion.identity);
        parts.SetColor(Color.red);
        Assert.Equal(Color.red, parts.GetComponent<ParticleSystem>().main.startColor);
        // The 0.1 s lifetime is five frames, so the parts are still there after three frames and
        // gone by eight.
        Frames(3);
        Assert.Contains(parts.gameObject, Host.objects);
        Frames(5);
        Assert.DoesNotContain(parts.gameObject, Host.objects);
    }
}
