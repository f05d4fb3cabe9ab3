/// <summary>
/// Destroys this object after a random 0.1 to 3 second delay, unless it is inside a DryPlace
/// trigger when the delay ends. Start begins the first countdown, and leaving a DryPlace trigger
/// begins a fresh one. enterInCollider is checked only at the end of a countdown.
/// </summary>
public class Blob : UnityEngine.MonoBehaviour
{
    private float timeToDestroy;
    public bool enterInCollider;
    private void Start()
    {
        StartCoroutine(destroyBlob());
    }
    private void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag == "DryPlace")
        {
            enterInCollider = true;
        }
    }
    private void OnTriggerExit2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag == "DryPlace")
        {
            enterInCollider = false;
            StartCoroutine(destroyBlob());
        }
    }
    private System.Collections.IEnumerator destroyBlob()
    {
        timeToDestroy = UnityEngine.Random.RandomRange(0.1f, 3f);
        yield return new UnityEngine.WaitForSeconds(timeToDestroy);
        if(!enterInCollider)
        {
            Destroy(gameObject);
        }
    }
}
