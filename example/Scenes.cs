// Builds the game's three scenes in code, with the objects, components, tags and values that the scripts
// expect, as Unity's scene files would hold them. Metres, y up, the player looking along +z.
using UnityEngine;

/// <summary>
/// Each method builds one scene by constructing GameObjects, which the stub adds to Engine.objects.
/// A build runs when Engine loads its name, right after the previous scene's objects are destroyed.
/// </summary>
public static class Scenes {
    // The layer of everything the player can eat; 2 is Unity's Ignore Raycast.
    public const int ItemLayer = 8;

    /// <summary>
    /// The keys must match the names used elsewhere: the host starts "intro", and IntroScene names
    /// "world" as the next scene. Engine.Load indexes this dictionary, so a name that is not
    /// registered throws KeyNotFoundException.
    /// </summary>
    public static void Register() {
        Engine.scenes["intro"] = IntroScene;
        Engine.scenes["world"] = WorldScene;
        Engine.scenes["win"] = WinScene;
    }

    /// <summary>
    /// The position is a world position even for a child, because the stub's parent only groups
    /// transforms.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged") {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Sizes are full edge lengths centred on the object's position. For example, the table top,
    /// 0.05 thick at y 0.725, spans y 0.7 to 0.75.
    /// </summary>
    static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger = false) {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    // An edible item, resting where it is until the player takes it.
    static GameObject Item(string name, Vector3 at, Vector3 size, Transform parent = null) {
        var g = Make(name, at.x, at.y, at.z, parent);
        // Player.itemLayerMask selects this layer (1 << 8 = 256).
        g.layer = ItemLayer;
        // Engine.Step skips kinematic bodies, so an item gets no gravity and never moves on its
        // own.
        g.AddComponent<Rigidbody>().isKinematic = true;
        Box(g, size.x, size.y, size.z);
        return g;
    }

    static AudioClip Sound(string name) => new AudioClip { name = name };

    static void IntroScene() {
        var logo = Make("Logo");
        logo.AddComponent<Renderer>();
        var intro = logo.AddComponent<Intro>();
        intro.sceneTime = 3;
        intro.nextSceneName = "world";
    }

    static void WorldScene() {
        var chew = Sound("chew");
        var player = Make("Player", tag: "Player");
        // The MainCamera tag lets Camera.main find this camera, and the host casts its status ray
        // from it. Euler(10, 0, 0) tilts it 10 degrees down, so the centre ray from y 1.2 drops
        // 0.1552 m over 0.88 m of z.
        var head = Make("Head", 0, 1.2f, 0, player.transform, "MainCamera");
        head.AddComponent<Camera>();
        head.transform.rotation = Quaternion.Euler(10, 0, 0);
        var mouth = Make("Mouth", 0, 1.12f, 0.1f, player.transform, "Eat");
        // The host's ray masks out layer 2. It starts inside this 0.3 m trigger (y 0.97 to 1.27, z
        // -0.05 to 0.25), so without this layer it would hit the mouth at distance 0.
        mouth.layer = 2;
        var playerScript = player.AddComponent<Player>();
        playerScript.headYawBone = playerScript.headPitchBone = head.transform;
        playerScript.armLeft = Make("Left arm", parent: player.transform).AddComponent<Animation>();
        playerScript.armRight = Make("Right arm", parent: player.transform).AddComponent<Animation>();
        playerScript.mouth = mouth.transform;
        // Neither the mouth nor the Player has a Rigidbody, so this trigger's attachedRigidbody is
        // null. Step therefore pairs it with items, whose kinematic bodies differ, but not with
        // the floor, which also has no body.
        playerScript.eatTrigger = Box(mouth, 0.3f, 0.3f, 0.3f, true);
        playerScript.itemLayerMask = new LayerMask { value = 1 << ItemLayer };
        playerScript.biteSound = Sound("bite");
        var winFail = player.AddComponent<WinFailConditions>();
        // The text starts empty, and the host prints a TextMesh only once its text is not empty.
        winFail.endText = Make("End text", parent: player.transform).AddComponent<TextMesh>();
        winFail.bill = Make("Bill", parent: player.transform).AddComponent<Renderer>();
        winFail.bill.enabled = false;
        player.AddComponent<AudioSource>();

        var music = Make("Music", tag: "Music");
        music.AddComponent<AudioSource>().volume = 0.5f;
        music.AddComponent<Music>().songs = new[] { Sound("song 1"), Sound("song 2"), Sound("song 3"), Sound("song 4") };
        var keyLight = Make("Key light").AddComponent<Light>();
        keyLight.shadows = LightShadows.Soft;

        // Only the floor, table and chair are children of the room. The food, soda, fork, plate
        // and menu are not, so GetComponentsInChildren and Destroy on the room leave them out.
        var room = Make("Restaurant", tag: "Restaurant");
        var restaurant = room.AddComponent<Restaurant>();
        restaurant.restaurantString = "THE RESTAURANT";
        restaurant.myMouth = mouth.AddComponent<Animation>();
        // The floor is a 20 m square, 0.1 m thick and centred at y -0.05, so its top lies at y 0.
        Box(Make("Floor", 0, -0.05f, 0, room.transform, "Floor"), 20, 0.1f, 20);
        var table = Item("Table", new Vector3(0, 0.725f, 0.6f), new Vector3(1.2f, 0.05f, 0.8f), room.transform).AddComponent<Furniture>();
        table.furnitureString = "A TABLE";
        table.eatSound = chew;
        var chair = Item("Chair", new Vector3(0, 0.45f, -0.2f), new Vector3(0.45f, 0.5f, 0.45f), room.transform).AddComponent<Furniture>();
        chair.furnitureString = "A CHAIR";
        chair.eatSound = chew;

        // On the table top (y 0.75): a pea straight ahead 50 degrees down, the plate with the other pea behind it.
        foreach (var (name, at, size) in new[] { ("Pea", new Vector3(0, 0.7625f, 0.367f), 0.015f), ("Pea on the plate", new Vector3(0, 0.775f, 0.5f), 0.015f), ("Potato", new Vector3(0.2f, 0.78f, 0.35f), 0.05f) }) {
            var food = Item(name, at, new Vector3(size, size, size)).AddComponent<Food>();
            food.foodString = name == "Potato" ? "A POTATO" : "A PEA";
            food.eatSound = chew;
        }
        var soda = Item("Soda", new Vector3(0.3f, 0.83f, 0.55f), new Vector3(0.07f, 0.15f, 0.07f));
        var drink = soda.AddComponent<Drink>();
        drink.drinkString = "YOUR SODA";
        drink.drinkSound = Sound("slurp");
        drink.eatSound = chew;
        drink.myAnimation = soda.AddComponent<Animation>();
        drink.myParticle = soda.AddComponent<ParticleSystem>();
        soda.AddComponent<CenterOfGravity>().centerOfGravity = new Vector3(0, -0.05f, 0);
        var fork = Item("Fork", new Vector3(-0.3f, 0.76f, 0.45f), new Vector3(0.02f, 0.01f, 0.18f)).AddComponent<Utensil>();
        fork.utensilString = "YOUR FORK";
        fork.eatSound = chew;
        var plate = Item("Plate", new Vector3(0, 0.76f, 0.5f), new Vector3(0.24f, 0.01f, 0.24f));
        var utensil = plate.AddComponent<Utensil>();
        utensil.utensilString = "YOUR PLATE";
        utensil.eatSound = chew;
        // The trigger over the plate reaches the lower half of the pea on it, so the pea is still the first thing seen.
        Box(plate, 0.24f, 0.018f, 0.24f, true);
        plate.AddComponent<Attachment>().breakForce = 0.01f;

        // The menu stands at the far side of the table, its buttons before it; START is straight ahead.
        var menu = Item("Menu", new Vector3(0, 0.93f, 0.9f), new Vector3(0.3f, 0.35f, 0.02f));
        var gameMenu = menu.AddComponent<GameMenu>();
        gameMenu.menuString = "THE MENU";
        gameMenu.eatSound = chew;
        gameMenu.playerScript = playerScript;
        gameMenu.winFailScript = winFail;
        gameMenu.keyLight = keyLight;
        // The centre ray crosses z 0.88 at y 1.2 - 0.88 × tan 10° = 1.0448, inside START's box
        // from 1.0248 to 1.0648. The buttons span z 0.875 to 0.885, in front of the menu face at
        // 0.89, so the ray meets a button first.
        foreach (var (label, y) in new[] { ("START", 1.0448f), ("QUIT", 0.98f), ("Shadows - Enabled", 0.92f) }) {
            var button = Make(label, 0, y, 0.88f, menu.transform);
            button.AddComponent<TextMesh>().text = label;
            // The buttons have no Rigidbody, so attachedRigidbody walks up to the menu's body, the
            // same one the menu's own collider has. Step therefore reports no trigger between a
            // button and the menu.
            Box(button, 0.2f, 0.04f, 0.01f, true);
        }

        var overlay = Make("Overlay");
        overlay.AddComponent<Renderer>();
        overlay.AddComponent<Fade>();
    }

    static void WinScene() {
        var end = Make("End");
        var endScript = end.AddComponent<End>();
        var text = Make("End text");
        endScript.myEndText = text.AddComponent<TextMesh>();
        endScript.myEndTextRenderer = text.AddComponent<Renderer>();
        // The text and logo start disabled, and the host prints nothing for End text until its
        // renderer is enabled and its text set.
        endScript.myEndTextRenderer.enabled = false;
        endScript.myLogo = Make("Logo").AddComponent<Renderer>();
        endScript.myLogo.enabled = false;
        endScript.myMusic = end.AddComponent<AudioSource>();
        endScript.myEndSound = end.AddComponent<AudioSource>();
    }
}
