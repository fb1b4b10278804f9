using UnityEngine;

public class BazaarPromptWindow : MonoBehaviour
{
    private BazaarButton bazaarButtonInQuestion;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Relies on ShowPrompt having set the button first; otherwise this throws on a null reference.
    /// </summary>
    public void OkClicked()
    {
        gameObject.SetActive(false);

        bazaarButtonInQuestion.PromptCheckPassed();
    }

    public void ShowPrompt(BazaarButton _bazaarButton)
    {
        // Only one pending button is kept; showing again replaces it.
        bazaarButtonInQuestion = _bazaarButton;

        gameObject.SetActive(true);
    }
}
