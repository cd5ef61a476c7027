/*
 * Shows the title logo and start button, and hides them when the game starts or role selection
 * opens. On E_EnterScene, JoinNum 2 shows the title and sends E_Role, and JoinNum 1 hides it and
 * sends E_Ready. Any other value only shows it. Show stops listening to E_EnterScene, and Hide
 * stops listening to E_Role and E_GameStart.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIStart : View
{
    // Editor fields
    //-------------------------------------
    public Image imgLogo;
    public Image imgBtnStart;

    //-------------------------------------
    [Range(0f, 1f)]
    public float FadeInTime = 1f;

    [Range(0f, 1f)]
    public float FadeOutTime = 0.5f;

    // Properties
    //-------------------------------------
    public override string Name { get { return "V_UIStart";} }

    public void Show()
    {
        base.gameObject.SetActive(true);

        // From() fades both images in from transparent to their current alpha.
        imgLogo.DOFade(0f, FadeInTime).From();
        imgBtnStart.DOFade(0f, FadeInTime).From();

        UnRegisterEvents("E_EnterScene");
       
	}

    public void Hide()
    {
        imgLogo.DOFade(0f, FadeOutTime);
        // EndHide deactivates the view when the start button fade ends.
        imgBtnStart.DOFade(0f, FadeOutTime).OnComplete(EndHide);

        UnRegisterEvents("E_Role");
        UnRegisterEvents("E_GameStart"); 
    }

    private void EndHide()
    {
        base.gameObject.SetActive(false);
    }

    private void UnRegisterEvents(string eventName)
    {
        AttentionEvents.Remove(eventName);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_GameStart");
        AttentionEvents.Add("E_EnterScene");
        AttentionEvents.Add("E_Role");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_EnterScene":
                SceneArgs sArgs = (SceneArgs)data;
                if (sArgs.JoinNum == 2) 
                {
                    Show();
                    SendEvent("E_Role", null);
                } 
                else if (sArgs.JoinNum == 1)
                {
                    Hide();
                    SendEvent("E_Ready", null);//当选择人物后返回
                }
                else
                {
                    Show();
                }
                break;
        
            case "E_GameStart":
           	case "E_Role":
				Hide();
                break;
        }
    }

    //退出游戏(Android返回键)
    public void Update()
    {
        // On Android the back key is passed to AdManager.onBack.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Singleton<AdManager>.Instance.onBack();
            }
        }
    }
}
