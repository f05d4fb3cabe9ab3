/*
 * Escape toggles a pause by setting Time.timeScale to 0 or 1 and showing PausePanel; Flashlight1
 * checks for a scale of exactly 1, so aiming and toggling stop while paused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    public GameObject PausePanel;
    private bool Active;
    public GameObject SaveIcon;
    // Start is called before the first frame update
    void Start()
    {
        Active = false;
    }
    public void Continue()
    {
        Time.timeScale = 1;
        Active = false;
    }
    public void Exit()
    {
        // Time.timeScale is global and survives scene loads, so it is reset before returning to
        // scene 0.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
    // Update is called once per frame
    void Update()
    {
        PausePanel.SetActive(Active);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Active == false)
            {
                Time.timeScale = 0;
                Active = true;
                PausePanel.SetActive(true);
            }
            else
            {
                Time.timeScale = 1;
                Active = false;
                PausePanel.SetActive(false);
            }
        }



    }
}
