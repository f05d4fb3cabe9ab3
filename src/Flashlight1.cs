/*
 * Aims a flashlight sprite at the mouse and lets Q switch its light. An energy counter rises by 6
 * each second while the light is on and falls by 4 while it is off. Update maps the counter to
 * three indicator objects and to the blink settings, and forces the light off above 180.
 * BlinkTimer and Blink start each other in an endless cycle: a countdown of lit seconds, then a
 * burst of random flickers made by toggling Light, which Update copies to Lighter every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flashlight1 : MonoBehaviour
{
    private bool Light = true;
    public bool needBattery = true;
    /// <summary>
    /// Lit seconds left before the next flicker burst; it only counts down while Light is true.
    /// </summary>
    public float timerToBlink = 40;

    public float defTimerToBlink = 40;

    public float offset;

    /// <summary>
    /// Flicker budget for the current burst, copied from defBlinkInt when a countdown starts; each
    /// flicker spends 0.2, so 3 gives about fifteen flickers.
    /// </summary>
    private float BlinkInt = 1;
    public float defBlinkInt = 1;



    public int Energy_Int;
    [Space]
    public GameObject Lighter;
    public AudioSource On_Off;

    public GameObject BatteryImage;

    public GameObject Energy_1;
    public GameObject Energy_2;
    public GameObject Energy_3;
    // Start is called before the first frame update
    private void Start()
    {
        // Energy reschedules itself through Invoke, so this single call starts a tick that repeats
        // every second.
        Energy();
        LoadData();

        StartCoroutine(BlinkTimer());
    }
    public void SaveData()
    {

        PlayerPrefs.SetInt("LightFlash", Light ? 1 : 0);

        PlayerPrefs.SetInt("EnergyFlash", Energy_Int);
        PlayerPrefs.Save();
    }
    public void LoadData()
    {
        if (PlayerPrefs.HasKey("EnergyFlash"))
        {
            Energy_Int = PlayerPrefs.GetInt("EnergyFlash");
        }
        else
        {
            Energy_Int = 0;
        }
        if (PlayerPrefs.HasKey("LightFlash"))
        {
            Light = PlayerPrefs.GetInt("LightFlash") == 1;
        }
        else
        {
            Light = true;
        }

    }
    [System.Obsolete]
    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 1)
        {
            // Angle from the flashlight to the cursor in degrees, plus offset; a cursor straight
            // above gives 90 + offset.
            Vector3 difference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rotationZ + offset);
        }


        // The toggle reads Lighter's actual state rather than Light, and is refused once energy
        // passes 200.
        if (Input.GetKeyDown(KeyCode.Q) && Time.timeScale == 1 && Energy_Int < 201)
        {

            if (Lighter.activeInHierarchy == true)
            {
                Light = false;
                On_Off.Play();
            }
            else
            {
                Light = true;
                On_Off.Play();
            }
        }
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x < transform.position.x && Time.timeScale == 1)
        {
            transform.localScale = new Vector3(1, -1);
        }

        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > transform.position.x && Time.timeScale == 1)
        {
            transform.localScale = new Vector3(1, 1);
        }
        Lighter.SetActive(Light);
        // The bands leave exactly 0, 40, 110 and 180 uncovered; at those values nothing here
        // changes, so the previous indicators and blink settings remain.
        if (Energy_Int > 0 && Energy_Int < 40)
        {
            Energy_1.SetActive(false);
            Energy_2.SetActive(false);
            Energy_3.SetActive(false);
            defTimerToBlink = 15f;
            defBlinkInt = 1;
        }
        if (Energy_Int > 40 && Energy_Int < 110)
        {
            Energy_1.SetActive(true);
            Energy_2.SetActive(false);
            Energy_3.SetActive(false);
            defTimerToBlink = 10f;
            defBlinkInt = 3;
        }
        if (Energy_Int > 110 && Energy_Int < 180)
        {
            Energy_1.SetActive(true);
            Energy_2.SetActive(true);
            Energy_3.SetActive(false);
            defTimerToBlink = 5f;
            defBlinkInt = 4;

        }
        // Above 180 the light is forced off every frame, so Energy then drains the counter by 4
        // per second until it falls back under 180.
        if (Energy_Int > 180)
        {
            Energy_1.SetActive(true);
            Energy_2.SetActive(true);
            Energy_3.SetActive(true);
            Light = false;

        }


        BatteryImage.SetActive(gameObject.activeInHierarchy);
    }

    public void Energy()
    {
        if (Lighter.activeInHierarchy == true && Energy_Int < 200)
        {
            Debug.Log("Fgrg");
            // The limit is checked before adding, so a value of 198 becomes 204.
            Energy_Int += 6;
        }
        if (Lighter.activeInHierarchy == false && Energy_Int > 0)
        {
            Energy_Int -= 4;
        }


        Invoke("Energy", 1f);

    }
    private IEnumerator BlinkTimer()
    {

        BlinkInt = defBlinkInt;
        // With the light off, the increment and decrement cancel, so the countdown pauses instead
        // of advancing.
        while (timerToBlink != 0)
        {

            if (Light)
            {
                timerToBlink--;
                yield return new WaitForSeconds(1);
            }
            else
            {
                timerToBlink++;
                yield return new WaitForSeconds(1);
                timerToBlink--;
            }

        }
        if (timerToBlink == 0)
        {

            StartCoroutine(Blink());
        }
    }
    private IEnumerator Blink()
    {

        // Because the countdown is reloaded here, a change of energy band takes effect at the next
        // countdown, not the current one.
        timerToBlink = defTimerToBlink;
        while (BlinkInt > 0f)
        {
            float flickerTime = Random.RandomRange(0.01f, 0.2f);
            BlinkInt -= 0.2f;
            yield return new WaitForSeconds(flickerTime);
            if (!Light)
            {
                // Switched off meanwhile: the flickering ends and the light stays off.
                BlinkInt = 0;
                break;
            }
            Light = false;
            flickerTime = Random.RandomRange(0.05f, 0.2f);
            yield return new WaitForSeconds(flickerTime);
            Light = true;



        }
        // Both the exhausted budget and the break leave BlinkInt at or below zero, so the
        // countdown always restarts.
        if (BlinkInt <= 0)
        {

            StartCoroutine(BlinkTimer());

        }
    }

}
