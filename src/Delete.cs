/// <summary>
/// Deactivates every object in Obj and records each one as inactive through its Saves component
/// (isActive 0, then SaveData). This happens as soon as the player enters when DeleteOnEnter is
/// set, or on an F press while the player stays in the trigger. Every entry in Obj needs a Saves
/// component.
/// </summary>
public class Delete : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] Obj;
    public bool DeleteOnEnter;
    private bool PlayerEnter;

    private void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag == "Player" && DeleteOnEnter)
        {
            DeleteAllObjects();
        }
    }
    private void OnTriggerStay2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerEnter = true;
        }
    }
    private void OnTriggerExit2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerEnter = false;
        }
    }
    private void Update()
    {
        // F is read once a frame here: the physics callback can miss the frame it was pressed in.
        if (PlayerEnter && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F))
        {
            DeleteAllObjects();
        }
    }
    public void DeleteAllObjects()
    {
        foreach (UnityEngine.GameObject gameObject in Obj)
        {
            gameObject.GetComponent<Saves>().isActive = 0;
            gameObject.GetComponent<Saves>().SaveData();
            gameObject.SetActive(false);
        }
    }
}
