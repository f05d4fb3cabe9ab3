using UnityEngine;

/// <summary>
/// Casts one ray per frame and sets LightEnter to 1 on any Enemy_1 it hits. This script never sets
/// it back.
/// </summary>
public class Light : MonoBehaviour
{  
    public Transform SecondPoint;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position);
        if (hit.collider != null)
        {
            if (hit.collider.gameObject.GetComponent<Enemy_1>() != null)
            {
                hit.collider.gameObject.GetComponent<Enemy_1>().LightEnter = 1;
            }
        }
    }
}
