/*
 * Tracks game achievements, shows a shared popup when one is earned, and keeps every flag and
 * counter in PlayerPrefs. Start records the active scene's build index and calls Load, so Update
 * awards only what earlier sessions did not. Each frame Update tests every unearned achievement
 * against its trigger: the language id, an open safe, a scene index, the egg counter or three
 * click flags. A hit sets the flag, activates AchiveMessage and calls Save. Other scripts feed it
 * through CountingEggs and the secretAchive methods, and Hide switches the popup off two seconds
 * after it appears.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class AchivmentsManager : MonoBehaviour
{
    /// <summary>
    /// Egg count that awards CompleteAchive_Eggs; the test is equality, so with the default 20 the
    /// award happens on a frame where CounterEggs is exactly 20.
    /// </summary>
    public int NeedlyValue = 20;

    //UI
    public GameObject AchiveMessage;
    public GameObject Lcz;

    //Achivments
    //Epic
    public bool CompleteAchive_1;//“Языковой барьер” - Сменить язык

    //Secret
    public bool CompleteAchive_2;//“Что было в сейфе?” - Грейт код в сейф

    //Common
    public bool CompleteAchive_3;//“Удаленка” - Попасть на конечную локацию первой главы

    //Chapters
    public bool CompleteAchive_Chapter_1;//“Первая диагностика” - Завершить первую главу 
    public bool CompleteAchive_Chapter_2;//“Вторая диагностика” - Завершить вторую главу
    public bool CompleteAchive_Chapter_3;//“Третья диагностика” - Завершить третью главу

    //Secret
    public bool CompleteAchive_Eggs;//“Стойкая оловянная душевная пасхалка” - Поймать 20 пасхалок
    /// <summary>
    /// Stored under the key EggsCounter and raised in this class only through CountingEggs.
    /// </summary>
    public int CounterEggs;

    //Secret
    public bool CompleteAchive_Secret2;//"Рисовальщик" - Разукрасить картину

    //Secret
    public bool CompleteAchive_Secret3;//"Неуловимый контакт" - Узнать пароль и попасть в комнату утраченного контакта

    //Secret
    public bool CompleteAchive_FinalSecret;//"Секретаааааааа" - Секретная ачивка которую можно получить в любой момент

    //Endings
    public bool GoodEnd;
    public bool BadEnd;
    public bool SecretEnd;
    public bool Musician;
    public bool Soul;

    /// <summary>
    /// Build index captured once in Start and unchanged for the lifetime of this component, so the
    /// scene checks in Update compare against the scene this instance started in.
    /// </summary>
    public int SceneNum;
    /// <summary>
    /// Three click flags for the final secret; the secretAchive methods set them without saving, so
    /// they reach PlayerPrefs only on the next Save call from any path.
    /// </summary>
    public bool clickSecretAchive1, clickSecretAchive2, clickSecretAchive3;
    // Start is called before the first frame update
    void Start()
    {
        SceneNum = SceneManager.GetActiveScene().buildIndex;
        // Load must come before the first Update; otherwise every flag would read false, and
        // achievements earned earlier would be awarded and shown again.
        Load();
    }

    // Update is called once per frame
    void Update()
    {
        // Only Id_Lang 1 counts, so choosing language 2 does not award this. In every branch the
        // == false test makes the award fire once, and once saved the branch is skipped in later
        // sessions too.
        if (Lcz.GetComponent<LcalizationId>().Id_Lang == 1 && CompleteAchive_1 == false)//Смена языка
        {
            //ACHIVE
            CompleteAchive_1 = true;
            AchiveMessage.SetActive(true);
            if (CompleteAchive_1 == true)
            {
                Save();
            }
        }
        if (FindObjectOfType<SafeCode>())//Сейф
        {
            if (FindObjectOfType<SafeCode>().Open == true && CompleteAchive_2 == false)
            {
                CompleteAchive_2 = true;
                AchiveMessage.SetActive(true);
                if (CompleteAchive_2 == true)
                {
                    Save();
                }
            }
        }
        // Scene-based awards need only presence: on the first frame in a scene whose build index
        // is 4, 29, 55, 57 or 54, the matching flag is set.
        if (SceneNum == 4 && CompleteAchive_3 == false)//Удаленка
        {
            CompleteAchive_3 = true;
            AchiveMessage.SetActive(true);

            if (CompleteAchive_3 == true)
            {
                Save();
            }
        }
        if (SceneNum == 29 && CompleteAchive_Chapter_1 == false)//1 глава
        {
            CompleteAchive_Chapter_1 = true;
            AchiveMessage.SetActive(true);
            if (CompleteAchive_Chapter_1 == true)
            {
                Save();
            }
        }
        if (SceneNum == 55 && CompleteAchive_Chapter_2 == false)//2 глава
        {
            CompleteAchive_Chapter_2 = true;
            AchiveMessage.SetActive(true);
            if (CompleteAchive_Chapter_2 == true)
            {
                Save();
            }
        }
        if (SceneNum == 57 && CompleteAchive_Chapter_3 == false)//3 глава
        {
            CompleteAchive_Chapter_3 = true;
            AchiveMessage.SetActive(true);
            if (CompleteAchive_Chapter_3 == true)
            {
                Save();
            }
        }
        if (SceneNum == 54 && CompleteAchive_Secret2 == false)//Рисовальщик
        {
            CompleteAchive_Secret2 = true;
            AchiveMessage.SetActive(true);
            if (CompleteAchive_Secret2 == true)
            {
                Save();
            }
        }
        // Trace with the default: CountingEggs takes CounterEggs from 19 to 20, and the next
        // Update sees 20 == 20 and awards it.
        if(CounterEggs == NeedlyValue && CompleteAchive_Eggs == false){
            CompleteAchive_Eggs = true;
            AchiveMessage.SetActive(true);
            if (CompleteAchive_Eggs == true)
            {
                Save();
            }
        }
        // One Hide is queued while the popup is visible, two seconds after it appeared.
        if (AchiveMessage.activeInHierarchy == true && !IsInvoking("Hide"))
        {
            Invoke("Hide", 2f);
        }
        // All three click flags must be true, set in any order and possibly in different sessions,
        // since Load restores them.
        if (clickSecretAchive2 == true && clickSecretAchive1 == true && clickSecretAchive3 == true && CompleteAchive_FinalSecret == false)
        {
            CompleteAchive_FinalSecret = true;
            AchiveMessage.SetActive(true);
            Save();
        }

    }

    /// <summary>
    /// Invoked by name from Update, so renaming this method would stop the popup from closing.
    /// </summary>
    public void Hide()
    {
        AchiveMessage.SetActive(false);
    }

    /// <summary>
    /// Saves on every increment, so the count survives a quit even before the achievement is
    /// earned.
    /// </summary>
    public void CountingEggs(){
        CounterEggs++;
        Save();
    }

   
    /// <summary>
    /// These three methods only raise flags; the award itself happens in Update once all three are
    /// set.
    /// </summary>
    public void secretAchive1(){
        clickSecretAchive1 = true;
    }
    public void secretAchive2(){
        clickSecretAchive2 = true;
    }
    public void secretAchive3(){
        clickSecretAchive3 = true;
    }

		/// <summary>
		/// Restores every flag from PlayerPrefs; a missing key gives false (or 0 for the counter),
		/// and any stored int other than 1 reads as false. Settings.ResetYes also calls this after
		/// PlayerPrefs.DeleteAll, which resets the in-memory state to those defaults.
		/// </summary>
		public void Load(){
			if(PlayerPrefs.HasKey("Achive_1")){
				CompleteAchive_1 = PlayerPrefs.GetInt("Achive_1")==1;
			}else{
				CompleteAchive_1 = false;
			}
			if(PlayerPrefs.HasKey("Achive_2")){
				CompleteAchive_2 = PlayerPrefs.GetInt("Achive_2")==1;
			}else{
				CompleteAchive_2 = false;
			}
			if(PlayerPrefs.HasKey("Achive_3")){
				CompleteAchive_3 = PlayerPrefs.GetInt("Achive_3")==1;
			}else{
				CompleteAchive_3 = false;
			}
			// The first chapter flag lives under the key Achive_4; Load and Save must use the same
			// key strings, or saved progress stops loading.
			if(PlayerPrefs.HasKey("Achive_4")){
				CompleteAchive_Chapter_1 = PlayerPrefs.GetInt("Achive_4")==1;
			}else{
				CompleteAchive_Chapter_1 = false;
			}
			if(PlayerPrefs.HasKey("Achive_Chapter_2")){
				CompleteAchive_Chapter_2 = PlayerPrefs.GetInt("Achive_Chapter_2")==1;
			}else{
				CompleteAchive_Chapter_2 = false;
			}
			if(PlayerPrefs.HasKey("Achive_Chapter_3")){
				CompleteAchive_Chapter_3 = PlayerPrefs.GetInt("Achive_Chapter_3")==1;
			}else{
				CompleteAchive_Chapter_3 = false;
			}
			if(PlayerPrefs.HasKey("Achive_Eggs")){
				CompleteAchive_Eggs = PlayerPrefs.GetInt("Achive_Eggs")==1;
			}else{
				CompleteAchive_Eggs = false;
			}
			if(PlayerPrefs.HasKey("Achive_Secret2")){
				CompleteAchive_Secret2 = PlayerPrefs.GetInt("Achive_Secret2")==1;
			}else{
				CompleteAchive_Secret2 = false;
			}
            if(PlayerPrefs.HasKey("Achive_Secret3")){
				CompleteAchive_Secret3 = PlayerPrefs.GetInt("Achive_Secret3")==1;
			}else{
				CompleteAchive_Secret3 = false;
			}
			if(PlayerPrefs.HasKey("Achive_FinalSecret")){
				CompleteAchive_FinalSecret = PlayerPrefs.GetInt("Achive_FinalSecret")==1;
			}else{
				CompleteAchive_FinalSecret = false;
			}
			if(PlayerPrefs.HasKey("Achive_GoodEnd")){
				GoodEnd = PlayerPrefs.GetInt("Achive_GoodEnd")==1;
			}else{
				GoodEnd = false;
			}
			if(PlayerPrefs.HasKey("Achive_BadEnd")){
				BadEnd = PlayerPrefs.GetInt("Achive_BadEnd")==1;
			}else{
				BadEnd = false;
			}
			if(PlayerPrefs.HasKey("Achive_SecretEnd")){
				SecretEnd = PlayerPrefs.GetInt("Achive_SecretEnd")==1;
			}else{
				SecretEnd = false;
			}
			if(PlayerPrefs.HasKey("Achive_Musician")){
				Musician = PlayerPrefs.GetInt("Achive_Musician")==1;
			}else{
				Musician = false;
			}
			if(PlayerPrefs.HasKey("Achive_Soul")){
				Soul = PlayerPrefs.GetInt("Achive_Soul")==1;
			}else{
				Soul = false;
			}
            if(PlayerPrefs.HasKey("EggsCounter")){
				CounterEggs = PlayerPrefs.GetInt("EggsCounter");
			}else{
				CounterEggs = 0;
			}
            if(PlayerPrefs.HasKey("SecretClick1")){
				clickSecretAchive1 = PlayerPrefs.GetInt("SecretClick1")==1;
			}else{
				clickSecretAchive1 = false;
			}
            if(PlayerPrefs.HasKey("SecretClick2")){
				clickSecretAchive2 = PlayerPrefs.GetInt("SecretClick2")==1;
			}else{
				clickSecretAchive2 = false;
			}
			if(PlayerPrefs.HasKey("SecretClick3")){
				clickSecretAchive3 = PlayerPrefs.GetInt("SecretClick3")==1;
			}else{
				clickSecretAchive3 = false;
			}
		}
		/// <summary>
		/// Writes all 19 keys, booleans as 1/0 and the egg counter as its value, then flushes with
		/// PlayerPrefs.Save. It always writes the whole set, so calling it after DeleteAll restores
		/// the current in-memory state, which ButtonsMenu.YesNewGame relies on.
		/// </summary>
		public void Save(){
			PlayerPrefs.SetInt("Achive_1", CompleteAchive_1?1:0);
			PlayerPrefs.SetInt("Achive_2", CompleteAchive_2?1:0);
			PlayerPrefs.SetInt("Achive_3", CompleteAchive_3?1:0);
			PlayerPrefs.SetInt("Achive_4", CompleteAchive_Chapter_1?1:0);
			PlayerPrefs.SetInt("Achive_Chapter_2", CompleteAchive_Chapter_2?1:0);
			PlayerPrefs.SetInt("Achive_Chapter_3", CompleteAchive_Chapter_3?1:0);
			PlayerPrefs.SetInt("Achive_Eggs", CompleteAchive_Eggs?1:0);
			PlayerPrefs.SetInt("Achive_Secret2", CompleteAchive_Secret2?1:0);
			PlayerPrefs.SetInt("Achive_Secret3", CompleteAchive_Secret3?1:0);
			PlayerPrefs.SetInt("Achive_FinalSecret", CompleteAchive_FinalSecret?1:0);
			PlayerPrefs.SetInt("Achive_GoodEnd", GoodEnd?1:0);
			PlayerPrefs.SetInt("Achive_BadEnd", BadEnd?1:0);
			PlayerPrefs.SetInt("Achive_SecretEnd", SecretEnd?1:0);
			PlayerPrefs.SetInt("Achive_Musician", Musician?1:0);
			PlayerPrefs.SetInt("Achive_Soul", Soul?1:0);

            PlayerPrefs.SetInt("EggsCounter", CounterEggs);

            PlayerPrefs.SetInt("SecretClick1", clickSecretAchive1?1:0);
            PlayerPrefs.SetInt("SecretClick2", clickSecretAchive2?1:0);
            PlayerPrefs.SetInt("SecretClick3", clickSecretAchive3?1:0);

			PlayerPrefs.Save();


		}
	
}
