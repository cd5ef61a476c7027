/*
 * Shows the pause panel on "E_Pause" and hides it on "E_Resume". On pause it requests a native ad
 * at a height taken from the play button's rect, then scales play in from zero. When that tween
 * completes, isStart is set and an interstitial is requested. On Android, Escape works only after
 * that point: it sets the game back to Run, hides the native ad and sends "E_Resume", which this
 * view also handles by hiding itself.
 */
using UnityEngine;
using DG.Tweening;

public class UIPause :View
{

    public RectTransform play;

    bool isStart = false;


    public UIPause()
    {

    }

    public override string Name
    {
        get
        {
            return "V_UIPause";
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);

        float scaleTime = 0.5f;

        float delayTime = 0.2f;

        Ease easeType = Ease.OutBack;

        // Cleared on every show so Escape is ignored until the intro tween finishes.
        isStart = false;

        this.play.DOScale(Vector2.zero, scaleTime).From().SetEase(easeType).SetDelay(delayTime).OnComplete (showInterstitial);

    }

    void showInterstitial()
    {

        isStart = true;

        Singleton<AdManager>.Instance.showInterstitial("PAGE_PAUSE");

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void RegisterEvents()
    {
        this.AttentionEvents.Add("E_Pause");
        this.AttentionEvents.Add("E_Resume");
    }


    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Resume":

                Hide();

                break;

          
            case "E_Pause":

                Singleton<AdManager>.Instance.showNative ( play.anchoredPosition.y - play.sizeDelta.y/2 );
                Show();

                break;
        }
    }

    public void Update()
    {

        if (Application.platform == RuntimePlatform.Android)
        {

            if (Input.GetKeyDown(KeyCode.Escape) && isStart)
            {

                Singleton<Game>.Instance.ChangeState(GameState.Run);

                Singleton<AdManager>.Instance.hideNative();

                this.SendEvent("E_Resume");

    }

    }

    }
    }
