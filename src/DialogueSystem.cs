using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One a scene: shows the dialogueLines an NPC hands over, the next one on each F press, and sets
/// dialogueIsEnding once the last is read.
/// </summary>
public class DialogueSystem : MonoBehaviour
{
    public GameObject DialoguePanel;
    public GameObject PressF;
    public Text dialogueText;
    public string[] dialogueLines;
    public int currentLine;
    public bool dialogueIsEnding;
    private int pressFrame = -1;

    public void NPCName()
    {
        // NPCs call this on every F press in range; an open dialogue, or one that this same press
        // has just closed, stays as it is.
        if (DialoguePanel.activeSelf || pressFrame == Time.frameCount)
        {
            return;
        }
        pressFrame = Time.frameCount;
        currentLine = 0;
        dialogueText.text = dialogueLines[currentLine];
        DialoguePanel.SetActive(true);
    }
    public void EnterRangeOfNPC()
    {
        PressF.SetActive(true);
        dialogueIsEnding = false;
    }
    public void DropDialogue2()
    {
        DialoguePanel.SetActive(false);
        PressF.SetActive(false);
        currentLine = 0;
    }
    void Update()
    {
        // The F press that opened the dialogue does not also move it on.
        if (DialoguePanel.activeSelf && Input.GetKeyDown(KeyCode.F) && pressFrame != Time.frameCount)
        {
            pressFrame = Time.frameCount;
            currentLine++;
            if (currentLine < dialogueLines.Length)
            {
                dialogueText.text = dialogueLines[currentLine];
            }
            else
            {
                DialoguePanel.SetActive(false);
                currentLine = 0;
                dialogueIsEnding = true;
            }
        }
    }
}
