/*
 * Handles one work station in the garage as a trigger zone. When the player enters, this object's
 * own tag picks the job, and GameManager.Instance.currentTool must match the tool number that job
 * expects; otherwise a wrong-tool dialog appears. A matching job usually clears batteryCharged,
 * parks the player through SpawnPlayer and then opens a dialog or, one second later, an entry of
 * actionToolButton. Kick and Alignment need no tool and start DelayKick, which hands control back
 * after 3.3 seconds. GameManager's CurrentLevel and Objectives choose level-specific variants.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// The paint objects of one bike, indexed [bike-1].paint[paint-1].
/// </summary>
[System.Serializable]
public class PaintCollection
{
    /// <summary>
    /// Indexed by GameManager.paint - 1; paint starts at 1.
    /// </summary>
    public GameObject[] paint;
}

[System.Serializable]
public class VinylCollection
{
    /// <summary>
    /// Read as bikeVinylHolder[bike-1].vinyl[paint-1] in OnTriggerEnter.
    /// </summary>
    public GameObject[] vinyl;
}

public class PerformAction : MonoBehaviour
{

    public GameObject playerControls;
    public Transform spawnPoint;
    LevelController lController;
    public GameObject[] actionToolButton;
    public GameObject actionToolHolder;
    HeroCtrl heroController;
    public Text dialogTxt;
    public GameObject dialog;
    public GameObject toolsMarker;
    /// <summary>
    /// Kick disables both of these colliders, and DelayKick re-enables both only on level 4 or 10.
    /// </summary>
    public BoxCollider level4BikeCollider;
    public BoxCollider level10BikeCollider;
    public GameObject paintingDialog;
    public GameObject tailLightDialog;
    public GameObject batteryDialog;
    public GameObject[] bikeHolder;
    /// <summary>
    /// Indexed by GameManager.bike - 1, where bike comes from the level's 1-based Bike value.
    /// </summary>
    public PaintCollection[] bikePaintHolder;

    public GameObject vinylDialog;
    public GameObject[] vinylBikeHolder;
    public VinylCollection[] bikeVinylHolder;
    /// <summary>
    /// Same shape as bikePaintHolder; Vinyling enables the entry for the current bike and paint.
    /// </summary>
    public PaintCollection[] bikeVinylSelected;

    public GameObject punctureDialog;
    public AudioSource puncture;
    public AudioSource pressure;
    /// <summary>
    /// SpawnPlayer resets its fill to 0, while Vinyling and Drill hide its parent.
    /// </summary>
    public Image progressBar;
    public GameObject progressParent;
    // Use this for initialization
    void Start()
    {
        // Requires a Player-tagged object with HeroCtrl and a LevelController-tagged object with
        // LevelController; otherwise later calls on these fields throw.
        heroController = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroCtrl>();
        lController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
    }

    /// <summary>
    /// Waits one second of scaled time, then shows the button at that index, which must lie inside
    /// actionToolButton.
    /// </summary>
    IEnumerator OnButton(int button)
    {
        yield return new WaitForSeconds(1.0f);
        actionToolButton[button].SetActive(true);
    }

    void OnTriggerEnter(Collider col)
    {
        // Only the player reacts, and the switch reads this station's tag, not the collider's.
        if (col.CompareTag("Player"))
        {
            // Expected tools: Painting 1, Drill and DrillCharge 2, Lights 3, Vinyling 4, Engine 5,
            // Oil 6, Puncture 7, Pressure 8, AlignmentFix 9, Battery 10, Grease 11.
            switch (gameObject.tag)
            {
                case "Painting":
                    if (GameManager.Instance.currentTool == 1)
                    {
                        GameManager.Instance.batteryCharged = false;
                        // Level 4 shows button 6, level 9 opens the painting dialog for the
                        // current bike and paint, and every other level shows button 0.
                        if (GameManager.Instance.CurrentLevel == 4)
                        {
                            StartCoroutine(OnButton(6));
                        }
                        else if (GameManager.Instance.CurrentLevel == 9)
                        {
                            paintingDialog.SetActive(true);
                            bikeHolder[GameManager.Instance.bike - 1].SetActive(true);
                            // For example, with bike 2 and paint 3 this enables
                            // bikePaintHolder[1].paint[2].
                            bikePaintHolder[GameManager.Instance.bike - 1].paint[GameManager.Instance.paint - 1].SetActive(true);
                        }
                        else
                        {
                            StartCoroutine(OnButton(0));
                        }
                        // The coroutine is already running, so the button appears one second after
                        // the player is parked.
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                case "Vinyling":
                    if (GameManager.Instance.currentTool == 4)
                    {
                        GameManager.Instance.batteryCharged = false;
                        progressBar.transform.parent.gameObject.SetActive(false);
                        vinylDialog.SetActive(true);
                        vinylBikeHolder[GameManager.Instance.bike - 1].SetActive(true);
                        print(GameManager.Instance.bike + "  ****************** " + GameManager.Instance.paint);
                        bikeVinylSelected[GameManager.Instance.bike - 1].paint[GameManager.Instance.paint - 1].SetActive(true);
                        bikeVinylHolder[GameManager.Instance.bike - 1].vinyl[GameManager.Instance.paint - 1].SetActive(true);
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                case "Lights":
                    // On level 6 the Objectives count decides, whatever tool is held: 2 shows
                    // button 9 and 1 shows button 12. Other counts and levels fall through to the
                    // tool-3 check.
                    if (GameManager.Instance.CurrentLevel == 6 && GameManager.Instance.Objectives == 2)
                    {
                        GameManager.Instance.batteryCharged = false;
                        StartCoroutine(OnButton(9));
                        SpawnPlayer(col.transform);
                    }
                    else if (GameManager.Instance.CurrentLevel == 6 && GameManager.Instance.Objectives == 1)
                    {
                        StartCoroutine(OnButton(12));
                        GameManager.Instance.batteryCharged = false;
                        SpawnPlayer(col.transform);
                    }
                    else if (GameManager.Instance.currentTool == 3)
                    {
                        progressParent.SetActive(true);
                        GameManager.Instance.batteryCharged = false;
                        StartCoroutine(OnButton(2));
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                case "Engine":
                    if (GameManager.Instance.currentTool == 5)
                    {
                        GameManager.Instance.batteryCharged = false;
                        SpawnPlayer(col.transform);
                        StartCoroutine(OnButton(4));
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                case "Drill":
                    if (GameManager.Instance.currentTool == 2)
                    {
                        tailLightDialog.SetActive(true);
                        print("sdfsdf");
                        progressBar.transform.parent.gameObject.SetActive(false);
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                case "Oil":
                    if (GameManager.Instance.currentTool == 6)
                    {
                        GameManager.Instance.batteryCharged = false;
                        StartCoroutine(OnButton(5));
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                // Kick needs no tool. The first visit plays the kick animation and the pressure
                // sound and schedules DelayKick; later visits show button 10. Both branches reset
                // currentTool to 0, so the next job needs a fresh tool pick.
                case "Kick":
                    {
                        GameManager.Instance.batteryCharged = false;
                        level4BikeCollider.enabled = false;
                        level10BikeCollider.enabled = false;
                        toolsMarker.SetActive(true);
                        SpawnPlayer(col.transform);
                        lController.ShowNextInstruction();
                        print("bike is not working.go grab tool");
                        if (GameManager.Instance.kickAutoOnce)
                        {
                            print("auto kick");
                            GameManager.Instance.kickAutoOnce = false;
                            pressure.Play();
                            StartCoroutine(DelayKick());
                            GameManager.Instance.currentTool = 0;
                            col.GetComponent<Animator>().Play("Kick");
                        }
                        else if (!GameManager.Instance.kickAutoOnce)
                        {
                            StartCoroutine(OnButton(10));
                            GameManager.Instance.currentTool = 0;
                        }
                        else
                        {
                            OnWrongToolSelect();
                        }
                        break;
                    }
                case "Puncture":
                    if (GameManager.Instance.currentTool == 7)
                    {
                        progressParent.SetActive(false);
                        GameManager.Instance.batteryCharged = false;

                        punctureDialog.SetActive(true);
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                case "Pressure":
                    if (GameManager.Instance.currentTool == 8)
                    {
                        GameManager.Instance.batteryCharged = false;

                        StartCoroutine(OnButton(8));
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                // Needs no tool and always schedules DelayKick, as the first Kick does.
                case "Alignment":
                    GameManager.Instance.batteryCharged = false;
                    col.GetComponent<Animator>().Play("AlignmentWork");
                    toolsMarker.SetActive(true);
                    SpawnPlayer(col.transform);
                    print("Fix alignment");
                    lController.ShowNextInstruction();
                    StartCoroutine(DelayKick());
                    break;
                case "AlignmentFix":
                    print(GameManager.Instance.currentTool + " 9 is onn");
                    if (GameManager.Instance.currentTool == 9)
                    {
                        GameManager.Instance.batteryCharged = false;
          
                        // Level 10 also moves on to the next marker and hides the tools marker.
                        if (GameManager.Instance.CurrentLevel == 10)
                        {
                            lController.ActivateNextMarker();
                            toolsMarker.SetActive(false);
                        }
                        SpawnPlayer(col.transform);
                        StartCoroutine(OnButton(9));
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;

                // DrillCharge and Battery set batteryCharged to true, while the other jobs clear
                // it.
                case "DrillCharge":
                    if (GameManager.Instance.currentTool == 2)
                    {
                        toolsMarker.SetActive(false);
                        GameManager.Instance.batteryCharged = true;
                        batteryDialog.SetActive(true);
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                case "Battery":
                    if (GameManager.Instance.currentTool == 10)
                    {
                        GameManager.Instance.batteryCharged = true;
                        batteryDialog.SetActive(true);
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
                case "Grease":
                    if (GameManager.Instance.currentTool == 11)
                    {
                        GameManager.Instance.batteryCharged = false;
                        StartCoroutine(OnButton(12));
                        SpawnPlayer(col.transform);
                    }
                    else
                    {
                        OnWrongToolSelect();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Undoes what SpawnPlayer did to the controls: scale back to 1, joystick on, tool holder
    /// hidden. It does not re-enable this station's collider or marker.
    /// </summary>
    IEnumerator DelayKick()
    {
        yield return new WaitForSeconds(3.3f);
        pressure.Stop();
        playerControls.transform.localScale = new Vector2(1, 1);
        heroController.joystickEnabled = true;
        actionToolHolder.SetActive(false);
        // Both colliders come back together on either level, not only the one for the current
        // level.
        if (GameManager.Instance.CurrentLevel == 4 || GameManager.Instance.CurrentLevel == 10)
        {
            level10BikeCollider.enabled = true;
            level4BikeCollider.enabled = true;

        }
        // Requires the player to carry a MechanicController.
        GameObject.FindGameObjectWithTag("Player").GetComponent<MechanicController>().StopAnimation();
    }

    void OnWrongToolSelect()
    {
        dialogTxt.text = "You have grabbed the wrong tool for this job.";
        dialog.SetActive(true);
    }

    /// <summary>
    /// Shrinks playerControls to zero scale so it is not visible while staying active. It moves the
    /// entering transform onto spawnPoint and locks the joystick. It disables this BoxCollider, so
    /// the station fires once until something re-enables it. It needs a child named "Marker";
    /// without one, Find returns null and the next call throws.
    /// </summary>
    void SpawnPlayer(Transform pos)
    {
        playerControls.transform.localScale = new Vector2(0, 0);
        pos.position = spawnPoint.position;
        pos.rotation = spawnPoint.rotation;
        heroController.joystickEnabled = false;
        actionToolHolder.SetActive(true);
        progressBar.fillAmount = 0;
        transform.Find("Marker").gameObject.SetActive(false);
        GetComponent<BoxCollider>().enabled = false;
    }
}
