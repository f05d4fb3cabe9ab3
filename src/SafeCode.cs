using UnityEngine;

/// <summary>
/// The safe: the input field calls EnterCode with the typed code, and the right one opens it.
/// </summary>
public class SafeCode : MonoBehaviour
{
    public GameObject CodeManager;
    public bool Open;

    public void EnterCode(string code)
    {
        // A wrong code leaves the safe as it was.
        if (code == CodeManager.GetComponent<RandomCode>().codeNum.ToString())
        {
            Open = true;
        }
    }
}
