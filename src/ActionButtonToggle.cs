/*
 * Shows extra action buttons at start depending on the current level from the GameManager
 * singleton, and hides one or two objects from toBeDisabled.
 */
using UnityEngine;

public class ActionButtonToggle : MonoBehaviour
{
    public  GameObject[] buttons;
    public  GameObject[] toBeDisabled;

    void Start()
    {
        // Levels without a case, such as 9, leave every object as the scene set it. The indices
        // used need buttons to hold at least 11 entries and toBeDisabled at least 2.
        switch (GameManager.Instance.CurrentLevel)
        {
            case 5:
                DisableButton(false);
                buttons[8].SetActive(true);
                buttons[9].SetActive(true);
                break;
            case 6:
                buttons[5].SetActive(true);
                toBeDisabled[1].SetActive(false);
                break;
            case 7:
                DisableButton(false);
                buttons[6].SetActive(true);
                buttons[7].SetActive(true);
                break;
            case 8:
                buttons[7].SetActive(true);
                DisableButton(true);
                break;
            case 10:
                buttons[5].SetActive(true);
                buttons[10].SetActive(true);
                toBeDisabled[1].SetActive(false);
                break;
        }
    }

    /// <summary>
    /// True hides only toBeDisabled[0]; false hides [0] and [1], so levels 5 and 7 hide two objects
    /// and level 8 hides one.
    /// </summary>
    private void DisableButton(bool one)
    {
        if (one)
        {
            toBeDisabled[0].SetActive(false);
        }
        else
        {
            toBeDisabled[0].SetActive(false);
            toBeDisabled[1].SetActive(false);
        }
    }
}
