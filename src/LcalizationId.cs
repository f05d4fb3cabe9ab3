/*
 * Holds the selected language index and stores it under the Lang key, with 0 as the default when
 * the key is missing. SetRus, SetEng and SetDeu store 0, 1 and 2 and save immediately.
 */
using UnityEngine;

public class LcalizationId : MonoBehaviour
{
    public int Id_Lang;
    void Start()
    {
        if (PlayerPrefs.HasKey("Lang"))
        {
            Id_Lang = PlayerPrefs.GetInt("Lang");
        }
        else
        {
            Id_Lang = 0;

        }
    }
    public void Load()
    {
         if (PlayerPrefs.HasKey("Lang"))
        {
            Id_Lang = PlayerPrefs.GetInt("Lang");
        }
        else
        {
            Id_Lang = 0;

        }
    }
    public void Save()
    {
        PlayerPrefs.SetInt("Lang", Id_Lang);
        PlayerPrefs.Save();
    }
    public void SetRus()
    {
        Id_Lang = 0;
        Save();
    }
    public void SetEng()
    {
        Id_Lang = 1;
        Save();
    }
    public void SetDeu()
    {
        Id_Lang = 2;
        Save();
    }
}
