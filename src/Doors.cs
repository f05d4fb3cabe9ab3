/*
 * Holds one door's Open state and persists it in PlayerPrefs under "OpenDoor"+id as 1 or 0,
 * falling back to default_Open when no key exists. PlayerEnter tracks whether the player is inside
 * the door's 2D trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Doors : MonoBehaviour
{

    public int level;
    public bool Open;
    public bool default_Open;
    public int id;
    public bool delete;
    public int id_choice_door;
    public bool PlayerEnter;
    public AudioSource openDoor;
    public AudioSource doorIsClose;

    void Start()
    {
        Load();
    }
    public void Load()
    {
        if (PlayerPrefs.HasKey("OpenDoor" + id.ToString()))
        {
            // Any stored value other than 1 reads as closed.
            Open = PlayerPrefs.GetInt("OpenDoor" + id.ToString()) == 1;
            Debug.Log("Load: ");
        }
        else
        {
            Open = default_Open;
        }
    }
    public void Save()
    {
        PlayerPrefs.SetInt("OpenDoor" + id.ToString(), Open ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void Update()
    {
        // Open is stored on every Escape or F press, whether or not the player is at this door.
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F))
        {
            Save();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerEnter = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerEnter = false;
        }
    }
    /// <summary>
    /// Stay sets PlayerEnter again on each physics step while the player is inside.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerEnter = true;
        }
    }
}
