// The start: does the engine's part for one level. It builds the level in code, as its scene would hold
// it, then plays it from commands on standard input, one a line (see README).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

// Prefabs: inactive templates.
var particles = Hidden(Obj("DeathParts"));
var main = particles.AddComponent<ParticleSystem>().main;
main.startLifetime = 1f;
// Host.Add sets serialized fields, private ones included, from name and value pairs. A name that
// no class up the chain declares throws MissingFieldException.
var deathParts = Host.Add<DeathParts>(particles, "myParticles", particles.GetComponent<ParticleSystem>());
var rockMeme = Hidden(Obj("RockMeme"));
Host.Add<RockMemeManager>(rockMeme, "RockPlayer", Art("rock"));

// Ground on the Default layer, which the player jumps from and turtles walk on.
Obj("Ground", 2, -0.5f, 24, 1);
// The first ground, at x 2 and 24 wide, spans -10 to 14. This platform spans 16 to 24 and the next
// ground 26 to 70, which leaves gaps at 14 to 16 and 24 to 26.
Obj("Platform", 20, -0.5f, 8, 1);
Obj("Ground", 48, -0.5f, 44, 1);

var player = Obj("Player", 0, 0.5f, 1, 1);
// Layer 7 is the bit that the attack mask 1 << 7 (128) below selects. The jump mask 1 covers only
// layer 0, so the player's own box is not in it.
player.layer = 7;
player.AddComponent<Rigidbody2D>();
Host.Add<PlayerController>(player, "speed", 20f, "jumpForce", 6f, "maxAngularVelocity", 5f, "groundCheckDist", 0.6f,
    "jumpableLayerMask", (LayerMask)1, "jumpSound", Clip("jump"));
Host.Add<PlayerMortality>(player, "deathPrefab", deathParts, "DeathScreen", Hidden(Obj("DeathScreen")), "DeathSound", Clip("death"));
player.AddComponent<PlayerManager>();
var view = Obj("View").AddComponent<SpriteRenderer>();
view.transform.parent = player.transform;
view.sprite = Art("player");

var camera = Obj("Camera");
camera.transform.position = new Vector3(0, 0.5f, -10);
Host.Add<CameraTracker>(camera, "target", player.transform, "speed", 0.1f, "maxLeft", 0f);
var coinText = Obj("CoinsText").AddComponent<Text>();
Host.Add<CoinsManager>(Obj("Coins"), "CoinsCountText", coinText);
var pauseMenu = Hidden(Obj("PauseMenu"));
Host.Add<PauseManager>(Obj("Pause"), "pauseMenu", pauseMenu);
var soundIcon = Obj("SoundIcon").AddComponent<Image>();
soundIcon.sprite = Art("sound on");
var menu = Host.Add<MenuManager>(Obj("Menu"), "SoundIcon", soundIcon, "activeSound", soundIcon.sprite, "inActiveSound", Art("sound off"));

// Three trigger coins at x 3, 4 and 5 lie on the way right. Three is also the coin count the
// guardian needs, together with the rock.
foreach (var x in new[] { 3f, 4f, 5f })
    Host.Add<Coin>(Obj("Coin", x, 0.5f, 0.5f, 0.5f, true), "PickUpSound", Clip("coin"));
var chestView = Obj("ChestView").AddComponent<SpriteRenderer>();
chestView.sprite = Art("chest closed");
Host.Add<ChestManager>(Obj("Chest", 7, 0.5f, 1, 1, true), "memeInside", rockMeme, "openedSprite", Art("chest opened"),
    "myRenderer", chestView, "memeSpawnPoint", Obj("MemeSpawn", 7, 2).transform, "OpenSound", Clip("chest"));
// The guarded turtle has no collider, so it takes part in no contacts.
var guarded = Obj("GuardedTurtle", 12, 3.5f);
Host.Add<TurtleGuardianManager>(Obj("Guardian", 10, 0.5f, 1, 1, true), "turtle", Host.Add<TurtleMortality>(guarded, "deathPrefab", deathParts));
var patrol = Obj("Turtle", 20, 0.5f, 1, 1, true);
patrol.AddComponent<Rigidbody2D>();
Host.Add<TurtleEnemyController>(patrol, "speed", 1f, "visionDistance", 0.6f, "visionDepth", 0.6f, "layers", (LayerMask)1);
Host.Add<TurtleEnemyManager>(patrol, "playerBounceForce", 6f, "DeathSound", Clip("turtle death"),
    "myMortarity", Host.Add<TurtleMortality>(patrol, "deathPrefab", deathParts));
Host.Add<EnemyAttackManager>(patrol, "AttackRange", 1.5f, "Targets", (LayerMask)(1 << 7), "attackPower", 4f);
// The trap's box spans y 3.5 to 4.5, well above a standing player's top at y 1.
Host.Add<TrapManager>(Obj("Trap", 30, 4, 2, 1));
var mountain = Obj("Mountain").AddComponent<Image>();
var tilemap = Obj("Tilemap", 0, 1).AddComponent<Tilemap>();
Host.Add<InfinityMountain>(tilemap.gameObject, "tMap", tilemap, "stupidMan", mountain);
var rolling = Obj("RollingMan").AddComponent<Image>();
// With alpha 0 the rolling man stays invisible until the player enters its trigger, which spans x
// 40 to 48.
rolling.color = new Color(1, 1, 1, 0);
Host.Add<RockRollingMan>(Obj("RockRollingMan", 44, 0.5f, 8, 1, true), "manImage", rolling, "maxValue", 0.8f);
Host.Add<LevelFinishManager>(Obj("Finish", 60, 0.5f, 1, 1, true), "sceneID", 1);
Host.Add<AnimatedText>(Obj("Title", 0, 5), "speed", 0.5f);
var sign = Obj("Sign", 2, 2).AddComponent<SpriteRenderer>();
Host.Add<RandomColorPicker>(sign.gameObject, "sprite", sign, "colors", new List<Color> { Color.red, Color.magenta, Color.grey });
Obj("SFX").AddComponent<SFXManager>();

// One frame before any command runs every Awake and Start, so the first printed line already shows
// the scene set up.
Host.Frame();
for (string line; !Application.isQuitting && (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    // A missing or non-numeric count means 1. "right 20" runs 20 frames, and 0 or a negative count
    // runs none but still prints.
    int count = words.Length > 1 && int.TryParse(words[1], out var n) ? n : 1;
    // The list is cleared for each command, so each printed line lists only that command's sounds.
    AudioSource.played.Clear();
    // Every command sets the axis, so "space" after "right" jumps with no running input, and the
    // menu commands leave the axis at 0.
    Input.axes["Horizontal"] = words[0] == "right" ? 1 : words[0] == "left" ? -1 : 0;
    switch (words[0])
    {
        case "right":
        case "left":
        case "wait":
            for (int i = 0; i < count; i++)
                Host.Frame();
            break;
        case "space":
        case "escape":
            // Host.Frame clears keysDown at its end, so the key is down for this one frame only.
            Input.keysDown.Add(words[0] == "space" ? KeyCode.Space : KeyCode.Escape);
            Host.Frame();
            break;
        // These call the buttons directly, as a click would, and run no frame.
        case "sound": menu.ChangeSoundsEnabled(); break;
        case "retry": menu.RetryButton(); break;
        case "exit": menu.Exit(); break;
        default:
            Console.WriteLine($"unknown command: {words[0]}");
            continue;
    }
    Console.WriteLine(Screen());
}

string Screen()
{
    var p = player.transform.position;
    return $"player ({p.x:0.00}, {p.y:0.00}) {(player.activeSelf ? "active" : "inactive")} sprite {view.sprite.name} | coin text '{coinText.text}'"
        + $" | camera x {camera.transform.position.x:0.00} | pause menu {(pauseMenu.activeSelf ? "shown" : "hidden")}, time scale {Time.timeScale}"
        + $" | sound icon {soundIcon.sprite.name} | {chestView.sprite.name} | guarded turtle {Here(guarded)}, patrol turtle {Here(patrol)}"
        + $" | mountain alpha {mountain.color.a:0.00}, rolling man alpha {rolling.color.a:0.00} | sounds [{string.Join(", ", AudioSource.played)}]"
        + $" | scene asked {SceneManager.requestedIndex?.ToString() ?? "none"} | quit {(Application.isQuitting ? "yes" : "no")}";
}

// Destroyed objects leave Host.objects at the end of a frame and read as gone. Objects that are
// only inactive still read as there.
string Here(GameObject go) => Host.objects.Contains(go) ? "there" : "gone";

// A width of 0 adds no collider, and height and trigger are then ignored.
GameObject Obj(string name, float x = 0, float y = 0, float width = 0, float height = 0, bool trigger = false)
{
    var go = new GameObject(name);
    go.transform.position = new Vector3(x, y, 0);
    if (width > 0)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }
    return go;
}

GameObject Hidden(GameObject go)
{
    go.SetActive(false);
    return go;
}

// Sprites and clips are bare named objects, and their names are what Screen and the sound list
// print.
Sprite Art(string name) => new Sprite { name = name };

AudioClip Clip(string name) => new AudioClip { name = name };
