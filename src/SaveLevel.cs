using UnityEngine;

/// <summary>
/// The build index that Continue loads, stored under "Level"; with nothing saved it keeps the value
/// set on the object.
/// </summary>
public class SaveLevel : MonoBehaviour
{
    public int level;

    void Start()
    {
        if (PlayerPrefs.HasKey("Level"))
        {
            level = PlayerPrefs.GetInt("Level");
        }
    }
    public void Save()
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.Save();
    }
}
