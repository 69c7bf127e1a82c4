/*
 * Handles menu actions (loading scenes, opening a link, copying to the clipboard, showing one
 * section at a time) and a typewriter dialog that starts on Awake. Each InvokeRepeating tick
 * reveals one character. dialogIndex picks the string and charIndex the next character. The next
 * and previous buttons reset charIndex and restart the repeat, and charIndex 0 clears the preview
 * on the first tick.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SceneControl : MonoBehaviour
{
    //ref to input
    private TMP_InputField x;

    //ref to secitons
    public GameObject[] sections;

    //ref to screen
    public GameObject screen;

    [TextArea(4, 10)] public string[] dialogs;
    public TMP_Text dialogTextPreview;
    public GameObject dialogBox;

    private char[] textChar;
    private int dialogIndex;
    private int charIndex;
    public Button previousButton;
    void Awake()
    {
        StartDialog();
    }

    //change scene
    public void GoToScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    //go to website
    public void GoToSite(string link)
    {
        Application.OpenURL(link);
    }

    public void Copy(string copy)
    {
        UniClipboard.SetText(copy);
    }

    //go to section
    public void AtivateSection(GameObject obj)
    {
        // Every section is hidden first, so only obj ends up active even when obj is itself in
        // sections.
        for(int i = 0; i < sections.Length; i++)
        {
            sections[i].SetActive(false);
        }
        obj.SetActive(true);
    }

    //show/hide panel screen raycast
    public void ShowHidePanelScreen(bool show)
    {
        screen.SetActive(show);
    }

    public void StartDialog()
    {
        dialogIndex = 0;
        charIndex = 0;
        dialogBox.SetActive(true);
        screen.SetActive(true);
        textChar = dialogs[dialogIndex].ToCharArray();
        InvokeRepeating("DisplayDialogText", 0f, 0.025f);
    }

    public void ExitDialog()
    {
        dialogBox.SetActive(false);
        screen.SetActive(false);
    }

    void DisplayDialogText()
    {
        if(charIndex == 0)
        {
            dialogTextPreview.text = string.Empty;
        }
        // Cancelling at the last index still lets this tick append that final character below. For
        // "Hi" (length 2), tick 1 adds 'H'; tick 2 sees charIndex 1 >= 1, cancels, and adds 'i'.
        if(charIndex >= textChar.Length - 1)
        {
            CancelInvoke();
        }

        if(textChar[charIndex] == '<')
        {
            string temp = string.Empty;
            while (textChar[charIndex] != '>')
            {
                temp += textChar[charIndex];
                print(temp);
                if (textChar[charIndex + 1] == '>')
                {
                    dialogTextPreview.text += temp;
                    temp = string.Empty;
                }
                charIndex++;
            }
            // A tag that ends the text ends the typing too.
            if(charIndex >= textChar.Length - 1)
            {
                CancelInvoke();
            }
        }
        dialogTextPreview.text += textChar[charIndex];
        charIndex++;
    }

    public void DisplayNextDialogText()
    {
        previousButton.gameObject.SetActive(true);
        // Past the last dialog, the box, the blocking screen and the previous button are hidden
        // instead of advancing.
        if (dialogIndex >= dialogs.Length - 1)
        {
            dialogBox.SetActive(false);
            screen.SetActive(false);
            previousButton.gameObject.SetActive(false);
        }else{
            dialogIndex++;
            textChar = dialogs[dialogIndex].ToCharArray();
            charIndex = 0;
            InvokeRepeating("DisplayDialogText", 0f, 0.05f);
        }
    }

    public void DisplayPrevDialogText()
    {
        dialogIndex--;
        textChar = dialogs[dialogIndex].ToCharArray();
        charIndex = 0;
        InvokeRepeating("DisplayDialogText", 0f, 0.05f);
        // The previous button hides once the first dialog is shown again.
        if (dialogIndex <= 0)
        {
            previousButton.gameObject.SetActive(false);
        }
    }

    //quit game
    public void Quit()
    {
        Application.Quit();
    }
}
