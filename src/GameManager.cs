/*
 * Builds and runs one race level. Start reads the saved LevelNo, lays out track patterns (fixed
 * ones for levels 1 and 2, rolled or replayed ones later) and puts the finish line at the last
 * pattern's END child. It then ranks runners every second and updates the progress bar every half
 * second. Movement scripts stay off until OffScripts(true). CompleteStage freezes time, shows the
 * final rank, and either advances LevelNo and cycles the win keys or sets LostLevel so the next
 * load rebuilds the same patterns. Static fields outlive scene reloads and carry this state
 * between runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public GameObject FinishLine;
    public GameObject FinishLineBuildings;
    public GameObject canvas;
    public GameObject GamePanel;
    public GameObject EndPanel;
    public GameObject WinPanel;
    public GameObject LosePanel;
    public GameObject PatternPosition;
    public GameObject Enemies;
    public GameObject ChasedEnemy;
   
    
    /// <summary>
    /// Rebuilt on each ranking pass as every active Enemy followed by the player, so the player is
    /// the last entry.
    /// </summary>
    public List<GameObject> TotalPlayer = new List<GameObject>();
    /// <summary>
    /// Added to every computed rank. Start resets it to 0, so only code running after Start can
    /// raise it.
    /// </summary>
    public static int PositionsLost=0;
   /// <summary>
   /// Static, so it survives SceneManager.LoadScene. When true, the next SetPattrens replays the
   /// stored patternNum sequence instead of rolling a new one.
   /// </summary>
   public static bool LostLevel = false;
    public GameObject WinInstantLootButton;
    public GameObject WinLootButton;
    public GameObject WinChestBox;
    public GameObject WinContinueButton;
    public GameObject RatePanel;


    /// <summary>
    /// distance is sorted each pass, while tempdistance keeps the same values in TotalPlayer order
    /// so a sorted value can be mapped back to its runner.
    /// </summary>
    private List<float> distance=new List<float>();
    private List<float> tempdistance = new List<float>();

   
    public GameObject playeButton;
    public GameObject CompleteGame;
    public Text PlayerPositiontext;
    public Text FinatPositionText;
    public Text FinalThText;
    public Text FinalPlaceText;
    public Text StageText;
    public Text CompletepanelStageText;
    public Image ProgressImage;
    public ParticleSystem completeparticle;
    private int Playerindex = 1;
    private  string[] names = { "DANIEL", "JAMES", "EMILY", "JACK","CONOR", "AMELIA", "ADAM", "LIAM", "NOAH", "EMMA", "MIA", "ANNA", "OLIVIA", "CILLIAN", "HANNAH", "OLIVER", "SOPHIE", "AOIFE", "HARRY", "CHARLIE", "GRACE", "AVA", "FINN", "LILY", "FIONN", "PATRICK", "CHLOE", "DAVID", "LUKE", "MICHAEL", "CIAN", "SARAH", "DYLAN", "ELLA", "LUCY", "ALEX", "ALEXANDER", "MATTHEW", "JULIA", "RYAN", "BEN", "SAOIRSE", "ETHAN", "OISÍN", "SEÁN", "SAMUEL", "JOSEPH", "CIARA", "JOHN", "OSCAR", "LAUREN", "NATHAN", "SOFIA", "CARA", "TADHG", "DARRAGH", "LEO", "ROBYN", "BENJAMIN", "LEON", "AARON", "LENA", "ZOE", "FILIP", "MAX", "MAYA" };
    public GameObject[] Patterns;
    public GameObject[] Keys;
    /// <summary>
    /// Pattern indices of the current level in placement order. It is static so a lost level can be
    /// rebuilt identically after a reload.
    /// </summary>
    public static List<int> patternNum = new List<int>();
    public static GameObject LastPattern;
    public Text coinstext;
    private Enemy[] enemies;
    private Player player;
    /// <summary>
    /// Static, so GameStart is sent to Android only on the first Start in the app's lifetime, not
    /// on later scene reloads.
    /// </summary>
    private static bool firstTime = true;

    private float TotalDistance;
    private GameObject pattern;

    public GameObject pattern1;
    void Start()
    {
        // LevelNo becomes 101 after winning or skipping level 100, so the play button gives way to
        // the completion screen.
        if (PlayerPrefs.GetInt("LevelNo")==101)
        {
            playeButton.SetActive(false);
            CompleteGame.SetActive(true); 
        }
        
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
        // Undoes the timeScale 0 set by CompleteStage, because Time.timeScale persists across
        // scene loads.
        Time.timeScale = 1;
        PositionsLost = 0;

        // Pads single-digit stages: level 7 shows "07", level 12 shows "12".
        if (PlayerPrefs.GetInt("LevelNo", 1) <10)
        {
            StageText.text = "0" + PlayerPrefs.GetInt("LevelNo", 1).ToString();
        }
        else
        {
            StageText.text = PlayerPrefs.GetInt("LevelNo", 1).ToString();
        }
        // A missing LevelNo key reads as 1 here and is then saved as 1. Levels 1 and 2 use the
        // fixed Patterns[0] and Patterns[1] with no enemies or chaser; later levels go through
        // SetPattrens.
        if (PlayerPrefs.GetInt("LevelNo",1)==1)                           //set pattern for stage 1
        {
            PlayerPrefs.SetInt("LevelNo", 1);
            GameObject Pattern11 = Instantiate(Patterns[0], PatternPosition.transform, false);
            FinishLine.transform.position = Pattern11.transform.Find("END").position;
            FinishLineBuildings.transform.position = FinishLine.transform.position;
           Enemies.SetActive(false);
            ChasedEnemy.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("LevelNo",1)==2)
        {
            Enemies.SetActive(false);
            ChasedEnemy.SetActive(false);
            GameObject Pattern12 = Instantiate(Patterns[1], PatternPosition.transform, false);
            FinishLine.transform.position = Pattern12.transform.Find("END").position;
            FinishLineBuildings.transform.position = FinishLine.transform.position;

        }
        else
        {
            SetPattrens();
        }
        // SetNames and the lookup below use FindObjectsOfType, which skips inactive objects. On
        // levels 1 and 2 the disabled enemies therefore get no names and stay out of the enemies
        // array.
        SetNames();
        // Chased enemies are placed 0.1 s later. SetCurrentPostion searches for enemies again on
        // every call, so an Enemy that becomes active afterwards joins the ranking on the next
        // pass.
        Invoke("SetEnemiesPositions", .1f);
         enemies= FindObjectsOfType<Enemy>();
         player = FindObjectOfType<Player>();
        InvokeRepeating("SetCurrentPostion",0,1f);

        



        // Needs the enemies and player found above. Runners stay idle until OffScripts(true).
        OffScripts(false);
        
        // Measured on the XZ plane after the finish line is placed, giving the starting gap that
        // ProgressBar divides by.
        TotalDistance = Vector2.Distance(new Vector2(player.transform.position.x, player.transform.position.z)
            , new Vector2(FinishLine.transform.position.x, FinishLine.transform.position.z));
        InvokeRepeating("ProgressBar",0,0.5f);

        if (firstTime)
        {
            firstTime = false;
            AndroidInterface.Instance.GameStart();
        }
    }
    void Update()
    {
       
    }
    /// <summary>
    /// Places patterns for level 3 and up. Each later pattern is parented under the previous one's
    /// END child, so the patterns chain end to end.
    /// </summary>
    void SetPattrens()
    {
        
        if (LostLevel == false)                              //Lost Level true if player Lost
        {
            patternNum.Clear();                     //clear patterns list to refill again

            // Integer Random.Range excludes the maximum, so indices run from 2 to Patterns.Length
            // - 1, leaving 0 and 1 for levels 1 and 2. With 6 patterns the roll is 2 to 5.
            int random1 = UnityEngine.Random.Range(2, Patterns.Length);   //set randoms for the platforms types in the level
            patternNum.Add(random1);
            GameObject pattern1 = Instantiate(Patterns[random1], PatternPosition.transform, false);   //instaiate in the position given without rotation with the type given randomly
            // One of these two checks always holds, so a freshly rolled level has exactly two
            // patterns.
            if (PlayerPrefs.GetInt("LevelNo") <=10)
            {
                int random2 = UnityEngine.Random.Range(2, Patterns.Length);
                patternNum.Add(random2);
                pattern1 = Instantiate(Patterns[random2], pattern1.transform.Find("END"), false);     //set position of the platform relative to the last one

            }

            if (PlayerPrefs.GetInt("LevelNo") >10)
            {
                int random3 = UnityEngine.Random.Range(2, Patterns.Length);
                patternNum.Add(random3);
                pattern1 = Instantiate(Patterns[random3], pattern1.transform.Find("END"), false);     //set position of the platform relative to the last one

            }

            // Only this branch updates LastPattern; a replayed level leaves the earlier value in
            // place.
            LastPattern = pattern1;                       //last pattern

            FinishLine.transform.position = pattern1.transform.Find("END").position;   //set the finish line in the position of the last platform

            FinishLineBuildings.transform.position = FinishLine.transform.position;

        }
        else if (LostLevel == true)                             //if player lost, repeat the same level
        {
           
            // Rebuilds the saved sequence in order: index 0 goes at PatternPosition, and every
            // later one goes under the END child of the one before. This relies on patternNum
            // still holding the lost run's indices.
            for (int j = 0; j < patternNum.Count; j++)
            {
                if (j==0)
                {
                    pattern = Instantiate(Patterns[patternNum[j]], PatternPosition.transform, false);   //the first one is on the original position

                    pattern1 = pattern;
                }
                else if (j==1)
                {
                    pattern = Instantiate(Patterns[patternNum[j]], pattern.transform.Find("END"), false);         //the rest in the parents positions with the next relation(must use another instantiate)
                }
                else
                {
                    pattern = Instantiate(Patterns[patternNum[j]], pattern.transform.Find("END"), false);         //the rest in the parents positions with the next relation(must use another instantiate)

                }
            }
            FinishLine.transform.position = pattern.transform.Find("END").position;
            FinishLineBuildings.transform.position = FinishLine.transform.position;

        }
    }
    /// <summary>
    /// Fill is the fraction of the starting XZ gap already covered. With TotalDistance 200 and 50
    /// left, fillAmount is (200 - 50) / 200 = 0.75.
    /// </summary>
    void ProgressBar()
    {
        float Distance = Vector2.Distance(new Vector2(player.transform.position.x, player.transform.position.z)
      , new Vector2(FinishLine.transform.position.x, FinishLine.transform.position.z));
        ProgressImage.fillAmount = (TotalDistance - Distance) / TotalDistance;
    }
    /// <summary>
    /// Toggles the movement scripts of the player and of every enemy captured in Start. Enabling
    /// also sets each runner's Animator "Move" float to 2, found at child 0's child 1.
    /// </summary>
    public void OffScripts(bool active)
    {

        if (!active)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].enabled = false;
            }
            player.enabled = false;
         

        }
        else if(active)                                //the scripts will turn on once player tap (turn on in the ontap at start for the idle player swings)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].enabled = true;

                enemies[i].transform.GetChild(0).GetChild(1).GetComponent<Animator>().SetFloat("Move", 2);
            }
            
            player.enabled = true;

            player.transform.GetChild(0).GetChild(1).GetComponent<Animator>().SetFloat("Move", 2);

        }
       
    }
    void SetEnemiesPositions()                   //set the position for the chased enemies
    {
        if (PlayerPrefs.GetInt("LevelNo") >=3)
        {
            GameObject ChasedEnemies = GameObject.Find("ChasedEnemies");
            GameObject Blocks = GameObject.Find("Blocks");

            // From level 3, each child i of the object named ChasedEnemies moves to the first
            // child of Blocks child i, 2 units lower, and is then activated. GameObject.Find sees
            // only active objects, and Blocks needs at least as many children as ChasedEnemies.
            for (int i = 0; i < ChasedEnemies.transform.childCount; i++)
            {
                ChasedEnemies.transform.GetChild(i).position = Blocks.transform.GetChild(i).GetChild(0).position;              //the chased enemies positins faced to the player
                ChasedEnemies.transform.GetChild(i).position = new Vector3(ChasedEnemies.transform.GetChild(i).position.x, ChasedEnemies.transform.GetChild(i).position.y - 2, ChasedEnemies.transform.GetChild(i).position.z);
                ChasedEnemies.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    void SetNames()
    {
        foreach (var ch in FindObjectsOfType<Enemy>())         ///for the names
        {
            // The name label is child 2's child 1. Repeats are possible because each pick is
            // independent.
            ch.transform.GetChild(2).GetChild(1).GetComponent<Text>().text = names[Random.Range(0, names.Length)];

        }
    }
   
    void SetCurrentPostion()    ///set current position for all times
    {
        distance.Clear();
        tempdistance.Clear();
        TotalPlayer.Clear();
        // Searches afresh on every pass, unlike the enemies field, so runners activated after
        // Start are counted.
        Enemy[] enemies = FindObjectsOfType<Enemy>();      //from chased enemies

            for (int i = 0; i < enemies.Length; i++)
            {
                TotalPlayer.Add(enemies[i].gameObject);
            }
            TotalPlayer.Add(player.gameObject);
            for (int i = 0; i < TotalPlayer.Count; i++)
            {
                distance.Add(Vector3.Distance(TotalPlayer[i].transform.position, FinishLine.transform.position));
                tempdistance.Add(distance[i]);

            }

            distance.Sort();
            for (int i = 0; i < distance.Count; i++)
            {
                // IndexOf finds the first unclaimed runner with this distance. Distances are never
                // negative, so the -1 marker cannot match again, and two runners at 5.0 get
                // consecutive ranks.
                int index = tempdistance.IndexOf(distance[i]);
                tempdistance[index] = -1;                  //taken, so a runner at the same distance gets its own place
                // With PositionsLost 0 and the player third closest, finalindex is 3 and shows as
                // "3 RD".
                int finalindex =(i+1)+PositionsLost;
               
                // The player is recognised only by the object name "Player"; every other runner
                // takes the enemy branch.
                if (TotalPlayer[index].transform.name == "Player")
                {
                    PlayerPositiontext.text = finalindex.ToString();
                    Playerindex = finalindex;
                if (finalindex == 1)
                {
                    // Child 0's child 0 is shown only for the runner in first place and hidden for
                    // all others.
                    player.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    PlayerPositiontext.text = PlayerPositiontext.text + " ST";
                }
                else if (finalindex == 2)
                {
                    PlayerPositiontext.text = PlayerPositiontext.text + " ND";
                    player.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
                else if (finalindex == 3)
                {
                    PlayerPositiontext.text = PlayerPositiontext.text + " RD";
                    player.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    PlayerPositiontext.text = PlayerPositiontext.text + " TH";
                    player.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
            }
            else
                {
                    // Enemy rank labels sit at child 2's child 0, next to the name label at child
                    // 1.
                    TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text =finalindex.ToString();
                if (finalindex == 1)
                {
                    TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text + " ST";
                    TotalPlayer[index].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
                else if (finalindex == 2)
                {
                    TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text + " ND";
                    TotalPlayer[index].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
                else if (finalindex == 3)
                {
                    TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text + " RD";
                    TotalPlayer[index].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = TotalPlayer[index].transform.GetChild(2).GetChild(0).GetComponent<Text>().text + " TH";
                    TotalPlayer[index].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
            }
            }
    }

    /// <summary>
    /// Takes one last ranking so Playerindex is current, then stops the repeating ranking, freezes
    /// time and switches to the end panel.
    /// </summary>
    public void CompleteStage()
    {
        SetCurrentPostion();
        // Shows the current LevelNo out of 100, read before a win increments it.
        CompletepanelStageText.text = "关卡 " + PlayerPrefs.GetInt("LevelNo").ToString() + "/100";
        GamePanel.SetActive(false);            //deactivate game panel
        EndPanel.SetActive(true);              //active end panel 
        CancelInvoke("SetCurrentPostion");
        Time.timeScale = 0;                          //time 0
        Camera.main.transform.parent.GetComponent<CameraFollow>().enabled = false;                   //turn off cameraFollow

        // Puts the camera rig 1.7 right of and 4 below the player, keeping its own z, before its
        // Animator takes over.
        Camera.main.transform.parent.position = new Vector3(player.transform.position.x + 1.7f, player.transform.position.y - 4, Camera.main.transform.parent.position.z);   //set position for the cemera

        Camera.main.transform.parent.GetComponent<Animator>().enabled = true;        //turn on camera animation

        FinatPositionText.text = Playerindex.ToString();
        if (Playerindex == 1)                                    //if player win
        {
            // A win advances LevelNo; winning level 100 makes it 101, which Start treats as game
            // complete.
            PlayerPrefs.SetInt("LevelNo", PlayerPrefs.GetInt("LevelNo") + 1);

            LostLevel = false;
            completeparticle.Play();
            FinatPositionText.text = " " + Playerindex.ToString();
            WinPanel.SetActive(true);
            FinalThText.text = "ST";
            // Keys cycles 0 → 1 → 2 → 0 across wins. Each win turns on children 1 and 2 of every
            // key earned so far and sets "unlock" on the newest one.
            if (PlayerPrefs.GetInt("Keys")==0)                                    //show keys UI
            {
                PlayerPrefs.SetInt("Keys", 1);
                Keys[0].transform.GetChild(1).gameObject.SetActive(true);
                Keys[0].transform.GetChild(2).gameObject.SetActive(true);
                Keys[0].GetComponent<Animator>().SetBool("unlock",true);

            }
            else if (PlayerPrefs.GetInt("Keys")==1)
            {
                PlayerPrefs.SetInt("Keys", 2);
                Keys[0].transform.GetChild(1).gameObject.SetActive(true);
                Keys[0].transform.GetChild(2).gameObject.SetActive(true);
                Keys[1].transform.GetChild(1).gameObject.SetActive(true);
                Keys[1].transform.GetChild(2).gameObject.SetActive(true);
                Keys[1].GetComponent<Animator>().SetBool("unlock", true);

            }
            else if (PlayerPrefs.GetInt("Keys")==2)
            {
                // The third key resets the count to 0 and swaps the instant-loot and continue
                // buttons for the loot button and the animated chest.
                PlayerPrefs.SetInt("Keys", 0);
                Keys[0].transform.GetChild(1).gameObject.SetActive(true);
                Keys[0].transform.GetChild(2).gameObject.SetActive(true);
                Keys[1].transform.GetChild(1).gameObject.SetActive(true);
                Keys[1].transform.GetChild(2).gameObject.SetActive(true);
                Keys[2].transform.GetChild(1).gameObject.SetActive(true);
                Keys[2].transform.GetChild(2).gameObject.SetActive(true);
                Keys[2].GetComponent<Animator>().SetBool("unlock", true);

                WinInstantLootButton.SetActive(false);
                WinLootButton.SetActive(true);
                WinChestBox.GetComponent<Animator>().SetBool("unlock",true);
                WinChestBox.transform.GetChild(0).gameObject.SetActive(true);

                WinContinueButton.SetActive(false);
            }

        }
        else                                                 //if player lose
        {
            // For levels 3 and up, this makes the next load rebuild the same patterns.
            LostLevel = true;                                //set the bool true
            if (Playerindex == 2)                                    //if playerLose
            {
                FinalThText.text = "ND";

            }
            else if (Playerindex == 3)                                    //if playerLose
            {
                FinalThText.text = "RD";

            }
            else                                    
            {
                FinalThText.text = "TH";

            }
            // Only rank 10 moves the suffix and place labels 40 units right along x.
            if (Playerindex==10)
            {
                FinalThText.transform.position = new Vector3(FinalThText.transform.position.x + 40, FinalThText.transform.position.y, FinalThText.transform.position.z);
                FinalPlaceText.transform.position = new Vector3(FinalPlaceText.transform.position.x + 40, FinalPlaceText.transform.position.y, FinalPlaceText.transform.position.z);
            }
           
            LosePanel.SetActive(true);       //set active loosePanell

        }
    }
    public void Restart()                 //restart button after win lose levels 
    {
        // Reloads build index 1. Static fields such as LostLevel and patternNum carry over.
        SceneManager.LoadScene(1);
    }

    public void Skip()
    {
        // The ad callback always passes completed as true with an empty advertiser.
        AndroidInterface.Instance.PlayAd(
            () =>
            {
                SkipMethod(true, "");
            });
    }

    /// <summary>
    /// On completion the level is skipped: LevelNo advances without a win and LostLevel is cleared,
    /// so the next load rolls new patterns. Otherwise the lose panel is shown again.
    /// </summary>
    private void SkipMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
        if (completed)
        {

            PlayerPrefs.SetInt("LevelNo", PlayerPrefs.GetInt("LevelNo") + 1);
            LostLevel = false;
            SceneManager.LoadScene(1);
        }
        else
        {
            LosePanel.SetActive(true);
        }



    }

}
