using UnityEngine;

/// <summary>
/// The runner the user plays. Once the tap switches it on it runs to GameManager's finish line and
/// completes the stage there. Child 0 holds the crown, then one model per shop character.
/// </summary>
public class Player : MonoBehaviour
{
    public float speed;
    public GameObject[] characters;
    public GameObject[] Breclets;
    private GameManager gameManager;

    void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
        ChangeCH();
    }

    void Update()
    {
        Vector3 finish = gameManager.FinishLine.transform.position;
        transform.position = Vector3.MoveTowards(transform.position, finish, speed * Time.deltaTime);
        if (transform.position == finish)
        {
            enabled = false;
            gameManager.CompleteStage();
        }
    }

    /// <summary>
    /// Shows only the saved "Selected" model, in the slot GameManager animates (child 1 of child 0),
    /// and puts a copy of bracelet "Selectedbrec" on both of its hands in place of the old one.
    /// </summary>
    public void ChangeCH()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(i == PlayerPrefs.GetInt("Selected"));
        }
        Transform model = characters[PlayerPrefs.GetInt("Selected")].transform;
        model.SetSiblingIndex(1);

        foreach (string hand in new[] { "mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:LeftShoulder/mixamorig:LeftArm/mixamorig:LeftForeArm/mixamorig:LeftHand",
                                        "mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand" })
        {
            Transform bone = model.Find(hand);
            for (int i = 0; i < bone.childCount; i++)
            {
                Destroy(bone.GetChild(i).gameObject);
            }
            Instantiate(Breclets[PlayerPrefs.GetInt("Selectedbrec")], bone, false);
        }
    }
}
