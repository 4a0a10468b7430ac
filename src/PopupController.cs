using UnityEngine;

/// <summary>
/// A popup window: Show and Hide turn its own object on and off.
/// </summary>
public class PopupController : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
