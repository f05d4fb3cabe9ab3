using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioDestroy : MonoBehaviour
{
    public float defVolume;
    public int SceneEnd;
    public int scene;

    AudioSource audio;
    static AudioDestroy playing;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // The copy kept from an earlier scene plays on; a scene that brings the music again drops
        // its own.
        if (playing != null)
        {
            Destroy(gameObject);
        }
        else
        {
            playing = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        scene = SceneManager.GetActiveScene().buildIndex;
        if (scene != SceneEnd)
        {
            // Called every frame, so the music survives each load until the active build index
            // equals SceneEnd or 20.
            DontDestroyOnLoad(gameObject); 
        }
        if (scene == 20)
        {
            Destroy(gameObject); 
        }
        if (scene == SceneEnd)
        {
            Destroy(gameObject);
        }
        if (scene == 0)
        {
            // Build index 0 plays silently.
            audio.volume = 0;
        }
        else 
        {
            audio.volume = defVolume;
        }
    }

}
