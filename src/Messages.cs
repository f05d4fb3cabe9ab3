using UnityEngine;

public class Messages : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Re-queued every frame while shown; hides the message about 3 seconds after it appears.
        if (gameObject.activeSelf == true)
        {
            Invoke("OffActive", 3f);
        }


    }
    void OffActive()
    {
        gameObject.SetActive(false);
    }
}
