/// <summary>
/// When a player whose Keys.PointToDestroy is set enters this trigger, records destroyObj as
/// inactive through its Saves component, without deactivating the object itself.
/// </summary>
public class DestroyObject : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject destroyObj;
    private void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (collision.gameObject.GetComponent<Keys>().PointToDestroy == true)
            {
                destroyObj.GetComponent<Saves>().isActive = 0;
                destroyObj.GetComponent<Saves>().SaveData();
            }
        }
    }
}
