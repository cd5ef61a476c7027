/// <summary>
/// Data holder registered under its Name that can raise events through MVC.
/// </summary>
public abstract class Model {
    public abstract string Name { get; }
    protected Model() { }

    protected void SendEvent(string eventName, object data = null) {
        MVC.SendEvent(eventName, data);
        }
    }
