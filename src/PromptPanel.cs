using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A yes/no window: ShowAdWindow shows the question, OkClicked hides it and runs the action,
/// CancelClicked only hides it.
/// </summary>
public class PromptPanel : MonoBehaviour
{
    public Text Title_Text;
    public Text Body_Text;
    private Action onConfirm;

    public void ShowAdWindow(string title, string body, Action onConfirm)
    {
        Title_Text.text = title;
        Body_Text.text = body;
        this.onConfirm = onConfirm;
        gameObject.SetActive(true);
    }

    public void OkClicked()
    {
        gameObject.SetActive(false);
        Action action = onConfirm;
        onConfirm = null;
        if (action != null)
            action();
    }

    public void CancelClicked()
    {
        gameObject.SetActive(false);
        onConfirm = null;
    }
}
