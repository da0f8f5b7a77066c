/*
 * Shows the first player's objects and hides the second's when the saved winner value is 1. Any
 * other value, including the default 2 when nothing is saved, shows the second player's set
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinnerController : MonoBehaviour
{

    public List<GameObject> player1;
    public List<GameObject> player2;

    public string winnerPlayerPrefsString = "winner";

    void Start()
    {
        if (PlayerPrefs.GetInt(winnerPlayerPrefsString, 2) == 1)
        {
            foreach (GameObject g in player1)
            {
                g.SetActive(true);
            }
            foreach (GameObject g in player2)
            {
                g.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject g in player1)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in player2)
            {
                g.SetActive(true);
            }
        }
    }
}
