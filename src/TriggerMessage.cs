/*
 * Trigger volume: each Player- or Enemy-tagged collider that enters sends its message to the
 * manager's ProcessEvent. Only the first arrival of either tag aims the first end camera at
 * itself.
 */
using UnityEngine;

public class TriggerMessage : MonoBehaviour
{

    public GameObject manager;
    public string playerMessage;
    public string enemyMessage;

    bool finished;

    void OnTriggerEnter(Collider collider)
    {
        Debug.Log("Trigger: " + collider.tag);
        if (collider.tag == "Player")
        {
            if (!finished)
            {
                manager.GetComponent<RaceManager>().DramaticCamerasEnd[0].GetComponent<DramaticCamera>().lookTarget = collider.gameObject.transform;
            }

            manager.SendMessage("ProcessEvent", playerMessage);

            // finished is shared by both tags, so a later ship never retargets the camera.
            finished = true;

            return;
        }

        if (collider.tag == "Enemy")
        {
            if (!finished)
            {
                manager.GetComponent<RaceManager>().DramaticCamerasEnd[0].GetComponent<DramaticCamera>().lookTarget = collider.gameObject.transform;
            }
            manager.SendMessage("ProcessEvent", enemyMessage);
            finished = true;
        }
    }
}
