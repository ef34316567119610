/*
 * Drives the shop screen. It unlocks character and trail buttons from saved progress, and it
 * previews the selected character by moving a camera to it and firing animator triggers. It also
 * attaches a copy of the chosen Breclets prefab to both of that character's hands. Selections
 * persist in PlayerPrefs under "Selected" and "Selectedbrec", and the handlers read them back each
 * time instead of caching them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopManager : MonoBehaviour
{
    public GameObject ShopPanel, ShopCurrentCamera,player;
    /// <summary>
    /// Buttons is indexed with the same i as players, so it needs at least players.Length entries;
    /// TrailsButtons is looped over its own length.
    /// </summary>
    public GameObject[] players,Buttons,TrailsButtons, Breclets;
    /// <summary>
    /// Hand bones of the character being previewed, looked up again by Start, SelectCh and
    /// SelectTrail before bracelets are attached.
    /// </summary>
    GameObject lefthand, righthand;
    public GameObject outfitbutton,trailbutton;
    /// <summary>
    /// The select pair styles the active tab and its icon, and the unselect pair styles the other
    /// tab.
    /// </summary>
    public Color selectcolor, unselectcolor, selecticoncolor, unselecticoncolor;

    void Start()
    {
        for(int i = 0; i < players.Length; i++)
        {
            // GetInt returns 0 for a missing key, so with no saved value only index 0 is enabled;
            // a value of 2 enables buttons 0, 1 and 2.
            if(i <= PlayerPrefs.GetInt("UnlockedCH"))
            {
                Buttons[i].GetComponent<Button>().interactable = true;
                Buttons[i].GetComponent<Button>().image.color = new Color(0, 61f / 255, 0, 1);
            }
            else
            {
                Buttons[i].GetComponent<Button>().interactable = false;
            }
        }

        for (int i = 0; i < TrailsButtons.Length; i++)
        {
            if (i <= PlayerPrefs.GetInt("UnlockedTr"))
            {
                TrailsButtons[i].GetComponent<Button>().interactable = true;
                TrailsButtons[i].GetComponent<Button>().image.color = new Color(0, 61f / 255, 0, 1);
            }
            else
            {
                TrailsButtons[i].GetComponent<Button>().interactable = false;
            }
        }

        // Only x follows the character; the camera's height and depth stay as placed.
        ShopCurrentCamera.transform.position = new Vector3(players[PlayerPrefs.GetInt("Selected")].transform.position.x, ShopCurrentCamera.transform.position.y, ShopCurrentCamera.transform.position.z);
        players[PlayerPrefs.GetInt("Selected")].GetComponent<Animator>().SetTrigger("PreviewSkin");
        
        // Transform.Find needs this exact rig bone path; if it is absent, Find returns null and
        // .gameObject throws, so every character model must contain it.
        lefthand = players[PlayerPrefs.GetInt("Selected")].transform.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:LeftShoulder/mixamorig:LeftArm/mixamorig:LeftForeArm/mixamorig:LeftHand").gameObject;
        righthand = players[PlayerPrefs.GetInt("Selected")].transform.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand").gameObject;

        // With worldPositionStays false, the prefab keeps its local offset relative to the hand;
        // Start adds these copies without checking for existing children.
        Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], lefthand.transform, false);
        Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], righthand.transform, false);
    }

    void Update()
    {
        
    }

    public void ShopPanelOn()
    {
        ShopPanel.SetActive(true);
    }

    public void SelectCh(int num)
    {
        // The previous character's animator is reset before its index is overwritten, because
        // after SetInt the old index can no longer be read.
        players[PlayerPrefs.GetInt("Selected")].GetComponent<Animator>().Rebind();
        PlayerPrefs.SetInt("Selected", num);
        players[PlayerPrefs.GetInt("Selected")].GetComponent<Animator>().SetTrigger("PreviewSkin");
        ShopCurrentCamera.transform.position = new Vector3(players[PlayerPrefs.GetInt("Selected")].transform.position.x, ShopCurrentCamera.transform.position.y, ShopCurrentCamera.transform.position.z);
        player.GetComponent<Player>().ChangeCH();

        lefthand = players[PlayerPrefs.GetInt("Selected")].transform.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:LeftShoulder/mixamorig:LeftArm/mixamorig:LeftForeArm/mixamorig:LeftHand").gameObject;
        righthand = players[PlayerPrefs.GetInt("Selected")].transform.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand").gameObject;
        
        // The left hand's child count alone decides this, so both hands are expected to hold a
        // bracelet together.
        if (lefthand.transform.childCount == 0)
        {
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], lefthand.transform, false);
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], righthand.transform, false);
        }

        else
        {
            // Destroy takes effect at end of frame, so the old child briefly sits beside the new
            // copy.
            Destroy(lefthand.transform.GetChild(0).gameObject);
            Destroy(righthand.transform.GetChild(0).gameObject);
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], lefthand.transform, false);
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], righthand.transform, false);
        }
    }

    public void SelectTrail(int num)
    {
        // The trail index is saved under Selectedbrec, the key that picks which Breclets prefab is
        // attached below.
        PlayerPrefs.SetInt("Selectedbrec", num);
        player.GetComponent<Player>().ChangeCH();

        lefthand = players[PlayerPrefs.GetInt("Selected")].transform.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:LeftShoulder/mixamorig:LeftArm/mixamorig:LeftForeArm/mixamorig:LeftHand").gameObject;
        righthand = players[PlayerPrefs.GetInt("Selected")].transform.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand").gameObject;
        
        if (lefthand.transform.childCount == 0)
        {
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], lefthand.transform, false);
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], righthand.transform, false);
        }

        else
        {
            Destroy(lefthand.transform.GetChild(0).gameObject);
            Destroy(righthand.transform.GetChild(0).gameObject);
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], lefthand.transform, false);
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], righthand.transform, false);
        }
    }

    public void RateUs(string link)
    {
        Application.OpenURL(link);
        // The flag is set once OpenURL returns, whatever the link did.
        PlayerPrefs.SetInt("rate", 1);

    }

    /// <summary>
    /// Enlarges the outfits tab to 1.1 and applies the select colors to its button and to the Image
    /// on its first child, then returns the trails tab to scale 1 with the unselect colors.
    /// </summary>
    public void SelectOutfits()
    {
        players[PlayerPrefs.GetInt("Selected")].GetComponent<Animator>().SetTrigger("PreviewSkin");
        outfitbutton.transform.localScale = Vector3.one * 1.1f;
        outfitbutton.GetComponent<Button>().image.color = selectcolor;
        outfitbutton.transform.GetChild(0).GetComponent<Image>().color = selecticoncolor;

        trailbutton.transform.localScale = Vector3.one * 1f;
        trailbutton.GetComponent<Button>().image.color = unselectcolor;
        trailbutton.transform.GetChild(0).GetComponent<Image>().color = unselecticoncolor;

    }
    public void Selecttrails()
    {
        // Fires PreviewTrail instead of PreviewSkin and styles the tabs as the exact inverse of
        // SelectOutfits.
        players[PlayerPrefs.GetInt("Selected")].GetComponent<Animator>().SetTrigger("PreviewTrail");
        outfitbutton.transform.localScale = Vector3.one * 1f;
        outfitbutton.GetComponent<Button>().image.color = unselectcolor;
        outfitbutton.transform.GetChild(0).GetComponent<Image>().color = unselecticoncolor;

        trailbutton.transform.localScale = Vector3.one * 1.1f;
        trailbutton.GetComponent<Button>().image.color = selectcolor;
        trailbutton.transform.GetChild(0).GetComponent<Image>().color = selecticoncolor;
    }
}
