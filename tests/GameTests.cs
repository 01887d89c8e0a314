/*
 * Drives the built scenes frame by frame without the host. Tests set Input.values directly and
 * step Engine.Frame, then assert on scene objects, Global's statics and component state. Start
 * resets Global, sets the level, registers the scenes and runs one frame, so each test begins from
 * a freshly built scene. Run clears the inputs before each batch, so an input lasts only for that
 * call's frames. Move and Click stand in for physics and for the player's aim, and the timed
 * asserts rely on exact frame counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each job of the game, through the scenes that the example builds.
public class GameTests {
    /// <summary>
    /// Scans every Transform, so it finds inactive-looking items too, and returns null when no
    /// object has the name; tests use that null to show an item was eaten or destroyed.
    /// </summary>
    static GameObject Find(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    /// <summary>
    /// Returns null when no component of type T exists; with several of a type, the one returned
    /// follows FindObjectsOfType order.
    /// </summary>
    static T Get<T>() where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>
    /// The input is held at the same value for every frame of this call; the default 1 reads as a
    /// pressed button, and a negative value turns a mouse axis the other way.
    /// </summary>
    static void Run(int frames, string input = null, float value = 1) {
        Input.values.Clear();
        if (input != null) Input.values[input] = value;
        for (; frames > 0; frames--) Engine.Frame();
    }

    /// <summary>
    /// Reset comes before the level is set, because GlobalTests shows Reset puts the level back to
    /// 0; Scenes.Register must run before Engine.Start can load the scene by name.
    /// </summary>
    static void Start(string scene, int level = 0) {
        Global.Reset();
        Global.level = level;
        Scenes.Register();
        Engine.Start(scene);
        Run(1);
    }

    // Puts an item where the engine's physics would bring it, and waits for the mouth to open again.
    static void Move(string name, float x, float y, float z, int frames = 30) {
        Find(name).transform.position = new Vector3(x, y, z);
        Run(frames);
    }

    /// <summary>
    /// 1.12 high and 0.1 forward is the spot these tests treat as inside the mouth. Away lifts an
    /// item out for one frame, so a later ToMouth brings it in again.
    /// </summary>
    static void ToMouth(string name) => Move(name, 0, 1.12f, 0.1f);
    static void Away(string name) => Move(name, 0, 3, 3, 1);

    /// <summary>
    /// The pitch picks which menu entry the centre ray meets: 10 for START, 14 for QUIT, 17.65 for
    /// the shadows toggle. Mouse0 is held for one frame, then 15 idle frames let the click settle.
    /// </summary>
    static void Click(float pitch) {
        Find("Head").transform.rotation = Quaternion.Euler(pitch, 0, 0);
        Run(1, "Mouse0");
        Run(15);
    }

    [Fact]
    public void IntroFadesTheLogoThenLoadsTheWorld() {
        Start("intro");
        var logo = Get<Renderer>().material;
        // The logo stays opaque through frame 91 and is fading by frame 111. The world is still
        // absent at frame 141 and present by frame 156.
        Run(90);
        Assert.Equal(1, logo.color.a);
        Run(20);
        Assert.True(logo.color.a < 1);
        Run(30);
        Assert.Null(Get<Player>());
        Run(15);
        Assert.NotNull(Get<Player>());
    }

    [Fact]
    public void FadeHidesTheOverlayWhenItsAlphaReachesZero() {
        Start("world");
        var overlay = Find("Overlay");
        // The overlay is still visible at frame 46; by frame 56 its renderer and its Fade
        // component are both off.
        Run(45);
        Assert.True(overlay.GetComponent<Renderer>().enabled && overlay.GetComponent<Fade>().enabled);
        Run(10);
        Assert.False(overlay.GetComponent<Renderer>().enabled || overlay.GetComponent<Fade>().enabled);
    }

    [Fact]
    public void MenuButtonsHighlightAndStartTheMeal() {
        Start("world");
        TextMesh start = Find("START").GetComponent<TextMesh>(), quit = Find("QUIT").GetComponent<TextMesh>();
        // Right after the world loads, START is drawn bold at 0.012 and QUIT plain at 0.01.
        Assert.Equal((FontStyle.Bold, 0.012f), (start.fontStyle, start.characterSize));
        Assert.Equal((FontStyle.Normal, 0.01f), (quit.fontStyle, quit.characterSize));
        var menu = Find("Menu");
        Click(10);
        Run(20);
        Assert.Equal(1, Global.level);
        Assert.False(menu.GetComponent<Rigidbody>().isKinematic);
        Assert.True(menu.transform.position.x != 0);
        // The start time is recorded at the click, well after the first frames, so it must exceed
        // 0.4 seconds.
        Assert.True(Get<WinFailConditions>().startTime > 0.4f);
        // Once the meal has started, aiming at QUIT's pitch and clicking no longer quits.
        Click(14);
        Assert.False(Application.quitCalled);
    }

    [Fact]
    public void MenuButtonsToggleShadowsAndQuit() {
        Start("world");
        var text = Find("Shadows - Enabled").GetComponent<TextMesh>();
        // Each click at this pitch flips both the light's shadows and the entry's label.
        Click(17.65f);
        Assert.Equal((LightShadows.None, "Shadows - Disabled"), (Get<Light>().shadows, text.text));
        Click(17.65f);
        Assert.Equal((LightShadows.Soft, "Shadows - Enabled"), (Get<Light>().shadows, text.text));
        Click(14);
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void MouseLooksAtWhatTheLevelAllowsAndFire2CarriesItToTheMouth() {
        Start("world", 1);
        var player = Get<Player>();
        // Turning down by 40 puts the pea in view as the target; a further 80 turns past it and
        // leaves no target. Turning back 80 and holding Fire2 for 200 frames carries the pea into
        // the mouth.
        Run(1, "Mouse Y", -40);
        Run(1);
        Assert.Equal("Pea", player.target.name);
        Run(1, "Mouse Y", -80);
        Run(1);
        Assert.Null(player.target);
        Run(1, "Mouse Y", 80);
        Run(200, "Fire2");
        Assert.Null(Find("Pea"));
        Assert.Equal(1, Global.peas);
    }

    [Fact]
    public void EatingFoodBitesAndTheLastOfLevelOnePlaysTheNextSong() {
        Start("world", 1);
        var player = Get<Player>();
        // The pea is moved in for a single frame, so the bite has only just started and the eat
        // trigger is already off; 25 more frames turn it back on.
        player.enabled = false;
        Move("Pea", 0, 1.12f, 0.1f, 1);
        Assert.Equal(1, Global.peas);
        Assert.Null(Find("Pea"));
        Assert.True(player.mouth.GetComponent<Animation>().IsPlaying("bite"));
        Assert.False(player.eatTrigger.enabled);
        Run(25);
        Assert.True(player.eatTrigger.enabled);
        ToMouth("Pea on the plate");
        ToMouth("Potato");
        ToMouth("Soda");
        // Once the rest of level one's food is in the mouth, the level is 2 and the second song is
        // set and playing.
        Assert.Equal(2, Global.level);
        var music = Get<Music>();
        Assert.Equal(music.songs[1], music.GetComponent<AudioSource>().clip);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheSodaIsDrunkAndItsGlassEatenLater() {
        Start("world", 1);
        var soda = Get<Drink>();
        ToMouth("Soda");
        // At level one the soda is drunk, not eaten, and the glass is left to be eaten later.
        Assert.Equal((0, 1, "YOUR GLASS"), (Global.drinks, Global.glasses, soda.drinkString));
        Assert.True(soda.myAnimation.IsPlaying("drink"));
        Global.level = 2;
        Away("Soda");
        ToMouth("Soda");
        Global.level = 1;
        Away("Soda");
        Run(100);
        ToMouth("Soda");
        // Neither the level-two try straight after drinking nor the level-one try after 100 frames
        // ate the glass; only the level-two try after that does.
        Assert.Equal(1, Global.glasses);
        Global.level = 2;
        Away("Soda");
        ToMouth("Soda");
        Assert.Equal(0, Global.glasses);
        Assert.Null(Find("Soda"));
    }

    [Fact]
    public void TablewareAndMenuAreEatenFromLevelTwo() {
        Start("world", 1);
        string[] items = { "Fork", "Plate", "Menu" };
        foreach (var item in items) {
            ToMouth(item);
            Away(item);
        }
        // At level one each piece is only counted, not eaten.
        Assert.Equal((1, 1, 1), (Global.forks, Global.largePlates, Global.menus));
        Global.level = 2;
        foreach (var item in items) ToMouth(item);
        Assert.Equal((0, 0, 0), (Global.forks, Global.largePlates, Global.menus));
        // Eating all three at level two empties their counts and moves the game on to level 3.
        Assert.Equal(3, Global.level);
    }

    [Fact]
    public void FurnitureIsEatenFromLevelThreeAndTheLastStartsTheEnding() {
        Start("world", 2);
        // At level two the chair is counted but not eaten; at level three the chair and table
        // finish the level and start the ending.
        ToMouth("Chair");
        Assert.Equal(1, Global.chairs);
        Global.level = 3;
        Away("Chair");
        ToMouth("Chair");
        ToMouth("Table");
        Assert.Equal(4, Global.level);
        Assert.True(Global.ending);
        Assert.Equal(1, Get<Music>().GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void TheRestaurantShrinksAwayAndTheWinSceneFollows() {
        Start("world", 4);
        Global.ending = true;
        // A start time of 5 seconds fixes the origin for the timeTaken check below.
        Get<WinFailConditions>().startTime = 5;
        var room = Find("Restaurant");
        Run(1);
        Assert.Null(Find("Floor").GetComponent<Collider>());
        Assert.True(room.transform.localScale.x < 1);
        // No win scene after 901 frames; the loop then allows up to 100 more.
        Run(900);
        Assert.Null(Get<End>());
        for (int i = 0; i < 100 && Get<End>() == null; i++) Run(1);
        Assert.NotNull(Get<End>());
        Assert.Equal(Mathf.Round(Time.time - 5), Global.timeTaken);
    }

    [Fact]
    public void DroppingAnItemShowsTheBillThenPlaysAgain() {
        Start("world", 1);
        var chair = Find("Chair");
        chair.GetComponent<Rigidbody>().isKinematic = false;
        // A chair falling to 0.5 high shows no bill, but a potato dropped to 0.1 does. The bill
        // names the item, then a line of capitals, then the time taken.
        Move("Chair", 2, 0.5f, 0);
        Assert.False(Get<WinFailConditions>().bill.enabled);
        var potato = Find("Potato");
        potato.GetComponent<Rigidbody>().isKinematic = false;
        Move("Potato", 1, 0.1f, 0);
        Assert.True(Get<WinFailConditions>().bill.enabled);
        Assert.Matches(@"^YOU DROPPED\nA POTATO\.\n[A-Z ',?.\n]+\nIT TOOK\n1\nSECONDS\.$", Get<WinFailConditions>().endText.text);
        // The game stays at level 1 for 200 frames after the drop and is back at 0, with a rebuilt
        // scene and so a new potato, within 50 more.
        Run(200);
        Assert.Equal(1, Global.level);
        Run(50);
        Assert.Equal(0, Global.level);
        Assert.NotSame(potato, Find("Potato"));
    }

    [Fact]
    public void TheWinScreenShowsTheTimeThenTheLogoAndEscapeGoesToTheIntro() {
        // Set before Start; the text below shows the win scene still reads 42 after Start's reset.
        Global.timeTaken = 42;
        Start("win", 3);
        var end = Get<End>();
        Run(1);
        Assert.Equal("YOU FINISHED YOUR MEAL IN 42 SECONDS.", end.myEndText.text);
        Assert.Equal(0, Global.level);
        // Music and logo stay off through frame 146; the music has started by frame 151, and the
        // logo and text are both shown by frame 201.
        Run(145);
        Assert.False(end.myMusic.isPlaying || end.myLogo.enabled);
        Run(5);
        Assert.True(end.myMusic.isPlaying);
        Run(50);
        Assert.True(end.myLogo.enabled && end.myEndTextRenderer.enabled);
        Run(1, "Escape");
        Assert.NotNull(Get<Intro>());
    }

    [Fact]
    public void ThePlateHoldsThePeaOnItAndJoinsAgainAfterABreak() {
        Start("world");
        // The pea is held by a joint that breaks under a force of 0.01, and the soda's centre of
        // mass sits 0.05 low.
        var joint = Get<FixedJoint>();
        Assert.Equal(0.01f, joint.breakForce);
        Assert.Same(Find("Pea on the plate").GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal(-0.05f, Find("Soda").GetComponent<Rigidbody>().centerOfMass.y);
        joint.connectedBody.isKinematic = false;
        Run(1);
        Assert.Null(Get<FixedJoint>());
        // Freeing the pea breaks the joint within one frame. No joint exists at frame 9, and a new
        // one with the same break force exists by frame 11.
        Run(8);
        Assert.Null(Get<FixedJoint>());
        Run(2);
        Assert.Equal(0.01f, Get<FixedJoint>().breakForce);
    }

    [Fact]
    public void EscapeQuitsOrInTheEditorPlaysAgain() {
        // Outside the editor Escape quits; with isEditor set it restarts at level 0 with a new
        // player instead.
        Start("world", 2);
        Run(1, "Escape");
        Assert.True(Application.quitCalled);
        Start("world", 2);
        var player = Get<Player>();
        Application.isEditor = true;
        Run(1, "Escape");
        Assert.False(Application.quitCalled);
        Assert.Equal(0, Global.level);
        Assert.NotSame(player, Get<Player>());
    }
}
