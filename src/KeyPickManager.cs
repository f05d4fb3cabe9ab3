using UnityEngine;

/// <summary>
/// On an NPC that hands over a key: GiveKey gives it to the player and saves it.
/// </summary>
public class KeyPickManager : MonoBehaviour
{
    public void GiveKey()
    {
        Keys keys = GameObject.FindGameObjectWithTag("Player").GetComponent<Keys>();
        keys.PointToDestroy = true;
        keys.Save();
    }
}
