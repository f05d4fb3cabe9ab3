/// <summary>
/// Each frame, once collected_Item equals all_Item, sets the three spawning objects active or
/// inactive to match Spawn_1, Spawn_2 and Spawn_3. CollectionItemsScript raises the counter.
/// </summary>
public class CollectionItemsManager : UnityEngine.MonoBehaviour
{
	public int collected_Item;

	public int all_Item;

	public UnityEngine.GameObject spawningObj;

	public bool Spawn_1;

	public UnityEngine.GameObject spawningObj_2;

	public bool Spawn_2;

	public UnityEngine.GameObject spawningObj_3;

	public bool Spawn_3;

	private void Update()
	{
		if (collected_Item == all_Item)
		{
			spawningObj.SetActive(Spawn_1);
			spawningObj_2.SetActive(Spawn_2);
			spawningObj_3.SetActive(Spawn_3);
		}
	}
}
