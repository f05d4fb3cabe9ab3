using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player's position, saved per scene under "POS_X_Player" + build index, and hiding in a
/// wardrobe: F inside a "Shkaf" trigger switches EnterInShkaf, leaving it clears it.
/// </summary>
public class Player : MonoBehaviour
{
    public bool EnterInShkaf;
    public bool InShkaf;

    void Start()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;
        // With nothing saved for this scene the player stays where it was placed.
        if (PlayerPrefs.HasKey("POS_X_Player" + scene.ToString()))
        {
            transform.position = new Vector2(PlayerPrefs.GetFloat("POS_X_Player" + scene.ToString()), PlayerPrefs.GetFloat("POS_Y_Player" + scene.ToString()));
        }
    }
    public void Save()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;
        PlayerPrefs.SetFloat("POS_X_Player" + scene.ToString(), transform.position.x);
        PlayerPrefs.SetFloat("POS_Y_Player" + scene.ToString(), transform.position.y);
        PlayerPrefs.Save();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Shkaf")
        {
            InShkaf = true;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Shkaf")
        {
            InShkaf = false;
            EnterInShkaf = false;
        }
    }
    void Update()
    {
        if (InShkaf && Input.GetKeyDown(KeyCode.F))
        {
            EnterInShkaf = !EnterInShkaf;
        }
    }
}
