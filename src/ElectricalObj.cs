public class ElectricalObj : UnityEngine.MonoBehaviour
{
    ElectricalManager Elect;
    bool PlayerEnter;
    void Start()
    {
        // Takes whichever ElectricalManager is found first. With several managers in the scene,
        // the switch may drive any one of them.
        Elect = UnityEngine.Object.FindObjectOfType<ElectricalManager>();
    }
    public void OnTriggerStay2D(UnityEngine.Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerEnter = true;
        }
    }
    public void OnTriggerExit2D(UnityEngine.Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerEnter = false;
        }
    }
    void Update()
    {
        // F is read once a frame here: the physics callback can miss the frame it was pressed in.
        if (PlayerEnter && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F))
        {
            // The switch hides itself, so it can be used only once per session. The saved flag
            // keeps the power on after a reload.
            gameObject.SetActive(false);
            Elect.OnElectrical = true;
            Elect.SaveData();
        }
    }
}
