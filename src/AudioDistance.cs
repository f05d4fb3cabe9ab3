using UnityEngine;

/// <summary>
/// Volume falls off linearly with 2D distance to the player and is panned by horizontal offset.
/// </summary>
public class AudioDistance : MonoBehaviour
{
    AudioSource audio3D;
    Transform Player;
    /// <summary>
    /// Must be nonzero since both formulas divide by it.
    /// </summary>
    public float maxDistance;
    public float volume = 0.3f;

    void Start()
    {
        audio3D = GetComponent<AudioSource>();
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        //Уменьшение громкости с уменьшением дистанции
        audio3D.volume = (maxDistance - Vector2.Distance(transform.position, Player.position)) / maxDistance * volume;
        // Поворот звука между ушами
        audio3D.panStereo = (transform.position.x - Player.position.x) / maxDistance;
    }
}
