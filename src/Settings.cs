/*
 * Stores display settings in PlayerPrefs and applies them. LoadData restores the fullscreen mode
 * and dropdown index in Start, and Update forces Screen.fullScreen and the toggle to follow
 * fullscreenMode every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    /// <summary>
    /// 1 means fullscreen and 0 windowed; for any other stored value Update applies nothing.
    /// </summary>
    public int fullscreenMode = 1;
    public Toggle toggle;
    public GameObject ResetMessage;
    public GameObject lcz;
    public GameObject achive;
    public Dropdown ResolutionDropdown;
    void Start()
    {
        LoadData();
    }
    public void fullScreen()
    {
        Screen.fullScreen = toggle.isOn;
        if (toggle.isOn == true)
        {
            fullscreenMode = 1;
        }
        if (toggle.isOn == false){
			fullscreenMode = 0;
		}
        Save();
    }
    /// <summary>
    /// Dropdown index 0, 1 or 2 picks 1366x768, 1280x720 or 1024x768, always fullscreen; other
    /// indexes change nothing but are still saved.
    /// </summary>
    public void SetResolution()
    {
        if (ResolutionDropdown.value == 0)
        {
            Screen.SetResolution(1366, 768, true);
        }
        if (ResolutionDropdown.value == 1)
        {
            Screen.SetResolution(1280, 720, true);
        }
        if (ResolutionDropdown.value == 2)
        {
            Screen.SetResolution(1024, 768, true);
        }
        Save();
    }
    public void Save()
    {
        PlayerPrefs.SetInt("Resolution", ResolutionDropdown.value);
        PlayerPrefs.SetInt("Fullscreen", fullscreenMode);
        PlayerPrefs.Save();
		Debug.Log("regrgr");

    }
    void LoadData()
    {
        if(PlayerPrefs.HasKey("Fullscreen")){
			fullscreenMode = PlayerPrefs.GetInt("Fullscreen");
			Debug.Log("egr");
		}else{
			fullscreenMode = 1;
		}
        if(PlayerPrefs.HasKey("Resolution")){
			ResolutionDropdown.value = PlayerPrefs.GetInt("Resolution");
		}else{
			ResolutionDropdown.value = 0;
		}
    }
    public void Reset()
    {
        ResetMessage.SetActive(true);
    }
    /// <summary>
    /// After DeleteAll, each component reloads so its in-memory state matches the empty store:
    /// fullscreen 1, dropdown 0, all achievements false and language 0.
    /// </summary>
    public void ResetYes()
    {
        PlayerPrefs.DeleteAll();
        ResetMessage.SetActive(false);
        LoadData();
        achive.GetComponent<AchivmentsManager>().Load();
        lcz.GetComponent<LcalizationId>().Load();
    }
    public void ResetNo()
    {
        ResetMessage.SetActive(false);
    }
    void Update()
    {
       if(fullscreenMode == 0){
			Screen.fullScreen = false;
            toggle.isOn = false;
		}
		if(fullscreenMode == 1){
			Screen.fullScreen = true;
			toggle.isOn = true;
		}
    }
}
