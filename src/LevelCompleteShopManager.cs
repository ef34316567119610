/*
 * Runs the post-level prize shop, where up to three keys are spent picking buttons that pay coins
 * or unlock a character or trail. Start hides a skin prize and a trail prize behind two different
 * random buttons, and the saved BestR parity decides which one is live this visit. Picks write
 * unlocks and coins straight to PlayerPrefs, and reveals follow after a delay through Invoke or a
 * coroutine. Rewarded ads through AndroidInterface can refill the keys or open the sub shop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelCompleteShopManager : MonoBehaviour
{
    public GameObject[] players;
    public GameObject[] Buttons;
    public GameObject[] keys;
    public Sprite[] trais;
    public GameObject Camera;
    public GameObject Get3xButton;
    public GameObject chooseText;

    public GameObject subShopPanel;
    /// <summary>
    /// Possible coin amounts written onto each button label in Start. SelectButton later parses the
    /// label back to pay out.
    /// </summary>
    int[] coinsNumbers = { 5, 10, 15, 20,25 };
    public GameObject RatePanel;
    public GameObject BestSkin;
    public GameObject BestTrail;

    public GameObject FinishLine;
    public GameObject FinishLineBuildings;
    public GameObject canvas;
    public GameObject GamePanel;
    public GameObject EndPanel;
    private int characterNum;
    private int trailNum;

    /// <summary>
    /// Keys left this visit. It also indexes keys, so the icons hide from the last one toward
    /// keys[0].
    /// </summary>
    int KeysLeft = 3;
    public Text Coinstext;
    private bool skin;
    private bool trail;
    // Use this for initialization
    void Start()
    {
        Coinstext.text = PlayerPrefs.GetInt("Coins").ToString();

        Camera.transform.position = new Vector3(players[PlayerPrefs.GetInt("UnlockedCH")].transform.position.x, Camera.transform.position.y, Camera.transform.position.z);

        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = coinsNumbers[Random.Range(0, coinsNumbers.Length)].ToString();
        }

        // Both values fall in 0..8, so Buttons needs at least 9 entries. On a clash the trail
        // index moves up one unless it is 8: both 3 gives trail 4, and both 8 gives trail 7.
        characterNum = Random.Range(0, 9);
        trailNum = Random.Range(0, 9);
        if (trailNum==characterNum)
        {
            if (characterNum<=7)
            {
                trailNum = trailNum + 1;

            }
            else
            {
                trailNum = trailNum - 1;

            }
        }
        // BestR rises by one on every prize win, so prizes alternate: BestR 0 offers a skin, and
        // after that win BestR 1 offers a trail.
        if (PlayerPrefs.GetFloat("BestR")%2==0)
        {
            skin = true;
        }
        else
        {
            trail = true;
        }
    }



    // Update is called once per frame
    bool on=true;
    /// <summary>
    /// While the sub shop is open, this forces timeScale back to 1. Only once, guarded by on, it
    /// shows the live prize preview and triggers PreviewTrail on the unlocked character.
    /// </summary>
    void Update()
    {
        if (subShopPanel.activeSelf)
        {
            Time.timeScale = 1;
            if (on)
            {
                if (trail)
                {
                    BestTrail.SetActive(true);
                    BestSkin.SetActive(false);
                    // Shows the next trail, clamped to the last sprite: UnlockedTr 2 shows
                    // trais[3] when it exists.
                    BestTrail.GetComponent<Image>().sprite = trais[Mathf.Min(PlayerPrefs.GetInt("UnlockedTr")+1, trais.Length - 1)];

                }
                else
                {
                    BestTrail.SetActive(false);
                    BestSkin.SetActive(true);

                }
                on = false;
                players[PlayerPrefs.GetInt("UnlockedCH")].GetComponent<Animator>().SetTrigger("PreviewTrail");
            }
        }
    }
    /// <summary>
    /// Consumes one key per pick. A pick on the live prize's button unlocks the next character or
    /// trail, clamped to the last; any other pick pays the label's coin amount at once.
    /// </summary>
    public void SelectButton(int num)
    {
        if (KeysLeft >=1)
        {
            if (num == characterNum && skin)
            {
                Invoke("OnCH", .5f);
                PlayerPrefs.SetFloat("BestR", PlayerPrefs.GetFloat("BestR")+1);

                PlayerPrefs.SetInt("UnlockedCH",Mathf.Min(PlayerPrefs.GetInt("UnlockedCH") + 1, players.Length - 1));
                Buttons[num].transform.GetChild(0).GetComponent<Animator>().SetBool("unlock", true);

            }
            else if (num == trailNum && trail)
            {
                Invoke("OnTrail", .5f);
                PlayerPrefs.SetFloat("BestR", PlayerPrefs.GetFloat("BestR") + 1);

                PlayerPrefs.SetInt("UnlockedTr", Mathf.Min(PlayerPrefs.GetInt("UnlockedTr") + 1, trais.Length - 1));
                Buttons[num].transform.GetChild(0).GetComponent<Animator>().SetBool("unlock", true);

            }
            else
            {
                StartCoroutine(OnCoin(num));
                Buttons[num].transform.GetChild(0).GetComponent<Animator>().SetBool("unlock", true);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + int.Parse(Buttons[num].transform.GetChild(1).GetChild(0).GetComponent<Text>().text));
            }
            Buttons[num].GetComponent<Button>().interactable = false;
            KeysLeft--;
            // With 3 keys, the first pick leaves KeysLeft at 2 and hides keys[2].
            keys[KeysLeft].SetActive(false);
            // The refill button appears only after all keys are spent and while fewer than two
            // refills have been used.
            if (KeysLeft==0 && get3xCount <2)
            {
                Get3xButton.SetActive(true);
                chooseText.SetActive(false);
            }
           

        }
       
    }
    void OnTrail()
    {
        // Runs 0.5 s after the pick, so UnlockedTr is already incremented and the new trail's
        // sprite is shown.
        Buttons[trailNum].transform.GetChild(3).gameObject.SetActive(true);
        Buttons[trailNum].transform.GetChild(3).GetComponent<Image>().sprite = trais[PlayerPrefs.GetInt("UnlockedTr")];

        Buttons[trailNum].transform.GetChild(3).GetComponent<Animator>().SetBool("unlock", true);
        Buttons[trailNum].GetComponent<Button>().interactable = false;
    }
   void OnCH()
    {
        Buttons[characterNum].transform.GetChild(2).gameObject.SetActive(true);
        Buttons[characterNum].GetComponent<Button>().interactable = false;
    }
    int get3xCount;
    /// <summary>
    /// After 0.5 s, refreshes the coin total already saved by SelectButton and replays child 1's
    /// animation from the start. If its CanvasGroup alpha is 0 after 0.7 s more, it replays once
    /// again.
    /// </summary>
    IEnumerator OnCoin(int numb)
    {
        Debug.Log(0 + " " + numb + " " + characterNum);
      
            yield return new WaitForSeconds(.5f);
        Coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
        Buttons[numb].transform.GetChild(1).gameObject.SetActive(true);
        Buttons[numb].transform.GetChild(1).GetComponent<Animator>().Rebind();
        Buttons[numb].transform.GetChild(1).GetComponent<Animator>().enabled = true;
        Buttons[numb].transform.GetChild(1).GetComponent<Animator>().Play(0);
        Buttons[numb].GetComponent<Button>().interactable = false;

        yield return new WaitForSeconds(.7f);
        if (Buttons[numb].transform.GetChild(1).GetComponent<CanvasGroup>().alpha == 0)
        {
            Coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
            Buttons[numb].transform.GetChild(1).gameObject.SetActive(true);
            Buttons[numb].transform.GetChild(1).GetComponent<Animator>().Rebind();
            Buttons[numb].transform.GetChild(1).GetComponent<Animator>().enabled = true;
            Buttons[numb].transform.GetChild(1).GetComponent<Animator>().Play(0);
            Buttons[numb].GetComponent<Button>().interactable = false;
        }

       

    }
    



    public void Back()
    {
        SceneManager.LoadScene(1);
    }


    public void GetThreeReward()
    {
        AndroidInterface.Instance.PlayAd(
            () =>
            {
                threeMethod(true, "");
            });
    }

   /// <summary>
   /// A completed ad counts one refill and restores all three keys and the choose prompt; otherwise
   /// the sub shop opens.
   /// </summary>
   void threeMethod(bool completed,string advertiser)
    {

        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
        if (completed)
        {
            get3xCount++;
            KeysLeft = 3;
            keys[0].SetActive(true);
            keys[1].SetActive(true);
            keys[2].SetActive(true);

            chooseText.SetActive(true);
            Get3xButton.SetActive(false);
        }

        else { subShopPanel.SetActive(true); }
    }



    public void GetInstanLoot()
    {
        AndroidInterface.Instance.PlayAd(
            () =>
            {
                CompleteMethod(true, "");
            });
    }

    /// <summary>
    /// A completed ad clears the saved Keys and opens the sub shop as GetMyLoot does; otherwise the
    /// end panel returns.
    /// </summary>
    void CompleteMethod(bool completed, string advertiser)
    {

        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
        if (completed)
        {
            PlayerPrefs.SetInt("Keys", 0);
            Time.timeScale = 1;
            subShopPanel.SetActive(true);
        }
        else
        {
            EndPanel.SetActive(true);
        }
    }
    public void GetMyLoot()
    {
        PlayerPrefs.SetInt("Keys", 0);
        Time.timeScale = 1;
        subShopPanel.SetActive(true);
    }
}
