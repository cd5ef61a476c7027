/*
 * Drives the panel that reveals a newly unlocked role. An EV_Unlock event shows the panel with
 * emptied bars and a gift image, and stores the role key. Show sends EV_UnlockGet, which this view
 * answers by shaking the gift for two seconds. When the shake ends, EndShake swaps in the role's
 * sprite, reveals the play button, fills four stat bars and starts carBG's endless flip.
 * E_GameStart hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIUnlock : View
{
    public Sprite giftBg;
    public Image m_mask;
    public Transform carBG;
    public Transform transBtnNewRole;
    public Transform transBtnPlay;

    public Image prog1;
    public Image prog2;
    public Image prog3;
    public Image prog4;

    public override string Name
    {
        get { return "V_UIUnlock"; }
    }

    public Color m_colMask;
    /// <summary>
    /// Key into StaticData.PlayerInfo for the role being revealed; it is set from UnlockArgs.id.
    /// </summary>
    int m_unlockIndex = 0;

    public void Show()
    {

        // Show undoes what the last EndShake left: it stops carBG's flip tween, empties the bars
        // and puts the gift sprite back at scale 1.
        carBG.gameObject.SetActive(false);
        carBG.DOKill();
        prog1.fillAmount = 0;
        prog2.fillAmount = 0;
        prog3.fillAmount = 0;
        prog4.fillAmount = 0;
        transBtnNewRole.GetComponent<Image>().sprite = giftBg;
        transBtnNewRole.GetComponent<Image>().SetNativeSize();
        transBtnNewRole.transform.localScale = Vector3.one;
        SendEvent("EV_UnlockGet");
        // A zero-length tween shrinks the play button to nothing at once; EndShake grows it back
        // over 0.3 seconds.
        transBtnPlay.DOScale(Vector2.zero, 0);
        m_mask.DOFade(0, 0.3f).From();
        gameObject.SetActive(true);
        AttentionEvents.Add("E_GameStart");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }



    public void Unlock()
    {
        transBtnNewRole.DOShakePosition(2f, 20, 20, 90, false).OnComplete(EndShake);
    }

    void EndShake()
    {
        string name = Singleton<Game>.Instance.StaticData.PlayerInfo[m_unlockIndex].name;

        transBtnNewRole.GetComponent<Image>().sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites[name];
        transBtnNewRole.GetComponent<Image>().SetNativeSize();
        transBtnNewRole.localScale = new Vector3(0, 0, 0);
        transBtnNewRole.DOScale(new Vector3(2, 2, 2), 0.5f);
        transBtnNewRole.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f).SetDelay(0.5f);
        transBtnPlay.DOScale((Vector2.one), 0.3f);

        PlayerInfo pLock = Singleton<Game>.Instance.StaticData.GetPlayerLock();
        // Each bar fills to the role's stat divided by the same stat of the record returned by
        // GetPlayerLock.
        prog1.DOFillAmount(Singleton<Game>.Instance.StaticData.PlayerInfo[m_unlockIndex].speed / pLock.speed, 0.5f);
        prog2.DOFillAmount(Singleton<Game>.Instance.StaticData.PlayerInfo[m_unlockIndex].acceleration / pLock.acceleration, 0.5f);
        prog3.DOFillAmount(Singleton<Game>.Instance.StaticData.PlayerInfo[m_unlockIndex].handLing / pLock.handLing, 0.5f);
        prog4.DOFillAmount(Singleton<Game>.Instance.StaticData.PlayerInfo[m_unlockIndex].oil / pLock.oil, 0.5f);

        carBG.gameObject.SetActive(true);
        carBG.localScale = new Vector3(0, 1, 1);
        // i starts at -1, so the first tween mirrors carBG (0 to -1 over 1.5 seconds). changeImage
        // then flips between 1 and -1 every 3 seconds until the next Show.
        carBG.DOScaleX(i, 1.5f).OnComplete(changeImage);

    }

    int i = -1;

    #region MVC Event
    public override void RegisterEvents()
    {
        AttentionEvents.Add("EV_Unlock");
        AttentionEvents.Add("EV_UnlockGet");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_GameStart":
                Hide();
                break;
            case "EV_Unlock":
                Show();
                // Show runs before the index is stored. That works because EndShake reads
                // m_unlockIndex only when the two-second shake ends, and by then it holds args.id.
                UnlockArgs args = (UnlockArgs)data;
                m_unlockIndex = args.id;
                break;
            case "EV_UnlockGet":
                Unlock();
                break;
        }
    }
    #endregion

    void changeImage()
    {

        if (i == -1)
        {
            i = 1;
        }
        else
        {
            i = -1;
        }

        carBG.DOScaleX(i, 3).OnComplete(changeImage);
    }
}
