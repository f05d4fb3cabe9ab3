/*
 * Keeps the achievement menu's cells in step with AchivmentsManager. Every frame, while AchiveMenu
 * is active in the hierarchy, each achievement whose flag is true has its unlocked cell shown and
 * its hiding placeholder turned off. Nothing is done while the menu is hidden. Cells are only
 * switched to the unlocked state, never back, so clearing the flags in the manager leaves cells
 * already shown visible.
 */
using UnityEngine;

public class CheckCompleteAchives : MonoBehaviour
{
    public GameObject achiveManager;
    public GameObject AchiveMenu;
    /// <summary>
    /// Each achievement has a pair: the cell itself and a placeholder that covers it while locked;
    /// both objects must be assigned for SetActive to be called on them.
    /// </summary>
    [Space]
    //Cells
    [Header("CellsAchive")]
    public GameObject Achive_1;
    public GameObject Achive_1_Hiding;
    public GameObject Achive_2;
    public GameObject Achive_2_Hiding;
    public GameObject Achive_3;
    public GameObject Achive_3_Hiding;
    public GameObject Achive_Chapter_1;
    public GameObject Achive_Chapter_1_Hiding;
    public GameObject Achive_Chapter_2;
    public GameObject Achive_Chapter_2_Hiding;
    public GameObject Achive_Chapter_3;
    public GameObject Achive_Chapter_3_Hiding;
    public GameObject Achive_Eggs;
    public GameObject Achive_Eggs_Hiding;
    public GameObject Achive_Musician;
    public GameObject Achive_Musician_Hiding;
    public GameObject Achive_Secret2;
    public GameObject Achive_Secret2_Hiding;
    public GameObject Achive_Secret3;
    public GameObject Achive_Secret3_Hiding;
    public GameObject Achive_SecretFinal;
    public GameObject Achive_SecretFinal_Hiding;
    public GameObject Achive_GoodEnd;
    public GameObject Achive_GoodEnd_Hiding;
    public GameObject Achive_BadEnd;
    public GameObject Achive_BadEnd_Hiding;
    public GameObject Achive_SecretEnd;
    public GameObject Achive_SecretEnd_Hiding;
    /// <summary>
    /// The manager component is looked up again for each test, and every condition repeats the menu
    /// check, so all branches are skipped while the menu is closed.
    /// </summary>
    void Update()
    {
        // For example, once CompleteAchive_1 is true and the menu is open, Achive_1 becomes active
        // and Achive_1_Hiding inactive on the same frame.
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_1 == true && AchiveMenu.activeInHierarchy)
        {
            Achive_1.SetActive(true);
            Achive_1_Hiding.SetActive(false);
        }
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_2 == true && AchiveMenu.activeInHierarchy)
        {
            Achive_2.SetActive(true);
            Achive_2_Hiding.SetActive(false);
        }
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_3 == true && AchiveMenu.activeInHierarchy)
        {
            Achive_3.SetActive(true);
            Achive_3_Hiding.SetActive(false);
        }
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_Secret2 == true && AchiveMenu.activeInHierarchy)
        {
            Achive_Secret2.SetActive(true);
            Achive_Secret2_Hiding.SetActive(false);
        }
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_Secret3 == true && AchiveMenu.activeInHierarchy)
        {
            Achive_Secret3.SetActive(true);
            Achive_Secret3_Hiding.SetActive(false);
        }
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_FinalSecret == true && AchiveMenu.activeInHierarchy)
        {
            Achive_SecretFinal.SetActive(true);
            Achive_SecretFinal_Hiding.SetActive(false);
        }
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_1 == true && AchiveMenu.activeInHierarchy)
        {
            Achive_Chapter_1.SetActive(true);
            Achive_Chapter_1_Hiding.SetActive(false);
        }
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_2 == true && AchiveMenu.activeInHierarchy)
        {
            Achive_Chapter_2.SetActive(true);
            Achive_Chapter_2_Hiding.SetActive(false);
        }
        // Musician is an ending flag rather than a CompleteAchive field; AchivmentsManager reads
        // it from the Achive_Musician key and does not set it in its own code.
        if (achiveManager.GetComponent<AchivmentsManager>().Musician == true && AchiveMenu.activeInHierarchy)
        {
            Achive_Musician.SetActive(true);
            Achive_Musician_Hiding.SetActive(false);
        }
        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_Eggs == true && AchiveMenu.activeInHierarchy)
        {
            Achive_Eggs.SetActive(true);
            Achive_Eggs_Hiding.SetActive(false);
        }

        if (achiveManager.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_3 == true && AchiveMenu.activeInHierarchy)
        {
            Achive_Chapter_3.SetActive(true);
            Achive_Chapter_3_Hiding.SetActive(false);
        }
    }
}
