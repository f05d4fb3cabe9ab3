/// <summary>
/// Keeps one persisted flag, OnElectrical, stored as 1 or 0 under "Electrical"+id and loaded in
/// Start, false when absent. While it is true, Update shows lights and hides OpenElectricalDoor
/// every frame. Nothing here reverses that. ElectricalObj sets the flag and calls SaveData.
/// </summary>
public class ElectricalManager : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject lights;
    public UnityEngine.GameObject OpenElectricalDoor;

    public bool OnElectrical;
    public int id;
    private void Start()
    {
        LoadData();
    }
    public void SaveData()
    {
        UnityEngine.PlayerPrefs.SetInt("Electrical" + id.ToString(), OnElectrical ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public void LoadData()
    {
        if (UnityEngine.PlayerPrefs.HasKey("Electrical" + id.ToString()))
        {
            OnElectrical = UnityEngine.PlayerPrefs.GetInt("Electrical" + id.ToString()) == 1;
        }
        else
        {
            OnElectrical = false;
        }
    }
    void Update()
    {
        if(OnElectrical)
        {
            lights.SetActive(true);
            OpenElectricalDoor.SetActive(false);
        }
    }
}
