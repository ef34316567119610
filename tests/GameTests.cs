/*
 * The tests drive the game through Program's text commands ("load", "send", "key") and let
 * simulated time pass with Program.Run. They read the results back from the scene, PlayerPrefs,
 * GameActivity.Calls and Host.QuitRequested. Load clears that shared state and seeds Random before
 * every scene load, so each test starts from a known level, saved data and random sequence. Win
 * builds on Load by tapping play and running until level one is won. Parallel runs are switched
 * off because all of this state is static and would clash.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each job from its start, on the game scene as the example builds it, one test at a time.
public class GameTests
{
    /// <summary>
    /// Runs Boot once, before the first test touches the host; every later load relies on it.
    /// </summary>
    static GameTests() => Program.Boot();

    /// <summary>
    /// Saved values are written before "load 1" because the scene reads them as it starts. Clearing
    /// all of PlayerPrefs first keeps coins, keys or unlocks from an earlier test out of this one.
    /// </summary>
    static GameManager Load(int level, params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LevelNo", level);
        foreach ((string key, int value) in saved)
            PlayerPrefs.SetInt(key, value);
        // A fixed seed makes the random picks made while the scene starts repeat from run to run.
        Random.InitState(1);
        // A lost level makes the next load lay the same patterns again (see the retry test), so
        // the flag is cleared to keep another test's loss from changing this load.
        GameManager.LostLevel = false;
        Host.QuitRequested = false;
        // Emptied so a test sees only the activity calls made from its own load onward.
        GameActivity.Calls.Clear();
        Program.Do("load 1");
        return Object.FindObjectOfType<GameManager>();
    }

    /// <summary>
    /// Reads a non-public field by reflection; the owner is passed as the target, and a wrong field
    /// name makes GetField return null and the call throw.
    /// </summary>
    static T Private<T>(object owner, string field) =>
        (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(owner);

    /// <summary>
    /// Finds the named object and returns the string of its Text; it throws if either is absent.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// The runner's first child holds the leader marker at child 0 and the dressed model, with its
    /// Animator, at child 1.
    /// </summary>
    static Transform Body(string runner) => GameObject.Find(runner).transform.GetChild(0);
    /// <summary>
    /// Names of every instantiated pattern now in the scene, in the order FindObjectsOfType gives
    /// them.
    /// </summary>
    static string[] Laid() => Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)") && t.name.StartsWith("Pattern")).Select(t => t.name).ToArray();
    /// <summary>
    /// Walks the bone chain from the hips to the hand on the given side, "Left" or "Right".
    /// </summary>
    static Transform Hand(GameObject model, string side) =>
        model.transform.Find(string.Format("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:{0}Shoulder/mixamorig:{0}Arm/mixamorig:{0}ForeArm/mixamorig:{0}Hand", side));

    /// <summary>
    /// 2.5 s after the tap is enough for level one's lone runner to reach the finish at z 20 and
    /// bring up the win panel, as the tap test shows.
    /// </summary>
    static GameManager Win(int level, params (string key, int value)[] saved)
    {
        GameManager game = Load(level, saved);
        Program.Do("send GameManager OffScripts true");
        Program.Run(2.5f);
        return game;
    }

    [Fact]
    public void FirstLevelsLayTheirOwnPatternWithRivalsHiddenAndRunnersStill()
    {
        // The static firstTime flag is set so that this load reports GameStart. The second load
        // below reports nothing, so the call happens once.
        typeof(GameManager).GetField("firstTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        GameManager game = Load(1, ("Coins", 7));
        Assert.Equal(new[] { "GameStart" }, GameActivity.Calls);
        Assert.Equal("01", Text("StageText"));
        Assert.Equal("7", Text("CoinsText"));
        Assert.Equal(new[] { "Pattern0(Clone)" }, Laid());
        Assert.Equal(20, game.FinishLine.transform.position.z);
        Assert.Equal(game.FinishLine.transform.position, game.FinishLineBuildings.transform.position);
        Assert.False(game.Enemies.activeSelf || game.ChasedEnemy.activeSelf);
        // Without a tap a second passes with the Player script off and the runner still at z 0.
        Program.Run(1);
        Assert.Equal(0, GameObject.Find("Player").transform.position.z);
        Assert.False(Object.FindObjectOfType<Player>().enabled);

        game = Load(2);
        Assert.Empty(GameActivity.Calls);
        Assert.Equal(new[] { "Pattern1(Clone)" }, Laid());
        Assert.False(game.Enemies.activeSelf || game.ChasedEnemy.activeSelf);
    }

    [Fact]
    public void LaterLevelsChainRandomPatternsAndPlaceTheChasedEnemies()
    {
        GameManager game = Load(3);
        // One short step lets the rivals and chased enemies be placed before they are read.
        Program.Run(0.2f);
        string[] laid = Laid();
        Assert.Equal(2, laid.Length);
        Assert.DoesNotContain(laid, n => n == "Pattern0(Clone)" || n == "Pattern1(Clone)");
        Assert.Equal(40, game.FinishLine.transform.position.z);
        Transform blocks = GameObject.Find("Blocks").transform;
        Transform chased = GameObject.Find("ChasedEnemies").transform;
        // Only the second pair is checked: chased enemy 1 stands 2 units below the first child of
        // block 1.
        Assert.Equal(blocks.GetChild(1).GetChild(0).position - new Vector3(0, 2, 0), chased.GetChild(1).position);
        // Each rival's name label, child 1 of its child 2, must be filled in.
        Assert.All(Object.FindObjectsOfType<Enemy>(), e => Assert.NotEqual("", e.transform.GetChild(2).GetChild(1).GetComponent<Text>().text));

        // Level 10 still lays two patterns and puts the finish at z 40, twice level one's 20.
        game = Load(10);
        Assert.Equal("10", Text("StageText"));
        Assert.Equal(2, Laid().Length);
        Assert.Equal(40, game.FinishLine.transform.position.z);
    }

    [Fact]
    public void LevelAfterTheLastShowsTheGameComplete()
    {
        // Level 101 lies past the last stage, so the play button is hidden and the complete screen
        // is shown instead.
        GameManager game = Load(101);
        Assert.False(game.playeButton.activeSelf);
        Assert.True(game.CompleteGame.activeSelf);
    }

    [Fact]
    public void TapRunsEveryRunnerAndTheOnlyRunnerWinsLevelOne()
    {
        GameManager game = Load(1);
        Program.Do("send GameManager OffScripts true");
        Assert.True(Object.FindObjectOfType<Player>().enabled);
        // Right after the tap the model's Move parameter reads 2.
        Assert.Equal(2, Body("Player").GetChild(1).GetComponent<Animator>().GetFloat("Move"));
        Program.Run(1);
        Assert.Equal("1 ST", Text("PositionText"));
        Assert.True(Body("Player").GetChild(0).gameObject.activeSelf);
        // After one second the runner is near the middle of the track, so the fill is about 0.5.
        Assert.InRange(game.ProgressImage.fillAmount, 0.45f, 0.55f);

        Program.Run(1.5f);
        Assert.True(game.EndPanel.activeSelf && game.WinPanel.activeSelf && !game.GamePanel.activeSelf);
        Assert.Equal("关卡 1/100", game.CompletepanelStageText.text);
        Assert.Equal("ST", game.FinalThText.text);
        // The win pauses the game with timeScale 0, stops the camera following and moves the rig
        // to x 1.7.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Object.FindObjectOfType<CameraFollow>().enabled);
        Assert.Equal(1.7f, GameObject.Find("CameraRig").transform.position.x);
        Assert.True(game.completeparticle.isPlaying);
        // The win advances LevelNo from 1 to 2 and adds one key, shown by the first key's child 1.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        Assert.Equal(1, PlayerPrefs.GetInt("Keys"));
        Assert.True(game.Keys[0].transform.GetChild(1).gameObject.activeSelf);

        // Restart reloads the scene, which then shows the stage just saved.
        Program.Do("send GameManager Restart");
        Program.Run(0.1f);
        Assert.Equal("02", Text("StageText"));
    }

    [Fact]
    public void WinsCountKeysUpToTheChest()
    {
        // With one key saved the win makes two, and the second key gets its "unlock" animation.
        GameManager game = Win(1, ("Keys", 1));
        Assert.Equal(2, PlayerPrefs.GetInt("Keys"));
        Assert.True(game.Keys[1].GetComponent<Animator>().GetBool("unlock"));
        Assert.True(game.WinContinueButton.activeSelf && !game.WinLootButton.activeSelf);

        // The third key wraps the count back to 0. It offers the chest through the loot button
        // instead of continue or instant loot.
        game = Win(1, ("Keys", 2));
        Assert.Equal(0, PlayerPrefs.GetInt("Keys"));
        Assert.True(game.Keys[2].transform.GetChild(2).gameObject.activeSelf);
        Assert.True(game.WinLootButton.activeSelf && game.WinChestBox.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(game.WinInstantLootButton.activeSelf || game.WinContinueButton.activeSelf);
    }

    [Fact]
    public void RacePlacesTheRunnersAndALossRetriesTheSamePatterns()
    {
        GameManager game = Load(3);
        string[] laid = Laid();
        Program.Do("send GameManager OffScripts true");
        Program.Run(1);
        // On the 40-unit track one second gives about a quarter, against about a half on level
        // one.
        Assert.InRange(game.ProgressImage.fillAmount, 0.2f, 0.3f);
        Program.Run(1);
        Assert.Equal("2 ND", Text("PositionText"));
        Assert.False(Body("Player").GetChild(0).gameObject.activeSelf);
        Assert.Equal("1 ST", Text("Rival0Place"));
        Assert.True(Body("Rival0").GetChild(0).gameObject.activeSelf);
        // Every rival's place label sits at child 0 of its child 2, next to the name label.
        string[] places = Object.FindObjectsOfType<Enemy>().Select(e => e.transform.GetChild(2).GetChild(0).GetComponent<Text>().text).ToArray();
        Assert.Contains("3 RD", places);
        Assert.Contains("4 TH", places);

        Program.Run(3);
        Assert.True(game.LosePanel.activeSelf);
        Assert.Equal("ND", game.FinalThText.text);
        // A loss keeps LevelNo at 3 and FinalThText holds the suffix of the runner's place, "ND".
        Assert.Equal(3, PlayerPrefs.GetInt("LevelNo"));

        // Reseeding with 4 before the restart still gives the same patterns. The retry reuses them
        // instead of drawing again.
        Random.InitState(4);
        Program.Do("send GameManager Restart");
        Program.Run(0.1f);
        Assert.Equal(laid, Laid());
    }

    [Fact]
    public void SkipPlaysAnAdThenLoadsTheNextLevel()
    {
        Load(4);
        // Skip logs one PlayAd and saves LevelNo 5 at once, before any frame runs; the next frame
        // shows "05".
        Program.Do("send GameManager Skip");
        Assert.Equal(new[] { "PlayAd" }, GameActivity.Calls);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelNo"));
        Program.Run(0.1f);
        Assert.Equal("05", Text("StageText"));
    }

    [Fact]
    public void ChestRoomOpensCoinChestsAndOffersThreeMoreKeysTwiceAtMost()
    {
        Load(2, ("Coins", 10));
        Program.Do("send LevelCompleteShopManager GetMyLoot");
        Program.Run(0.1f);
        LevelCompleteShopManager room = Object.FindObjectOfType<LevelCompleteShopManager>();
        // Opening the room leaves time running at scale 1.
        Assert.True(room.subShopPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // The nine chests minus the skin chest and the trail chest are the coin chests. Their
        // amounts are read from child 0 of each button's child 1.
        int[] coinChests = Enumerable.Range(0, 9).Where(i => i != Private<int>(room, "characterNum") && i != Private<int>(room, "trailNum")).ToArray();
        int coins = coinChests.Take(2).Sum(i => int.Parse(room.Buttons[i].transform.GetChild(1).GetChild(0).GetComponent<Text>().text));
        // A picked chest turns non-interactable at once, but its coins are credited only after the
        // delay. If the two picks showed 30 and 50, Coins would go from 10 to 90.
        Program.Do("send LevelCompleteShopManager SelectButton " + coinChests[0]);
        Assert.False(room.Buttons[coinChests[0]].GetComponent<Button>().interactable);
        Program.Do("send LevelCompleteShopManager SelectButton " + coinChests[1]);
        Program.Run(1.5f);
        Assert.Equal(10 + coins, PlayerPrefs.GetInt("Coins"));
        Assert.Equal((10 + coins).ToString(), room.Coinstext.text);
        Assert.All(coinChests.Take(2), i => Assert.True(room.Buttons[i].transform.GetChild(1).gameObject.activeSelf && !room.Buttons[i].GetComponent<Button>().interactable));
        // After two picks the third key is hidden.
        Assert.False(room.keys[2].activeSelf);

        for (int round = 0; round < 3; round++)
        {
            // Each round spends the remaining keys on one chest until the first key goes too. A
            // pick on another chest must then leave Coins unchanged.
            while (room.keys[0].activeSelf)
            {
                Program.Do("send LevelCompleteShopManager SelectButton " + coinChests[2]);
            }
            int before = PlayerPrefs.GetInt("Coins");
            Program.Do("send LevelCompleteShopManager SelectButton " + coinChests[3]);
            Assert.Equal(before, PlayerPrefs.GetInt("Coins"));
            // The offer of three more keys appears in rounds 0 and 1 only, and chooseText replaces
            // it in round 2.
            Assert.Equal(round < 2, room.Get3xButton.activeSelf);
            Assert.Equal(round == 2, room.chooseText.activeSelf);
            if (round < 2)
            {
                Program.Do("send LevelCompleteShopManager GetThreeReward");
                Assert.True(room.keys.All(k => k.activeSelf) && !room.Get3xButton.activeSelf);
            }
        }
        // One ad is played for each of the two times three keys are granted again.
        Assert.Equal(new[] { "PlayAd", "PlayAd" }, GameActivity.Calls);

        Program.Do("send LevelCompleteShopManager Back");
        Program.Run(0.1f);
        Assert.False(Object.FindObjectOfType<LevelCompleteShopManager>().subShopPanel.activeSelf);
    }

    [Fact]
    public void ChestRoomBestPrizeIsTheSkinOrTheTrailBySavedBestR()
    {
        // Each case pairs the best-prize type with a starting unlock count of 1, which can rise,
        // or 3, which is already at the cap.
        foreach ((bool trail, int unlocked) in new[] { (false, 1), (true, 1), (false, 3), (true, 3) })
        {
            Load(2, ("UnlockedCH", unlocked), ("UnlockedTr", unlocked));
            PlayerPrefs.SetFloat("BestR", trail ? 1 : 0);
            // BestR is written after Load has already loaded the scene, so loading again is needed
            // for the room to read it.
            Program.Do("load 1");
            Program.Do("send LevelCompleteShopManager GetInstanLoot");
            Program.Run(0.1f);
            LevelCompleteShopManager room = Object.FindObjectOfType<LevelCompleteShopManager>();
            Assert.True(room.subShopPanel.activeSelf);
            Assert.Equal(trail, room.BestTrail.activeSelf);
            Assert.Equal(!trail, room.BestSkin.activeSelf);
            int chest = Private<int>(room, trail ? "trailNum" : "characterNum");
            Program.Do("send LevelCompleteShopManager SelectButton " + chest);
            Assert.False(room.Buttons[chest].GetComponent<Button>().interactable);
            Program.Run(0.6f);
            // The matching unlock count rises by one but stops at 3 (1 goes to 2, 3 stays 3), and
            // the other count is left as it was.
            Assert.Equal(trail ? unlocked : System.Math.Min(unlocked + 1, 3), PlayerPrefs.GetInt("UnlockedCH"));
            Assert.Equal(trail ? System.Math.Min(unlocked + 1, 3) : unlocked, PlayerPrefs.GetInt("UnlockedTr"));
            // BestR becomes 1 after the skin and 2 after the trail. The button shows child 2 for a
            // skin and child 3 for a trail.
            Assert.Equal(trail ? 2 : 1, PlayerPrefs.GetFloat("BestR"));
            Assert.True(room.Buttons[chest].transform.GetChild(trail ? 3 : 2).gameObject.activeSelf);
            // Reloading puts the room back into its starting state for the next case.
            Program.Do("load 1");
        }
    }

    [Fact]
    public void ShopUnlocksButtonsAndDressesThePreviewAndThePlayer()
    {
        Load(2, ("UnlockedCH", 1), ("Selected", 1), ("Selectedbrec", 1), ("UnlockedTr", 1));
        ShopManager shop = Object.FindObjectOfType<ShopManager>();
        Program.Do("send ShopManager ShopPanelOn");
        Assert.True(shop.ShopPanel.activeSelf);
        // With one extra unlock saved, only the first two outfit buttons and the first two trail
        // buttons can be used.
        Assert.Equal(new[] { true, true, false, false }, shop.Buttons.Select(b => b.GetComponent<Button>().interactable));
        Assert.Equal(new[] { true, true, false, false }, shop.TrailsButtons.Select(b => b.GetComponent<Button>().interactable));
        // The shop camera stands at the preview of the saved outfit, and the runner wears the
        // matching model.
        Assert.Equal(shop.players[1].transform.position.x, shop.ShopCurrentCamera.transform.position.x);
        Assert.Equal("Model1", Body("Player").GetChild(1).name);

        // Each choice is given a frame to apply before the next one.
        Program.Do("send ShopManager SelectCh 0");
        Program.Run(0.1f);
        Program.Do("send ShopManager SelectTrail 0");
        Program.Run(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("Selected"));
        Assert.Equal(shop.players[0].transform.position.x, shop.ShopCurrentCamera.transform.position.x);
        GameObject model = Body("Player").GetChild(1).gameObject;
        Assert.Equal("Model0", model.name);
        // Exactly one of the runner's children 1 to 4 stays active after the change.
        Assert.Single(Enumerable.Range(1, 4), i => Body("Player").GetChild(i).gameObject.activeSelf);
        foreach (GameObject dressed in new[] { model, shop.players[0] })
        {
            foreach (string side in new[] { "Left", "Right" })
            {
                // Each hand of both the runner's model and the preview holds exactly one Bracelet0
                // copy. The choice replaces the bracelet saved as 1 and doesn't add another.
                Assert.Equal(1, Hand(dressed, side).childCount);
                Assert.Equal("Bracelet0(Clone)", Hand(dressed, side).GetChild(0).name);
            }
        }

        Program.Do("send ShopManager Selecttrails");
        // The chosen tab grows to 1.1 and takes selectcolor, while the other tab's icon takes
        // unselecticoncolor and its scale goes back to 1.
        Assert.Equal(1.1f, shop.trailbutton.transform.localScale.x, 3);
        Assert.Equal(shop.selectcolor, shop.trailbutton.GetComponent<Image>().color);
        Assert.Equal(shop.unselecticoncolor, shop.outfitbutton.transform.GetChild(0).GetComponent<Image>().color);
        Program.Do("send ShopManager SelectOutfits");
        Assert.Equal(1.1f, shop.outfitbutton.transform.localScale.x, 3);
        Assert.Equal(1f, shop.trailbutton.transform.localScale.x, 3);

        StringWriter output = new StringWriter();
        // Console output is captured so the test can check that RateUs prints the address it was
        // given.
        System.Console.SetOut(output);
        Program.Do("send ShopManager RateUs https://example.org/rate");
        // Standard output is restored with AutoFlush so that later writes are not held in the
        // buffer.
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("https://example.org/rate", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
    }

    [Fact]
    public void EscapeQuitsThroughTheActivity()
    {
        Load(1);
        Program.Do("key Escape");
        // Escape goes out through the activity's Quit call and also sets the host's quit flag.
        Assert.Equal(new[] { "Quit" }, GameActivity.Calls);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void CameraRigKeepsItsOffsetFromTheRunner()
    {
        Load(1);
        Transform rig = GameObject.Find("CameraRig").transform, player = GameObject.Find("Player").transform;
        Vector3 offset = rig.position - player.position;
        Program.Do("send GameManager OffScripts true");
        Program.Run(1);
        Assert.True(player.position.z > 5);
        // Vector3 equality allows a difference of under 1e-5, so the rig must hold its starting
        // offset within that while the runner moves more than 5 units.
        Assert.Equal(offset, rig.position - player.position);
    }

    [Fact]
    public void CanvasMatchesHeightOnShortScreensOnly()
    {
        // A tall 1080x1920 screen keeps match 0.5, and a wide 2048x1536 one matches height fully
        // with 1.
        foreach ((int width, int height, float match) in new[] { (1080, 1920, 0.5f), (2048, 1536, 1f) })
        {
            Screen.SetResolution(width, height, true);
            Load(1);
            Assert.Equal(match, Object.FindObjectOfType<CanvasScaler>().matchWidthOrHeight);
        }
        // The tall resolution is put back so that later loads see the usual screen.
        Screen.SetResolution(1080, 1920, true);
    }

    [Fact]
    public void CameraDepthIsSetOnlyWhereNoModeIsChosen()
    {
        Load(1);
        // The main camera had no mode and is given Depth. The new camera keeps the DepthNormals
        // set before its component arrives.
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
        GameObject other = new GameObject("OtherCamera");
        other.AddComponent<Camera>().depthTextureMode = DepthTextureMode.DepthNormals;
        other.AddComponent<EnableCameraDepthInForward>();
        Program.Run(0.1f);
        Assert.Equal(DepthTextureMode.DepthNormals, other.GetComponent<Camera>().depthTextureMode);
    }

    [Fact]
    public void AutoDestroyRemovesTheObjectAfterItsDelay()
    {
        Load(1);
        // Spark still exists at 0.9 s and is gone by 1.1 s, so its delay ends between the two.
        Program.Run(0.9f);
        Assert.NotNull(GameObject.Find("Spark"));
        Program.Run(0.2f);
        Assert.Null(GameObject.Find("Spark"));
    }

    [Fact]
    public void TestDriveKeysPushAndTurnTheBody()
    {
        Load(1);
        Transform car = GameObject.Find("TestDrive").transform;
        // Holding UpArrow half a second gives the body forward velocity, and the host has already
        // moved it ahead.
        Program.Do("key UpArrow 0.5");
        Assert.True(car.GetComponent<Rigidbody>().velocity.z > 0 && car.position.z > 0);
        // One second right turns the forward x to about 0.17. Two seconds left then reach about
        // -0.17, so both keys turn at the same rate.
        Program.Do("key RightArrow 1");
        Assert.InRange(car.forward.x, 0.15f, 0.2f);
        Program.Do("key LeftArrow 2");
        Assert.InRange(car.forward.x, -0.2f, -0.15f);
    }

    [Fact]
    public void SingletonGivesOneInstance()
    {
        // Two calls give back the same instance.
        Assert.Same(Singleton<System.Text.StringBuilder>.Get(), Singleton<System.Text.StringBuilder>.Get());
    }

    [Fact]
    public void MoreMountainsEventsKeepTheirValuesAndReachListeners()
    {
        // The swipe's length is 50 and its destination x is 50. A listener added to the event gets
        // the same values back.
        MMSwipeEvent swipe = new MMSwipeEvent(MMPossibleSwipeDirections.Left, 180, 50, new Vector2(100, 0), new Vector2(50, 0));
        SwipeEvent swipes = new SwipeEvent();
        MMSwipeEvent heard = default;
        swipes.AddListener(e => heard = e);
        swipes.Invoke(swipe);
        Assert.Equal(MMPossibleSwipeDirections.Left, heard.SwipeDirection);
        Assert.Equal(50, heard.SwipeLength);
        Assert.Equal(50, heard.SwipeDestination.x);

        AxisEvent axis = new AxisEvent();
        float value = 0;
        axis.AddListener(v => value = v);
        axis.Invoke(0.5f);
        Assert.Equal(0.5f, value);

        AudioClip clip = new AudioClip();
        Assert.Equal("Jump", new MMGameEvent("Jump").EventName);
        // The sound event keeps the very clip it was given.
        Assert.Same(clip, new MMSfxEvent(clip).ClipToPlay);
    }
}
