using UnityEngine;

/// <summary>
/// On an NPC that gives a task: CheckTask turns true once every item of "ManagerCollection" is
/// collected, and SpawnObject shows the reward.
/// </summary>
public class SpawnObj : MonoBehaviour
{
    public GameObject spawnObject;
    public bool CheckTask;
    private GameObject ManagerCollection;

    void Start()
    {
        ManagerCollection = GameObject.Find("ManagerCollection");
    }
    void Update()
    {
        CollectionItemsManager collection = ManagerCollection.GetComponent<CollectionItemsManager>();
        CheckTask = collection.collected_Item == collection.all_Item;
    }
    public void SpawnObject()
    {
        spawnObject.SetActive(true);
    }
}
