/*
 * Holds the button handlers of a UI view. Most play the "Button" sound effect and forward a named
 * event through the view's SendEvent, and some also switch the Game state or show and hide ads
 * through AdManager. Other handlers route score, coin and block spawn requests through Utilities.
 * The two unlock handlers read the selected role, reset the tagged Player to it, and send E_Unlock
 * with a price parsed from a Text. HandleEvent ignores every event.
 */
using UnityEngine;
using UnityEngine.UI;
using SpiritFrame;

public class Notification : View
{
    #region Implementation of View

    public override string Name
    {
        get { return string.Empty; }
    }
    public void OnClickStart()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        SendEvent("E_Ready");
    }
    public void OnClickTuro()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
    }
    public void OnClickResume()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        Singleton<Game>.Instance.ChangeState(GameState.Run);

        Singleton<AdManager>.Instance.hideNative();

        SendEvent("E_Resume");
    }

    public void OnClickEnd()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        SendEvent("E_GameOver");
    }

    public void OnClickPause()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        Singleton<Game>.Instance.ChangeState(GameState.Wait);

        SendEvent("E_Pause");
    }
    public void OnClickAddScore()
    {
        // Utilities turns this 1 into 2 while double score is on.
        Singleton<Utilities>.Instance.UpdateScore(1);
    }
    public void OnClickAddCoin()
    {
        Singleton<Utilities>.Instance.UptateCoin(1);
    }
    public void OnClickAddBlock()
    {
        // With int bounds the upper limit is excluded, so BlockID ranges from 0 to 4.
        int random = Random.Range(0, 5); 
        SpawnItemArgs args = new SpawnItemArgs { BlockID = random};
        Singleton<Utilities>.Instance.AddGameObject("E_SpawnAddBlock", args);
    }
    public void OnClickRestart()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        Singleton<AdManager>.Instance.hideIcon();
        SendEvent("E_Restart");
    }
    public void OnClickShare()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        SendEvent("EB_Share");
    }

    public void OnClickRank()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        SendEvent("EB_Rank");
    }

    public void OnClickRate()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        SendEvent("EB_Rate");
    }

    public void OnClickRole()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        SendEvent("E_Role");
    }

    public void OnClickNoAd()
    {
        SendEvent("EB_NoAd");
    }

    public void OnClickShop()
    {
        SendEvent("E_Shop");
    }


    public void OnClickVideo1()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        // The index is passed as is to the Android activity's showVideo; off Android, AdManager
        // does nothing.
        Singleton<AdManager>.Instance.showVideo(1);
    }

    public void OnClickVideo2()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        Singleton<AdManager>.Instance.showVideo(2);
    }

    public void OnClickVideo3()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        Singleton<AdManager>.Instance.showVideo(3);
    }
    
    public void OnClickGift()
    {
        SendEvent("EB_Gift");
    }

    public void OnClickShopBack()
    {
        SendEvent("EB_ShopClose");
    }

    public void OnClickRestore()
    {
        SendEvent("EB_Restore");
    }

    public void OnClickRoleBack()
    {
        SendEvent("EB_RoleClose");
    }

    public void OnClickUnlock(Text txt)
    {
        // Each lookup searches for the object tagged "UI" and its child "Role" again; the UIRole
        // there supplies the selected role index and its random flag.
        int id = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role").GetComponent<UIRole>().CurRoleIndex;
        bool isRandom = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role").GetComponent<UIRole>().IsRandom;
        // int.Parse throws FormatException if the Text is not a plain integer, which happens
        // before the Player reset and the event.
        UnlockArgs args = new UnlockArgs { id = id,isRandom = isRandom, Price= int.Parse(txt.text)};
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Reset(id);
        SendEvent("E_Unlock",args);
    }

    public void OnClickUnlock2(Text txt)
    {
        Singleton<AdManager>.Instance.hideIcon();
        // The role id is read from the Text's x scale, truncated toward zero: a scale of 3.0 gives
        // id 3.
        int id = (int)(txt.transform.localScale.x);
        bool isRandom = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role").GetComponent<UIRole>().IsRandom;
        UnlockArgs args = new UnlockArgs { id = id, isRandom = isRandom, Price=int.Parse(txt.text) };
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Reset(id);
        SendEvent("E_Unlock", args);
    }

    public void OnClickUnlockGet()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        SendEvent("EV_UnlockGet");
    }
    public void OnClickAwards()
    {
        Singleton<Sound>.Instance.PlayEffect("Button");
        SendEvent("EB_GetCoin");
    }


    /// <summary>
    /// Gets a message to handle.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="data">Event data.</param>
    public override void HandleEvent(string eventName, object data)
    {
    }

    #endregion
}
