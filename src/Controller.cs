/// <summary>
/// Base for commands that MVC.SendEvent creates fresh through a parameterless constructor for each
/// matching event and runs once via Execute.
/// </summary>
public abstract class Controller {
	protected Controller() { }

	public abstract void Execute(object data);

	protected T GetModel<T>() where T : Model {
		return MVC.GetModel<T> ();
	}
	protected T GetView<T>() where T : View {
		return MVC.GetView<T> ();
	}

	protected void RegisterModel(Model model) {
		MVC.RegisterModel (model);
	}

	protected void RegisterView(View view) {
		MVC.RegisterView (view);
	}

	protected void RegisterController(string eventName, System.Type controllerType) {
		MVC.RegisterController (eventName, controllerType);
	}

}
