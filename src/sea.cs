/*
 * Bobs the object's height around y = -3.5 by 0.3 either way, on a sine of three times elapsed
 * time.
 */
using System;
using UnityEngine;

[Serializable]
public class sea : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Vector3 position = transform.position;
        position.y = -3.5f + Mathf.Sin(Time.time * 3f) * 0.3f;
        transform.position = position;
    }
}
