/*
 * Runs when a scene is entered and reads the scene number from a SceneArgs; only scene 1 does any
 * work. For that scene the GameModel is initialised first. Then each UI panel, the three quest
 * panels, the Spawner and the WorldGenerator are looked up in the loaded scene and registered as
 * views, so events sent later reach them. Other scene numbers fall through without effect.
 */
using UnityEngine;

public class EnterSceneCommand : Controller
{
    public override void Execute(object data)
    {
        // data must be a SceneArgs; anything else leaves args null, and reading SceneIndex then
        // throws.
        SceneArgs args = data as SceneArgs;
        switch (args.SceneIndex)
        {
            
            case 0:
                break;

            case 1:
				#region DataModel
				GameModel gameModel = GetModel<GameModel>();
				gameModel.Init();
				#endregion 
				#region GameUI
				// Each lookup walks fixed child names under the object tagged UI. If a child is
				// renamed or missing, FindChild returns null, GetComponent throws, and none of the
				// registrations after it run.
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Start").GetComponent<UIStart>());

				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Run").GetComponent<UIRun>());

				// The three quest panels share one parent path, and each one registers its own
				// UIQuest.
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").FindChild("mask").FindChild("QuestDesc").FindChild("QuestPanel1").GetComponent<UIQuest>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").FindChild("mask").FindChild("QuestDesc").FindChild("QuestPanel2").GetComponent<UIQuest>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").FindChild("mask").FindChild("QuestDesc").FindChild("QuestPanel3").GetComponent<UIQuest>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Pause").GetComponent<UIPause>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").GetComponent<UIEnd>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Awards").GetComponent<UIAwards>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Order").GetComponent<UIOrder>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Ready").GetComponent<UIReady>());
				RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Shop").GetComponent<UIShop>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").transform.FindChild("Gift").GetComponent<UIGift>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role").GetComponent<UIRole>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Unlock").GetComponent<UIUnlock>());
                #endregion
                #region Game
                RegisterView(GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>());
                RegisterView(GameObject.FindGameObjectWithTag("WorldGenerator").GetComponent<WorldGenerator>());
				#endregion

				break;

            case 2:
                break;

            default:
                break;
        }
    }
}
