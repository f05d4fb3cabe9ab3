using UnityEngine;

/// <summary>
/// The key the player holds: PointToDestroy lets the player through a key barrier or a key
/// cutscene. Stored under "PointToDestroy"; nothing saved means no key.
/// </summary>
public class Keys : MonoBehaviour
{
    public bool PointToDestroy;

    void Start()
    {
        if (PlayerPrefs.HasKey("PointToDestroy"))
        {
            PointToDestroy = PlayerPrefs.GetInt("PointToDestroy") == 1;
        }
        else
        {
            PointToDestroy = false;
        }
    }
    public void Save()
    {
        PlayerPrefs.SetInt("PointToDestroy", PointToDestroy ? 1 : 0);
        PlayerPrefs.Save();
    }
}
