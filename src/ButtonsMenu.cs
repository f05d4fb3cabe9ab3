/*
 * Drives the main menu: it opens and closes its panels, starts new or saved games, and gates
 * chapter selection on the chapter achievements held by AchivmentsManager. Every scene load goes
 * through a coroutine that sets the Fading animator's Fade flag and waits one second before
 * SceneManager.LoadScene, giving the fade time to play. Chapter unlock state is copied from
 * AchivmentsManager in Start and again in SelectChapter, and the level to continue from is read
 * from SaveLevel.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class ButtonsMenu : MonoBehaviour
{
    public GameObject SoundSettingsPref;
    public AudioSource testSound;
    public GameObject Quastionit;
    public GameObject SettingsPref;
    public GameObject MenuPref;
    public GameObject AchiveMenuPref;
    public GameObject HelpMenuPref;
    public GameObject Chapters;
    /// <summary>
    /// Build indexes loaded for chapters 1, 2 and 3, with lvl_Chapter also used for a new game;
    /// inspector values override these defaults.
    /// </summary>
    public int lvl_Chapter = 20;
    public int lvl_Chapter_2 = 30;
    public int lvl_Chapter_3 = 56;
    /// <summary>
    /// Saved level read from SaveLevel right before a load; only the Continue path loads this
    /// index.
    /// </summary>
    int lvl;
    public GameObject Fading;
    public GameObject blockChapter2, blockChapter3;
    public GameObject YesOrNoNewGamePanel;
    /// <summary>
    /// These are only ever set to true here, so once a chapter is seen as finished it stays
    /// unlocked for the life of this menu.
    /// </summary>
    public bool Chapter_1_isEnd;
    public bool Chapter_2_isEnd;
    public bool Chapter_3_isEnd;
    public GameObject Level;
    GameObject Localization;
    public GameObject AchiveManag;
    public GameObject SettingsManager;

    void Start()
    {
        Localization = GameObject.FindGameObjectWithTag("localize");
        if (AchiveManag.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_1 == true)
        {
            Chapter_1_isEnd = true;
        }
        if (AchiveManag.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_2 == true)
        {
            Chapter_2_isEnd = true;
        }
        if (AchiveManag.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_3 == true)
        {
            Chapter_3_isEnd = true;
        }
    }

    public void YesOrNoNewGame()
    {
        YesOrNoNewGamePanel.SetActive(true);
    }
    /// <summary>
    /// PlayerPrefs.DeleteAll wipes everything, then language, achievements and settings write their
    /// in-memory values back, so a new game keeps those three and loses every other stored key.
    /// </summary>
    public void YesNewGame()
    {
        PlayerPrefs.DeleteAll();
        Localization.GetComponent<LcalizationId>().Save();
        AchiveManag.GetComponent<AchivmentsManager>().Save();
        SettingsManager.GetComponent<Settings>().Save();
        Debug.Log("Clear");
        StartCoroutine(LoadNewGame());
        
    }
    public void NoNewGame()
    {
        YesOrNoNewGamePanel.SetActive(false);
    }
    /// <summary>
    /// Same fade-then-load sequence as the other loaders; it targets lvl_Chapter, the same index as
    /// LoadLevelChapter1.
    /// </summary>
    public IEnumerator LoadNewGame()
    {
        Fading.GetComponent<Animator>().SetBool("Fade", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(lvl_Chapter);

    }
    public IEnumerator LoadLevel()
    {
        Fading.GetComponent<Animator>().SetBool("Fade", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(lvl);

    }
    public IEnumerator LoadLevelChapter1()
    {
        Fading.GetComponent<Animator>().SetBool("Fade", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(lvl_Chapter);

    }
    public IEnumerator LoadLevelChapter2()
    {
        Fading.GetComponent<Animator>().SetBool("Fade", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(lvl_Chapter_2);

    }
    public IEnumerator LoadLevelChapter3()
    {
        Fading.GetComponent<Animator>().SetBool("Fade", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(lvl_Chapter_3);

    }
    public void StartGameFirst()
    {
        lvl = Level.GetComponent<SaveLevel>().level;
        StartCoroutine(LoadLevelChapter1());

    }
    /// <summary>
    /// Chapter 2 starts only when chapter 1 is finished, and chapter 3 only when chapter 2 is;
    /// otherwise the click does nothing.
    /// </summary>
    public void StartGameSecond()
    {
        lvl = Level.GetComponent<SaveLevel>().level;
        if(Chapter_1_isEnd == true){
			StartCoroutine(LoadLevelChapter2());
		}
    }
    public void StartGameThird()
    {
        lvl = Level.GetComponent<SaveLevel>().level;
        if(Chapter_2_isEnd == true){
			StartCoroutine(LoadLevelChapter3());
		}
    }
    public void SelectChapter()
    {
        if (AchiveManag.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_1 == true)
        {
            Chapter_1_isEnd = true;
        }
        if (AchiveManag.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_2 == true)
        {
            Chapter_2_isEnd = true;
        }
        if (AchiveManag.GetComponent<AchivmentsManager>().CompleteAchive_Chapter_3 == true)
        {
            Chapter_3_isEnd = true;
        }
        Chapters.SetActive(true);
        MenuPref.SetActive(false);
        // The block overlays follow the same rule: blockChapter2 covers chapter 2 until chapter 1
        // is finished, and blockChapter3 covers chapter 3 until chapter 2 is.
        if (Chapter_1_isEnd == true)
        {
            blockChapter2.SetActive(false);
        }
        else
        {
            blockChapter2.SetActive(true);
        }
        if (Chapter_2_isEnd == true)
        {
            blockChapter3.SetActive(false);
        }
        else
        {
            blockChapter3.SetActive(true);
        }
    }
    public void BackFromChapters()
    {
        Chapters.SetActive(false);
        MenuPref.SetActive(true);
    }
    public void Settings()
    {
        SettingsPref.SetActive(true);
        MenuPref.SetActive(false);
    }
    public void ExitSettings()
    {
        SettingsPref.SetActive(false);
        MenuPref.SetActive(true);
    }
    public void OpenAchiveMenu()
    {
        AchiveMenuPref.SetActive(true);
        SettingsPref.SetActive(false);
    }
    public void CloseAchiveMenu()
    {
        AchiveMenuPref.SetActive(false);
        SettingsPref.SetActive(true);
    }
    public void ExitGame()
    {
        Quastionit.SetActive(true);
    }
    public void YesExit()
    {
        Application.Quit();
    }
    public void NoExit()
    {
        Quastionit.SetActive(false);
    }
    public void HelpMenuOpen()
    {
        MenuPref.SetActive(false);
        HelpMenuPref.SetActive(true);
    }
    public void HelpMenuClose()
    {
        MenuPref.SetActive(true);
        HelpMenuPref.SetActive(false);
    }
    public string URL_VK;
    public void VK()
    {
        Application.OpenURL(URL_VK);
    }
    /// <summary>
    /// Unlike YesNewGame, nothing is written back, so stored language, achievements and settings
    /// stay deleted until their components save again.
    /// </summary>
    public void ResetData()
    {
        PlayerPrefs.DeleteAll();
    }
    /// <summary>
    /// Advances and stores the saved level, then loads lvl_Chapter one second later; Chapter is
    /// invoked by name, so renaming it breaks this call.
    /// </summary>
    public void EndOfChapter()
    {
        Level.GetComponent<SaveLevel>().level++;
        Level.GetComponent<SaveLevel>().Save();
        Invoke("Chapter", 1f);

    }
    public void Chapter()
    {
        SceneManager.LoadScene(lvl_Chapter);
    }
    public void Continue()
    {
        // Reads the level at click time, so it includes any EndOfChapter increment made earlier.
        lvl = Level.GetComponent<SaveLevel>().level;
        StartCoroutine(LoadLevel());

    }

    //******************Звук*******************/
    public void OpenSoundMenu()
    {
        SoundSettingsPref.SetActive(true);
        SettingsPref.SetActive(false);
    }
    public void CloseSoundMenu()
    {
        SoundSettingsPref.SetActive(false);
        SettingsPref.SetActive(true);
    }
    public void StartChechingVolume()
    {
        testSound.Play();
    }
}
