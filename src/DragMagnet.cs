/*
 * Snaps the first target whose object name equals the given name onto this object's local
 * position, turning that target's collider off for the move and back on afterward.
 */
using UnityEngine;

public class DragMagnet : MonoBehaviour
{
    public GameObject[] targets;

    public void OnMagnet(string name)
    {
        for(int i = 0;i < targets.Length;i++)
        {
            if(targets[i].transform.name == name)
            {
                targets[i].transform.GetComponent<Collider>().enabled = false;
                targets[i].transform.localPosition = transform.localPosition;
                targets[i].transform.GetComponent<Collider>().enabled = true;
                break;
            }
        }
    }
}
