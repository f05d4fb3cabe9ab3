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
        this.audio3D.volume = (this.maxDistance - Vector2.Distance(this.transform.position, this.Player.position)) / this.maxDistance * this.volume;
        // Поворот звука между ушами
        this.audio3D.panStereo = (this.transform.position.x - this.Player.position.x) / maxDistance;
    }
}
