/*
 * Scene component keyed by Name in MVC; an override of RegisterEvents can fill AttentionEvents,
 * and HandleEvent then receives each listed event from MVC.SendEvent.
 */
using UnityEngine;
using System.Collections.Generic;
public abstract class View : MonoBehaviour {
    [HideInInspector]
    public List<string> AttentionEvents = new List<string>();
    public abstract string Name { get; }
    protected View() { }
	public virtual void RegisterEvents() { }

	public abstract void HandleEvent(string eventName, object data);
    protected T GetModel<T>() where T : Model {
        return MVC.GetModel<T>();
    }

    protected void SendEvent(string eventName, object data = null) {
        MVC.SendEvent(eventName, data);
    }

}
