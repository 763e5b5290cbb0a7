/*
 * Fires inspector-set UnityEvents when an object named like an entry of target touches this
 * object, whether by collision or by trigger. object_name records the one object being tracked:
 * Enter is accepted only while it is empty, Stay only for that object, and Exit clears it. A
 * second matching object with another name is ignored for all three events while the first is
 * tracked.
 */
using UnityEngine;
using System.Collections.Generic;
public class UnityPhysicsTrigger : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> target;
    [SerializeField]
    private UnityEngine.Events.UnityEvent Enter_Event;
    [SerializeField]
    private UnityEngine.Events.UnityEvent Stay_Event;
    [SerializeField]
    private UnityEngine.Events.UnityEvent Exit_Event;

    //接触しているオブジェクト
    public string object_name {get;set;}

    void Awake()
    {
        // Empty means no object is tracked; the handlers compare against it.
        object_name = string.Empty;
    }

    void OnCollisionEnter(Collision obj)
    {
        // If two target entries share a name, the loop matches twice, but the first match sets
        // object_name, so Enter fires only once.
        for(int i = 0;i < target.Count;i++)
        {
            // Matching is by name only, so any object with a target's name counts, and collision
            // and trigger handlers share the same object_name.
            if(obj.transform.name == target[i].transform.name && object_name == string.Empty)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    void OnCollisionStay(Collision obj)
    {
        for(int i = 0; i < target.Count; i++)
        {
            // Stay fires only for the tracked object.
            if(obj.transform.name == target[i].transform.name && object_name != string.Empty && object_name == obj.transform.name)
            {
                Stay_Event.Invoke();
            }
        }
    }

    void OnCollisionExit(Collision obj)
    {
        for(int i = 0; i < target.Count; i++)
        {
            // After the first match clears object_name, later matching entries fail the name
            // check, so Exit fires once.
            if(obj.transform.name == target[i].transform.name && object_name == obj.transform.name)
            {
                object_name = string.Empty; 
                Exit_Event.Invoke();
            }
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        for(int i = 0;i < target.Count;i++)
        {
            if(obj.transform.name == target[i].transform.name && object_name == string.Empty)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    void OnTriggerStay(Collider obj)
    {
        for(int i = 0; i < target.Count; i++)
        {
            if(obj.transform.name == target[i].transform.name && object_name != string.Empty && object_name == obj.transform.name)
            {
                Stay_Event.Invoke();
            }
        }
    }

    void OnTriggerExit(Collider obj)
    {
        for(int i = 0; i < target.Count; i++)
        {
            if(obj.transform.name == target[i].transform.name && object_name == obj.transform.name)
            {
                object_name = string.Empty; 
                Exit_Event.Invoke();
            }
        }
    }
}
