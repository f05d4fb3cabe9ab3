using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lamp the player switches with F while inside its trigger. Switching it on also starts a 7-second
/// timer that turns it off again.
/// </summary>
public class Lamps : MonoBehaviour
{
    public GameObject OnLight;
    private bool Active;
    public AudioSource On_Off;
    private bool Enter;


    // Start is called before the first frame update
    void Start()
    {
        Active = false;
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
           
            Enter = true;
        }
    }
        
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {

            Enter = false;
        }
    }
    /// <summary>
    /// Runs after the latest switch-on, also when the lamp was already switched off by hand, so the
    /// sound can play with no change.
    /// </summary>
    IEnumerator OffLight()
    {
        yield return new WaitForSeconds(7);
        On_Off.Play();
        Active = false;
    }
    // Update is called once per frame
    void Update()
    {
        // Active is copied to the light every frame, so the coroutine only has to clear the flag.
        OnLight.SetActive(Active);
        if (Enter)
        {
            if(Input.GetKeyDown(KeyCode.F))
            {
                if (Active == true)
                {
                    Active = false;
                    On_Off.Play();
                }
                else
                {
                    On_Off.Play();
                    Active = true;
                    StopAllCoroutines();
                    StartCoroutine(OffLight());
                }
            }
        }
    }
}
