/*
 * Forwards message to the manager's ProcessEvent when this object is clicked.
 */
using UnityEngine;

public class SendMessageOnClick : MonoBehaviour
{

    public GameObject manager;
    public string message;

    void OnClick()
    {
        
        manager.SendMessage("ProcessEvent", message);
    }
}
