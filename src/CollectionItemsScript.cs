/// <summary>
/// Lets the player collect this item once by pressing F inside its 2D trigger. Start finds the
/// object named ManagerCollection. On that press Update adds one to that object's
/// CollectionItemsManager counter and sets collected, so later presses add nothing.
/// </summary>
public class CollectionItemsScript : UnityEngine.MonoBehaviour
{
	public bool PlayerEnter;

	public bool collected;

	private UnityEngine.GameObject ManagerCollection;

	private void Start()
    {
        ManagerCollection = UnityEngine.GameObject.Find("ManagerCollection");
	}
		private void OnTriggerEnter2D(UnityEngine.Collider2D collision)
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
			if (PlayerEnter && !collected && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F))
			{
				ManagerCollection.GetComponent<CollectionItemsManager>().collected_Item++;
				collected = true;
			}
	}
}
