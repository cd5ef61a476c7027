/*
 * Central static registry that stores models and views by their Name and maps event names to
 * controller types. SendEvent first runs a newly created controller for the event, if one is
 * mapped, then passes the same event and data to every registered view whose AttentionEvents
 * contains that name. A view's AttentionEvents must be filled by the time SendEvent runs, and
 * RegisterView calls RegisterEvents before storing the view.
 */
using System.Collections.Generic;
public static class MVC {
    public static Dictionary<string, Model> Models = new Dictionary<string, Model>();
    public static Dictionary<string, View> Views = new Dictionary<string, View>();
    public static Dictionary<string, System.Type> CommandMap = new Dictionary<string, System.Type>();

    public static void RegisterModel(Model model) {
        Models[model.Name] = model;
    }

    public static void RegisterView(View view) {
        if (Views.ContainsKey(view.Name))
            Views.Remove(view.Name);

        view.RegisterEvents();
        Views[view.Name] = view;
    }

    public static void RegisterController(string eventName, System.Type controllerType) {
        CommandMap[eventName] = controllerType;
    }

    public static T GetModel<T>() where T : Model {
        // Returns the first model assignable to T in dictionary enumeration order, or null if none
        // matches.
        foreach (var item in Models.Values)
            if (item is T)
                return (T)item;
        return null;
    }

    public static T GetView<T>() where T : View {
        foreach (var item in Views.Values)
            if (item is T)
                return (T)item;
        return null;
    }

    public static void SendEvent(string eventName, object data = null) {
        if (CommandMap.ContainsKey(eventName)) {
            var controllerType = CommandMap[eventName];
            Controller controller = System.Activator.CreateInstance(controllerType) as Controller;
            controller.Execute(data);
        }

        foreach (var item in Views.Values) {
            //监听事件的listener传入参数，然后调用listener的事件响应函数
            if (item.AttentionEvents.Contains(eventName))
                {
				item.HandleEvent(eventName, data);
				}
            }

    }
}
