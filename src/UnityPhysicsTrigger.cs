/*
 * Invokes the Enter, Stay and Exit events for objects whose name matches a target. object_name
 * holds one tracked object at a time and is shared by the collision and trigger callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

// Trigger関係
public class UnityPhysicsTrigger : MonoBehaviour
{

    /// <summary>
    /// オブジェクトがトリガーを入った時の処理
    /// </summary>
    [SerializeField] UnityEvent Enter_Event;
    /// <summary>
    /// オブジェクトがトリガー内に入っている時の処理
    /// </summary>
    [SerializeField] UnityEvent Stay_Event;
    /// <summary>
    /// オブジェクトがトリガーを出た時の処理
    /// </summary>
    [SerializeField] UnityEvent Exit_Event;


    /// <summary>
    /// Matching is done by name, not by reference, so any object with the same name as a target
    /// counts.
    /// </summary>
    [SerializeField] List<GameObject> target = new List<GameObject>();

    public string object_name { get; set; }

    void Awake()
    {
        object_name = string.Empty;
    }
    void OnCollisionEnter(Collision obj)
    {
        for (var i = 0; i < target.Count; i++)
        {
            // Enter fires only when nothing is tracked yet, so a second target entering while one
            // is inside raises no event.
            if (obj.transform.name == target[i].transform.name && object_name == string.Empty)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    void OnCollisionStay(Collision obj)
    {
        for (var i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name && object_name != string.Empty)
            {
                // This fires for any matching target while something is tracked, once per matching
                // list entry, so duplicate names invoke it more than once.
                Stay_Event.Invoke();
            }
        }
    }

    void OnCollisionExit(Collision obj)
    {
        for (var i = 0; i < target.Count; i++)
        {
            // Only the tracked object clears the slot; another target leaving does not fire Exit.
            if (obj.transform.name == target[i].transform.name && object_name == obj.transform.name)
            {
                object_name = string.Empty;
                Exit_Event.Invoke();
            }
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        for (var i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name && object_name == string.Empty)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    void OnTriggerStay(Collider obj)
    {
        for (var i=0;i<target.Count;i++)
		{
            if (obj.transform.name == target[i].transform.name && object_name != string.Empty)
            {
                Stay_Event.Invoke();
            }
        }
    }

    void OnTriggerExit(Collider obj)
    {
        for (var i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name && object_name == obj.transform.name)
            {
                object_name = string.Empty;
                Exit_Event.Invoke();
            }
        }
    }

}
