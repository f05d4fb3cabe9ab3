public class DestroyObject : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject destroyObj;
    private void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        if (((UnityEngine.Component)collision).tag == "Player")
        {
            // The player object must carry a Keys component.
            if (((UnityEngine.Component)collision).gameObject.GetComponent<Keys>().PointToDestroy == true)
            {
                // Only the stored Saves state changes here. The object stays active in the current
                // session until its Saves reads that state back.
                UnityEngine.GameObject destroyObject_Static = destroyObj;
                destroyObject_Static.GetComponent<Saves>().isActive = 0;
                destroyObject_Static.GetComponent<Saves>().SaveData();
            }
        }
    }
}
