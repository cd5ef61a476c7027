/*
 * On leaving scene 1, tells the UIEnd and UIRole panels to unregister their events; leaving any
 * other scene does nothing. data must be a SceneArgs, because the switch reads its SceneIndex
 * directly.
 */
using UnityEngine;

public class ExitSceneCommand : Controller
{
    public override void Execute(object data)
    {
        SceneArgs args = data as SceneArgs;
        switch (args.SceneIndex)
        {
            
            case 0:
                break;

            case 1:
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").GetComponent<UIEnd>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role").GetComponent<UIRole>().UnRegisterEvents();
                break;

            case 2:
                break;

            default:
                break;
        }
    }
}
