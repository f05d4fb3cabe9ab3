using UnityEngine;

/// <summary>
/// The safe's four-digit code, made once at random and kept under "CodeNum", so every scene shows
/// and checks the same code.
/// </summary>
public class RandomCode : MonoBehaviour
{
    public int codeNum;

    void Start()
    {
        if (PlayerPrefs.HasKey("CodeNum"))
        {
            codeNum = PlayerPrefs.GetInt("CodeNum");
        }
        else
        {
            codeNum = Random.Range(1000, 10000);
            PlayerPrefs.SetInt("CodeNum", codeNum);
            PlayerPrefs.Save();
        }
    }
}
