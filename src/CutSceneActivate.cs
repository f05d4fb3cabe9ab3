/// <summary>
/// Plays a Timeline cutscene once, while the player is in this 2D trigger: at once if AutoPlaying,
/// otherwise on an F press. OncePlay is stored under "CutScene"+id, and a value of 1 blocks
/// replays. With needKey it plays only while the player's Keys.PointToDestroy is set. saveFast
/// stores OncePlay before playback starts. Otherwise this class stores it only in the GoNextScene
/// coroutines, which save the player (and Keys, with PointToDestroy cleared) at timeScene-1 seconds
/// and load scene nextScene one second later. For example, timeScene 5 saves at 4 s and loads at 5
/// s.
/// </summary>
public class CutSceneActivate : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UnityEngine.Playables.PlayableDirector director;
    public int OncePlay;
    public int id;
    public bool needKey;
    public bool GoNextScene;
    public float timeScene;
    public int nextScene;
    private UnityEngine.GameObject Player;
    public bool PlayerEnter;
    public bool AutoPlaying = true;
    public bool saveFast;
    private void Start()
    {
        Player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        Load();
    }
    private void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            PlayerEnter = true;
        }
    }
    private void OnTriggerExit2D(UnityEngine.Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            PlayerEnter = false;
        }
    }
    private System.Collections.IEnumerator NextScene()
    {
        yield return new UnityEngine.WaitForSeconds(timeScene - 1);
        Player.GetComponent<Player>().Save();
        Save();
        yield return new UnityEngine.WaitForSeconds(1);
        UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
    }
    private System.Collections.IEnumerator NextSceneKey()
    {
        yield return new UnityEngine.WaitForSeconds(timeScene - 1);
        Player.GetComponent<Keys>().PointToDestroy = false;
        Player.GetComponent<Keys>().Save();
        Player.GetComponent<Player>().Save();
        Save();
        yield return new UnityEngine.WaitForSeconds(1);
        UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
    }
    public void Save()
    {
        UnityEngine.PlayerPrefs.SetInt("CutScene" + id.ToString(), OncePlay);
        UnityEngine.PlayerPrefs.Save();
    }
    public void Load()
    {
        if (UnityEngine.PlayerPrefs.HasKey("CutScene" + id.ToString()))
        {
            OncePlay = UnityEngine.PlayerPrefs.GetInt("CutScene" + id.ToString());
        }
        else
        {
            OncePlay = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerEnter && OncePlay == 0 && AutoPlaying)
        {
            if (needKey)
            {
                if (Player.GetComponent<Keys>().PointToDestroy)
                {
                    Player.GetComponent<Keys>().Save();
                    if (saveFast)
                    {
                        OncePlay = 1;
                        Save();
                    }
                    director.Play();
                    OncePlay = 1;
                    if (GoNextScene)
                    {
                        StartCoroutine(NextSceneKey());
                    }

                }
            }
            else
            {
                Player.GetComponent<Player>().Save();
                if (saveFast)
                {
                    OncePlay = 1;
                    Save();
                }
                director.Play();
                OncePlay = 1;
                if (GoNextScene)
                {
                    StartCoroutine(NextScene());
                }
            }
        }
        if (PlayerEnter && OncePlay == 0 && !AutoPlaying)
        {
            if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F))
            {
                if (needKey)
                {
                    if (Player.GetComponent<Keys>().PointToDestroy)
                    {
                        if (saveFast)
                        {
                            OncePlay = 1;
                            Save();
                        }
                        Player.GetComponent<Keys>().Save();
                        director.Play();
                        OncePlay = 1;
                        if (GoNextScene)
                        {
                            StartCoroutine(NextSceneKey());
                        }

                    }
                }
                else
                {
                    if (saveFast)
                    {
                        OncePlay = 1;
                        Save();
                    }
                    director.Play();
                    OncePlay = 1;
                    if (GoNextScene)
                    {
                        StartCoroutine(NextScene());
                    }
                }
            }
        }
    }
}
