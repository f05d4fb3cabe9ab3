using UnityEngine;

/// <summary>
/// An object that can be removed for good: isActive 1 shown, 0 removed, stored under "Saves" + id.
/// </summary>
public class Saves : MonoBehaviour
{
    public int isActive = 1;
    public int id;

    void Start()
    {
        if (PlayerPrefs.HasKey("Saves" + id.ToString()))
        {
            isActive = PlayerPrefs.GetInt("Saves" + id.ToString());
        }
        // A removed object stays gone in later sessions.
        if (isActive == 0)
        {
            gameObject.SetActive(false);
        }
    }
    public void SaveData()
    {
        PlayerPrefs.SetInt("Saves" + id.ToString(), isActive);
        PlayerPrefs.Save();
    }
}
