// The game's scene 1, built in code as the engine's scene would hold it: every object that the
// scripts' fields, Find, GetChild and FindObjectsOfType reach, with the names and child order they
// look up. The runners' speeds let the player win alone at level 1 and finish second at level 3.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Ralneto;

/// <summary>
/// Build is handed to Host.AddScene as scene 1, so Host.Frame runs it after removing the old root
/// objects and while its building flag is set; no Awake runs until Build returns. That is why every
/// field the scripts read in Awake is filled in time, whatever order this method sets them in.
/// </summary>
public static class GameScene
{
    /// Shop characters, and bracelets (the shop's trails).
    const int Characters = 4;

    public static void Build()
    {
        // The root is switched off rather than each pattern, so nothing under it is seen by Find
        // or FindObjectsOfType or gets an Awake. Each pattern keeps its own active flag set, and
        // GameObject.Copy carries that flag, so a copy instantiated under an active parent is
        // active at once.
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        GameObject[] patterns = new GameObject[4];
        for (int p = 0; p < patterns.Length; p++)
        {
            patterns[p] = Make("Pattern" + p, prefabs.transform);
            // END sits 20 units ahead along z in each pattern's local space.
            Make("END", patterns[p].transform, 0, 0, 20);
            // Only Pattern2 and Pattern3 get blocks.
            if (p >= 2)
            {
                Transform blocks = Make("Blocks", patterns[p].transform).transform;
                for (int b = 0; b < 2; b++)
                {
                    // Block 0 sits at x -1 and block 1 at x 1, and z is 4 + p + 3b. So Pattern2
                    // gets blocks at z 6 and 9 and Pattern3 at z 7 and 10, each with a Spot 2
                    // units above it.
                    Make("Spot", Make("Block" + b, blocks, 2 * b - 1, 0, 4 + p + 3 * b).transform, 0, 2, 0);
                }
            }
        }
        // Bracelets live under the inactive root too; Player.ChangeCH copies the saved one onto
        // each hand of the shown model.
        GameObject[] bracelets = Enumerable.Range(0, Characters).Select(i => Make("Bracelet" + i, prefabs.transform)).ToArray();

        GameManager game = Make("GameManager", null).AddComponent<GameManager>();
        game.Patterns = patterns;
        game.FinishLine = Make("FinishLine", null);
        game.FinishLineBuildings = Make("FinishLineBuildings", null);
        game.PatternPosition = Make("PatternPosition", null);

        Player player = Make("Player", null).AddComponent<Player>();
        player.speed = 10;
        player.Breclets = bracelets;
        // Crown is made before the models, so it is Body's child 0 and the four models take
        // children 1 to 4. ChangeCH then moves the selected model to index 1, which is where
        // Program's show reads the player's model.
        Transform body = Make("Body", player.transform).transform;
        Make("Crown", body).SetActive(false);
        player.characters = Enumerable.Range(0, Characters).Select(i => Model("Model" + i, body, 0)).ToArray();

        // Rivals start ahead of the player at z 12, 8 and 7, with speeds equal to those distances.
        // The two chased runners start behind it, at z -1 and -2, at speed 2.
        game.Enemies = Make("Enemies", null);
        Runner("Rival0", game.Enemies.transform, -2, 0, 12);
        Runner("Rival1", game.Enemies.transform, 3, 0, 8);
        Runner("Rival2", game.Enemies.transform, 5, 0, 7);
        game.ChasedEnemy = Make("ChasedEnemies", null);
        Runner("Chased0", game.ChasedEnemy.transform, -1, -1, 2);
        Runner("Chased1", game.ChasedEnemy.transform, 1, -2, 2);

        // CameraFollow takes its offset in Start, on the first frame, as the rig's position less
        // the player's. With the player at the origin that offset is (0, 6, -10), and LateUpdate
        // keeps it every frame.
        GameObject rig = Make("CameraRig", null, 0, 6, -10);
        rig.AddComponent<CameraFollow>().target = player.transform;
        rig.AddComponent<Animator>().enabled = false;
        GameObject mainCamera = Make("Main Camera", rig.transform);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<EnableCameraDepthInForward>();
        game.completeparticle = Make("CompleteParticle", null).AddComponent<ParticleSystem>();
        // Host.Frame moves each active Rigidbody by its velocity times the frame time before any
        // Update runs.
        Make("TestDrive", null, 20, 0, 0).AddComponent<Rigidbody>().gameObject.AddComponent<TestScript>();
        Make("Spark", null).AddComponent<AutoDestroy>().delayTime = 1;

        // ShopCamera, ChestCamera and the previews at x 100, 105, 110 and 115 stand apart from the
        // track near the origin; both cameras share the position (100, 1, -3).
        GameObject shopCamera = Make("ShopCamera", null, 100, 1, -3);
        GameObject[] previews = Enumerable.Range(0, Characters).Select(i => Model("Preview" + i, null, 100 + 5 * i)).ToArray();

        game.canvas = Make("Canvas", null);
        game.canvas.AddComponent<CanvasScaler>();
        game.canvas.AddComponent<CanvasScaleHandler>();
        Transform canvas = game.canvas.transform;
        game.GamePanel = Make("GamePanel", canvas);
        game.StageText = Label("StageText", game.GamePanel);
        game.coinstext = Label("CoinsText", game.GamePanel);
        game.PlayerPositiontext = Label("PositionText", game.GamePanel);
        game.ProgressImage = Make("ProgressImage", game.GamePanel.transform).AddComponent<Image>();
        game.playeButton = MakeButton("PlayButton", game.GamePanel);
        // Panels made with active false stay off until a script turns them on. Their children are
        // made active, so they show once their panel does.
        game.CompleteGame = Make("CompleteGamePanel", canvas, active: false);
        game.RatePanel = Make("RatePanel", canvas, active: false);

        game.EndPanel = Make("EndPanel", canvas, active: false);
        game.CompletepanelStageText = Label("CompletePanelStageText", game.EndPanel);
        game.FinatPositionText = Label("FinalPositionText", game.EndPanel);
        game.FinalThText = Label("FinalThText", game.EndPanel);
        game.FinalPlaceText = Label("FinalPlaceText", game.EndPanel);
        // Apart from ChooseText below, this is the only label given text in the build.
        game.FinalPlaceText.text = "PLACE";
        // LosePanel and WinPanel sit under EndPanel, so Find cannot see them until EndPanel is on
        // as well.
        game.LosePanel = Make("LosePanel", game.EndPanel.transform, active: false);
        game.WinPanel = Make("WinPanel", game.EndPanel.transform, active: false);
        game.Keys = Enumerable.Range(0, 3).Select(i => Key("Key" + i, game.WinPanel)).ToArray();
        game.WinInstantLootButton = MakeButton("WinInstantLootButton", game.WinPanel);
        game.WinLootButton = MakeButton("WinLootButton", game.WinPanel);
        // MakeButton leaves buttons active, so this one is turned off afterwards.
        game.WinLootButton.SetActive(false);
        game.WinChestBox = Make("WinChestBox", game.WinPanel.transform);
        game.WinChestBox.AddComponent<Animator>();
        Make("Open", game.WinChestBox.transform, active: false);
        game.WinContinueButton = MakeButton("WinContinueButton", game.WinPanel);

        ShopManager shop = Make("ShopManager", null).AddComponent<ShopManager>();
        shop.player = player.gameObject;
        // shop.players and chests.players are the same previews array, so both managers point at
        // the same four models.
        shop.players = previews;
        shop.Breclets = bracelets;
        shop.ShopCurrentCamera = shopCamera;
        shop.ShopPanel = Make("ShopPanel", canvas, active: false);
        shop.Buttons = Enumerable.Range(0, Characters).Select(i => MakeButton("CharacterButton" + i, shop.ShopPanel)).ToArray();
        shop.TrailsButtons = Enumerable.Range(0, Characters).Select(i => MakeButton("TrailButton" + i, shop.ShopPanel)).ToArray();
        shop.outfitbutton = MakeButton("OutfitsTab", shop.ShopPanel);
        shop.trailbutton = MakeButton("TrailsTab", shop.ShopPanel);
        // Each tab gets one child named Icon, so a lookup by that name under a tab finds exactly
        // one.
        Make("Icon", shop.outfitbutton.transform).AddComponent<Image>();
        Make("Icon", shop.trailbutton.transform).AddComponent<Image>();
        shop.selectcolor = new Color(1, 0.8f, 0, 1);
        shop.unselectcolor = new Color(0.5f, 0.5f, 0.5f, 1);
        shop.selecticoncolor = Color.white;
        shop.unselecticoncolor = new Color(0.2f, 0.2f, 0.2f, 1);

        LevelCompleteShopManager chests = Make("LevelCompleteShopManager", null).AddComponent<LevelCompleteShopManager>();
        chests.players = previews;
        chests.Camera = Make("ChestCamera", null, 100, 1, -3);
        // The trail sprites carry only a name, Trail0 to Trail3, one per character index.
        chests.trais = Enumerable.Range(0, Characters).Select(i => new Sprite { name = "Trail" + i }).ToArray();
        // These fields hold the very objects GameManager holds, not copies, so a panel switched by
        // either manager is the same panel.
        chests.FinishLine = game.FinishLine;
        chests.FinishLineBuildings = game.FinishLineBuildings;
        chests.canvas = game.canvas;
        chests.GamePanel = game.GamePanel;
        chests.EndPanel = game.EndPanel;
        chests.RatePanel = game.RatePanel;
        chests.subShopPanel = Make("SubShopPanel", canvas, active: false);
        chests.Coinstext = Label("ChestCoinsText", chests.subShopPanel);
        // The field holds the label's object, so its Text is fetched back to set the prompt.
        chests.chooseText = Label("ChooseText", chests.subShopPanel).gameObject;
        chests.chooseText.GetComponent<Text>().text = "CHOOSE A CHEST";
        chests.Get3xButton = MakeButton("Get3xButton", chests.subShopPanel);
        chests.Get3xButton.SetActive(false);
        chests.keys = Enumerable.Range(0, 3).Select(i => Make("ChestKey" + i, chests.subShopPanel.transform)).ToArray();
        chests.BestSkin = Make("BestSkin", chests.subShopPanel.transform);
        chests.BestTrail = Make("BestTrail", chests.subShopPanel.transform);
        chests.BestTrail.AddComponent<Image>();
        chests.Buttons = Enumerable.Range(0, 9).Select(i => Chest("Chest" + i, chests.subShopPanel)).ToArray();
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        // A new object starts at the world origin, and SetParent keeps that world position, which
        // would leave a local offset of minus the parent's position. Setting localPosition next
        // replaces that offset with (x, y, z). SetActive wakes nothing while Host is building a
        // scene.
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        made.transform.localPosition = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    static Text Label(string name, GameObject parent) => Make(name, parent.transform).AddComponent<Text>();

    static GameObject MakeButton(string name, GameObject parent)
    {
        GameObject button = Make(name, parent.transform);
        button.AddComponent<Button>();
        button.AddComponent<Image>();
        return button;
    }

    /// A character model with its Animator and the hand bones that bracelets go on.
    static GameObject Model(string name, Transform parent, float x)
    {
        GameObject model = Make(name, parent, x);
        model.AddComponent<Animator>();
        // The left and right paths share Hips through Spine2. The second pass finds those four
        // bones and only adds the right arm, giving one chain that branches at Spine2.
        foreach (string side in new[] { "Left", "Right" })
        {
            Transform bone = model.transform;
            foreach (string part in string.Format("Hips/Spine/Spine1/Spine2/{0}Shoulder/{0}Arm/{0}ForeArm/{0}Hand", side).Split('/'))
            {
                // Find checks direct children by name, so each part either reuses an existing bone
                // or makes one. Every name carries the mixamorig: prefix that ChangeCH's full
                // paths expect.
                bone = bone.Find("mixamorig:" + part) ?? Make("mixamorig:" + part, bone).transform;
            }
        }
        return model;
    }

    /// A rival or chased runner: child 0 the crown and the model, child 1 its trail, child 2 its place and name.
    static void Runner(string name, Transform parent, float x, float z, float speed)
    {
        GameObject runner = Make(name, parent, x, 0, z);
        // Enemy.Update multiplies speed by Time.deltaTime, so it is in units per second of scaled
        // time.
        runner.AddComponent<Enemy>().speed = speed;
        Transform body = Make("Body", runner.transform).transform;
        Make("Crown", body).SetActive(false);
        Make("Model", body).AddComponent<Animator>();
        Make("Trail", runner.transform);
        GameObject tag = Make("Tag", runner.transform);
        // Place is made first, so it is the tag's child 0 and Name is its child 1.
        Label(name + "Place", tag);
        Label(name + "Name", tag);
    }

    /// A key of the win panel: child 1 and 2 show once it is earned.
    static GameObject Key(string name, GameObject parent)
    {
        GameObject key = Make(name, parent.transform);
        key.AddComponent<Animator>();
        // Empty, child 0, is the only part on at first.
        Make("Empty", key.transform);
        Make("Full", key.transform, active: false);
        Make("Shine", key.transform, active: false);
        return key;
    }

    /// A chest of the chest room: child 0 its lid, child 1 its coins, child 2 the skin, child 3 the trail.
    static GameObject Chest(string name, GameObject parent)
    {
        GameObject chest = MakeButton(name, parent);
        Make("Lid", chest.transform).AddComponent<Animator>();
        // The coin group starts off and holds one label named after the chest, so Chest0 gets
        // Chest0Coins.
        GameObject coins = Make("Coins", chest.transform, active: false);
        coins.AddComponent<Animator>();
        coins.AddComponent<CanvasGroup>();
        Label(name + "Coins", coins);
        // Both prizes start off; FindObjectsOfType sees only active ones, which is how Program's
        // show lists a prize with its chest's name.
        Make("SkinPrize", chest.transform, active: false);
        GameObject trail = Make("TrailPrize", chest.transform, active: false);
        trail.AddComponent<Image>();
        trail.AddComponent<Animator>();
        return chest;
    }
}
