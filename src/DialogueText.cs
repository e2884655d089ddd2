using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Dynamic;

public class DialogueText : MonoBehaviour
{

    public GameObject childObject;
    public string[] dialogue;
    public string npcName = "trigafriendly";
    public TMP_FontAsset customFont;
    public float fontSize = 0.3f;
    public Color textColor = Color.white; // Default color

    private bool playerInRange;
    private int currentDialogueIndex;

    public TextMeshProUGUI dialogueText;

    /// <summary>
    /// Start replaces any inspector-set dialogue with these two fixed lines.
    /// </summary>
    void Start()
    {
        // Initialize dialogue
        dialogue = new string[] { "Im testing this", "for now..." };

        // Get the TextMeshProUGUI component (ensure it's under the same object)
        dialogueText = GetComponentInChildren<TextMeshProUGUI>();
        // Text stays hidden until the first interaction.
        dialogueText.enabled = false;

        // Set custom font (if assigned)
        dialogueText.font = customFont != null ? customFont : dialogueText.font;

        // Set font size and color
        dialogueText.fontSize = fontSize;
        dialogueText.color = textColor;

        //Get the child object of the NPC
        Transform square = transform.Find("Square");
        // Any inspector value is overwritten; without a "Square" child this stays null, and every
        // later use checks for that.
        childObject = square != null ? square.gameObject : null;

        if(childObject != null)
        {
            childObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = false;
            // Leaving range resets to the first line, so the conversation restarts on the next
            // visit.
            currentDialogueIndex = 0;
            HideDialogue();
        }
    }

    void Update()
    {
        // Interact() with 'Z' keyboard
        if (playerInRange && Input.GetKeyDown(KeyCode.Z))
        {
            Interact();
        }

        // Interact() with gamepad, fallback on if statement due to using New Input System
        if (playerInRange && UnityEngine.InputSystem.Gamepad.current != null)
        {
            var gamepad = UnityEngine.InputSystem.Gamepad.current;
            if (gamepad.aButton.wasPressedThisFrame)
            {
                Interact();
            }
        }
    }


    void Interact()
    {
        // Past the last line the index stays at Length, so each further press just hides again
        // until the player leaves.
        if (currentDialogueIndex < dialogue.Length)
        {
            ShowDialogue();
        }
        else
        {
            HideDialogue();
        }
    }

    void ShowDialogue()
    {
        // Display the current dialogue line
        dialogueText.text = npcName + ": " + dialogue[currentDialogueIndex];
        // Incremented after display, so the index always names the next line to show.
        currentDialogueIndex++;  // Move to the next dialogue line
        dialogueText.enabled = true;

        // Activate the child object (bubblethingy)
        if (childObject != null)
        {
            childObject.SetActive(true);
        }
    }

    void HideDialogue()
    {
        dialogueText.enabled = false;
        Debug.Log("End of Dialogue");

        //Deactivate the child object (bubblethingy)
        if (childObject != null)
        {
            childObject.SetActive(false);
        }
    }
}
