/*
 * Drives one interactable object whose behavior is chosen by its tag, its Doors and SpawnObj
 * components and id_TypeOfNPC. Trigger callbacks track whether the player is inside and notify
 * DialogueSystem. Update then hands the sentence array picked by the language index to
 * DialogueSystem and calls NPCName, either on F or, for some tags, automatically. When
 * DialogueSystem reports the dialogue ending while the player is inside, or after a one-shot
 * dialogue, ActiveSelf drops to 0. That hides the object or disables the component, and the state
 * is stored in PlayerPrefs under keys built from id.
 */
using UnityEngine;
[System.Serializable]
public class NPC : MonoBehaviour
{
    /// <summary>
    /// Type 1 makes isActive switch the whole GameObject; type 2 switches only this component.
    /// Finishing a task dialogue turns the value into 1.
    /// </summary>
    public float id_TypeOfNPC = 1; // 1 = обычный , 2 = задание
    /// <summary>
    /// Persisted state; Update maps 0 to isActive false and 1 to true, and leaves isActive alone
    /// for any other value.
    /// </summary>
    public float ActiveSelf = 1; // 0 = НПС отключен, 1 = активен
    public bool EndMainDialogue;
    public Transform NPCCharacter;

    public Transform ChatBackGround;

    public float id_TypeOfNPC_Default; // 1 = обычный , 2 = задание
    public bool PlayerEnter;

    public bool isActive = true;
    /// <summary>
    /// Forms the PlayerPrefs keys, e.g. id 3 gives "NPC3" and "NPC_id3", so each saved object needs
    /// its own id.
    /// </summary>
    public float id;

    public bool SpawnObjects;

    private DialogueSystem dialogueSystem;

    private GameObject Localization;
    private int lang;


    [Header("Dialogue")]
    [TextArea(5, 10)]
    public string[] sentences_rus;
    [TextArea(5, 10)]
    public string[] sentences_eng;


    [Space]
    [Header("Tasks")]
    [TextArea(5, 10)]
    public string[] sentences_rusTask;
    [TextArea(5, 10)]
    public string[] sentences_engTask;
    public GameObject Player;
    public bool dialogueIsEnding;

    /// <summary>
    /// Any nonzero value makes SaveData write nothing.
    /// </summary>
    public int cutSceneDia;

    public AudioSource note;
    public bool noteIsSound;

    public void Start()
    {
        NPCCharacter = gameObject.transform;

        Player = GameObject.FindGameObjectWithTag("Player");
        Localization = GameObject.FindGameObjectWithTag("localize");
        LoadData();
        
        // Update reads Localization and dialogueSystem every frame, so an object tagged "localize"
        // with LcalizationId and a DialogueSystem must exist before the first Update.
        dialogueSystem = FindObjectOfType<DialogueSystem>();

    }
    public void LoadData()
    {
        // Saved values are used only when both keys exist; otherwise the object starts active with
        // its inspector default type.
        if (PlayerPrefs.HasKey("NPC" + id.ToString())
        &&
        PlayerPrefs.HasKey("NPC_id" + id.ToString())
        )
        {
            ActiveSelf = PlayerPrefs.GetFloat("NPC" + id.ToString());
            id_TypeOfNPC = PlayerPrefs.GetFloat("NPC_id" + id.ToString());
            Debug.Log(id);
        }
        else
        {
            ActiveSelf = 1;
            id_TypeOfNPC = id_TypeOfNPC_Default;
            Debug.Log("Noo");
        }

        
    }
    public void SaveData()
    {
        if (cutSceneDia == 0)
        {
            // The player is saved together with this object's state.
            Player.GetComponent<Player>().Save();
            PlayerPrefs.SetFloat("NPC" + id.ToString(), ActiveSelf);
            PlayerPrefs.SetFloat("NPC_id" + id.ToString(), id_TypeOfNPC);

            PlayerPrefs.Save();
            Debug.Log("Save!" + ActiveSelf);
        }
        
        
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        // Re-enables this component while any collider stays in the trigger, not just the player.
        gameObject.GetComponent<NPC>().enabled = true;

    }
    public void Update()
    {
        dialogueIsEnding = dialogueSystem.dialogueIsEnding;
        



        // This uses isActive from the previous frame, because isActive is recomputed from
        // ActiveSelf only further below.
        if (id_TypeOfNPC == 1)
        {
            // Deactivating the GameObject stops further Update calls until something reactivates
            // it.
            gameObject.SetActive(isActive);
        }


        if (id_TypeOfNPC == 2)
        {

            GetComponent<NPC>().enabled = isActive;
        }

        // Only 0 and 1 are handled below; any other value leaves dialogueLines as they were.
        lang = Localization.GetComponent<LcalizationId>().Id_Lang;

        if (ActiveSelf == 0)
        {
            isActive = false;
        }
        if (ActiveSelf == 1)
        {
            isActive = true;
        }
        // Ends the object for good: with ActiveSelf saved as 0, the next LoadData keeps it
        // inactive.
        if (dialogueIsEnding && PlayerEnter == true)
        {
            ActiveSelf = 0;
            isActive = false;
            if (gameObject.GetComponent<KeyPickManager>())
            {
                gameObject.GetComponent<KeyPickManager>().GiveKey();
            }
            if (id_TypeOfNPC == 2)
            {
                EndMainDialogue = true;
            }
            gameObject.GetComponent<NPC>().enabled = isActive;
            SaveData();
        }




        // Handles ordinary objects, meaning any tag other than Dia and TaskDia and no Doors
        // component.
        if (PlayerEnter == true && Input.GetKeyDown(KeyCode.F))
        {
            if (gameObject.tag != "Dia" && gameObject.tag != "TaskDia" && !gameObject.GetComponent<Doors>())
            {
                if (lang == 0)
                {
                    dialogueSystem.dialogueLines = sentences_rus;
                }
                if (lang == 1)
                {
                    dialogueSystem.dialogueLines = sentences_eng;
                }

                // When the attached task is complete, the task lines replace the normal ones, the
                // object switches to type 1 and hides itself.
                if (gameObject.GetComponent<SpawnObj>() && gameObject.GetComponent<SpawnObj>().CheckTask == true)
                {
                    gameObject.GetComponent<SpawnObj>().SpawnObject();
                    if (lang == 0)
                    {
                        dialogueSystem.dialogueLines = sentences_rusTask;
                    }
                    if (lang == 1)
                    {
                        dialogueSystem.dialogueLines = sentences_engTask;
                    }
                    FindObjectOfType<DialogueSystem>().NPCName();
                    ActiveSelf = 0;
                    isActive = false;
                    gameObject.SetActive(false);
                    id_TypeOfNPC = 1;

                }

                if (EndMainDialogue == false)
                {
                    FindObjectOfType<DialogueSystem>().NPCName();
                }

            }
        }


        // Same condition as the block above, so both run on one F press; this one also plays a
        // Note object's sound once and saves after the task path.
        if (PlayerEnter == true && Input.GetKeyDown(KeyCode.F))
        {
            if (gameObject.tag != "Dia" && gameObject.tag != "TaskDia" && !gameObject.GetComponent<Doors>())
            {
                if (gameObject.tag == "Note" && !noteIsSound)
                {
                    note.Play();
                    noteIsSound = true;
                }
                if (lang == 0)
                {
                    dialogueSystem.dialogueLines = sentences_rus;
                }
                if (lang == 1)
                {
                    dialogueSystem.dialogueLines = sentences_eng;
                }

                if (gameObject.GetComponent<SpawnObj>() && gameObject.GetComponent<SpawnObj>().CheckTask == true)
                {
                    gameObject.GetComponent<SpawnObj>().SpawnObject();
                    if (lang == 0)
                    {
                        dialogueSystem.dialogueLines = sentences_rusTask;
                    }
                    if (lang == 1)
                    {
                        dialogueSystem.dialogueLines = sentences_engTask;
                    }
                    FindObjectOfType<DialogueSystem>().NPCName();
                    ActiveSelf = 0;
                    isActive = false;
                    gameObject.SetActive(isActive);
                    id_TypeOfNPC = 1;
                    SaveData();
                }



                if (EndMainDialogue == false)
                {
                    FindObjectOfType<DialogueSystem>().NPCName();
                }
            }
        }


        // Only closed doors start a dialogue here; with Open true the key press is ignored.
        if (PlayerEnter == true && Input.GetKeyDown(KeyCode.F))
        {
            if (gameObject.GetComponent<Doors>() && gameObject.GetComponent<Doors>().Open == false)
            {
                if (gameObject.GetComponent<Doors>().Open == true)
                {
                    return;
                }
                if (lang == 0)
                {
                    dialogueSystem.dialogueLines = sentences_rus;
                }
                if (lang == 1)
                {
                    dialogueSystem.dialogueLines = sentences_eng;
                }

                if (gameObject.GetComponent<SpawnObj>() && gameObject.GetComponent<SpawnObj>().CheckTask == true)
                {
                    gameObject.GetComponent<SpawnObj>().SpawnObject();
                    if (lang == 0)
                    {
                        dialogueSystem.dialogueLines = sentences_rusTask;
                    }
                    if (lang == 1)
                    {
                        dialogueSystem.dialogueLines = sentences_engTask;
                    }
                    FindObjectOfType<DialogueSystem>().NPCName();
                    ActiveSelf = 0;
                    isActive = false;
                    gameObject.SetActive(isActive);
                    id_TypeOfNPC = 1;
                }



                if (EndMainDialogue == false)
                {
                    FindObjectOfType<DialogueSystem>().NPCName();
                }
            }
        }




        // && binds tighter than ||, so a Dia object starts its dialogue as soon as the player is
        // inside, while a Doski object waits for F.
        if (PlayerEnter == true && gameObject.tag == "Dia"
            ||
            PlayerEnter == true && gameObject.tag == "Doski" && Input.GetKeyDown(KeyCode.F)
            )
        {
            if (!gameObject.GetComponent<Doors>())
            {


                gameObject.GetComponent<NPC>().enabled = true;
                if (lang == 0)
                {
                    dialogueSystem.dialogueLines = sentences_rus;
                }
                if (lang == 1)
                {
                    dialogueSystem.dialogueLines = sentences_eng;
                }

                if (EndMainDialogue == false)
                {
                    FindObjectOfType<DialogueSystem>().NPCName();
                }
                // This path is one-shot: the object is marked done, saved and hidden in the same
                // frame.
                ActiveSelf = 0;
                isActive = false;
                if (gameObject.GetComponent<KeyPickManager>())
                {
                    gameObject.GetComponent<KeyPickManager>().GiveKey();
                }
                SaveData();

                gameObject.SetActive(isActive);

            }
        }


        // A TaskDia object fires without a key press once SpawnObjects is set and its task reports
        // done.
        if (PlayerEnter == true && gameObject.tag == "TaskDia" && SpawnObjects == true && gameObject.GetComponent<SpawnObj>() && gameObject.GetComponent<SpawnObj>().CheckTask == true)
        {
            gameObject.GetComponent<NPC>().enabled = true;

            gameObject.GetComponent<SpawnObj>().SpawnObject();
            if (lang == 0)
            {
                dialogueSystem.dialogueLines = sentences_rusTask;
            }
            if (lang == 1)
            {
                dialogueSystem.dialogueLines = sentences_engTask;
            }
            FindObjectOfType<DialogueSystem>().NPCName();
            ActiveSelf = 0;
            isActive = false;
            SaveData();

            gameObject.SetActive(isActive);
        }


    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerEnter = true;
            // FindObjectOfType searches the scene on every call instead of using the cached
            // dialogueSystem.
            FindObjectOfType<DialogueSystem>().EnterRangeOfNPC();

        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        // Only the Player tag clears PlayerEnter, so other colliders leaving do not stop
        // interaction.
        if (collision.gameObject.tag == "Player")
        {

            PlayerEnter = false;
            FindObjectOfType<DialogueSystem>().DropDialogue2();

        }
    }

}
