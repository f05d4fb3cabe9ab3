public class ElectricalObj : UnityEngine.MonoBehaviour
{
    ElectricalManager Elect;
    void Start()
    {
        // Takes whichever ElectricalManager is found first. With several managers in the scene,
        // the switch may drive any one of them.
        Elect = UnityEngine.Object.FindObjectOfType<ElectricalManager>();
    }
    public void OnTriggerStay2D(UnityEngine.Collider2D collision)
    {
        if (((UnityEngine.Component)collision).gameObject.tag == "Player")
        {
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F))
            {
                // The switch hides itself, so it can be used only once per session. The saved flag
                // keeps the power on after a reload.
                base.gameObject.SetActive(false);
                ((UnityEngine.Component)Elect).GetComponent<ElectricalManager>().OnElectrical = true;
                Elect.SaveData();
            }
        }
    }
    void Update()
    {

    }
}
