/*
 * Lets a MonoBehaviour satisfy IReusable, leaving both spawn hooks to subclasses.
 */
using UnityEngine;

public abstract class ReusbleObject : MonoBehaviour, IReusable {
    public abstract void OnSpawn();
    public abstract void OnUnspawn();
}
