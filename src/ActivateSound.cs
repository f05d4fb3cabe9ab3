/// <summary>
/// Plays the assigned audio source each time a collider tagged Player enters this object's 2D
/// trigger.
/// </summary>
public class ActivateSound : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioSource sound;
    public void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            sound.Play();
        }
    }
}
