/// <summary>
/// Holds the string keys the rest of the code shares, grouped as storage, model, view and event
/// keys. MVC.SendEvent matches event values against registered controllers and against each view's
/// AttentionEvents. Those lookups compare strings, so a sender and a listener only connect when
/// they use the same value. Sharing one constant keeps both sides in step.
/// </summary>
public static class Consts {

    // storages
    public const string S_GameProgress = "S_GameProgress";
    public const string S_HiScore = "S_HiScore";
    public const string S_Coins = "S_Coins";
    public const string S_Role = "S_Role";
    public const string S_OwnAllRoles = "S_OwnAllRoles";

    // models
    public const string M_GameModel = "M_GameModel";
	/// <summary>
	/// If used as a Model.Name, a second model with this value replaces the first in MVC.Models.
	/// </summary>
	public const string M_RoundModel = "M_RoundModel";

    // views
    public const string V_UIStart = "V_UIStart";
    public const string V_UIEnd = "V_UIEnd";
    public const string V_UIRun = "V_UIRun";
    public const string V_UIPause = "V_UIPause";
    public const string V_UIReady = "V_UIReady";
    public const string V_UIGift = "V_UIGift";
    public const string V_UIRole = "V_UIRole";
    public const string V_UIUnlock = "V_UIUnlock";
    public const string V_UIAwards = "V_UIAwards";
	public const string V_UIOrder = "V_UIOrder";
	public const string V_UIQuest = "V_UIQuest";
	public const string V_Spawner = "V_Spawner";
	public const string V_WorldGenerator = "V_WorldGenerator";

    // events
    public const string E_StartUp = "E_StartUp";
    /// <summary>
    /// An event reaches a controller only if one was registered for this exact string; otherwise
    /// only views listing it in AttentionEvents react, and if neither exists sending it does
    /// nothing.
    /// </summary>
    public const string E_Bonus = "E_Bonus";
	public const string E_GameStart = "E_GameStart";
    public const string E_GameOver = "E_GameOver";
    public const string E_End = "E_End";
    public const string E_Restart = "E_Restart";
    public const string E_Pause = "E_Pause";
    public const string E_Resume = "E_Resume";
    public const string E_Role = "E_Role";
    public const string E_Shop = "E_Shop";
    public const string E_GetRole = "E_GetRole";
    public const string E_Unlock = "E_Unlock";
    public const string E_Awards = "E_Awards";
	public const string E_Order = "E_Order";
	public const string E_Ready = "E_Ready";
	public const string E_Quest = "E_Quest";

	//quest
	public const string E_QuestClose = "E_QuestClose";
	public const string E_QuestTime = "E_QuestTime";

    // events button
    public const string EB_Share = "EB_Share";
    /// <summary>
    /// Button events share the EB_ prefix; as with the other events, MVC.SendEvent ignores one that
    /// no controller or view listens to.
    /// </summary>
    public const string EB_Rank = "EB_Rank";
    public const string EB_NoAd = "EB_NoAd";
    public const string EB_Rate = "EB_Rate";
    public const string EB_Gift = "EB_Gift";
    public const string EB_Video = "EB_Video";
    public const string EB_Restore = "EB_Restore";
    public const string EB_RoleClose = "EB_RoleClose";
    public const string EB_ShopClose = "EB_ShopClose";
    public const string EB_GetCoin = "EB_GetCoin";
    public const string EB_GetVideo1 = "EB_GetVideo1";
    public const string EB_GetVideo2 = "EB_GetVideo2";
    public const string EB_GetVideo3 = "EB_GetVideo3";

    // events via GameModel to UI views 
	public const string E_UpdateScore = "E_UpdateScore";
	public const string E_UpdateCoin = "E_UpdateCoin";

	// quest events
	public const string E_OnceCross = "E_OnceCross";
	/// <summary>
	/// Once and Total quest events are separate strings, so a listener registered for one never
	/// receives the other.
	/// </summary>
	public const string E_OnceTouch = "E_OnceTouch";
	public const string E_OnceCollect = "E_OnceCollect";
	public const string E_OnceComplete = "E_OnceComplete";
	public const string E_OnceDestory = "E_OnceDestory";
	public const string E_TotalComplete = "E_TotalComplete";
	public const string E_TotalCollect = "E_TotalCollect";
	public const string E_TotalDestory = "E_TotalDestory";

    public const string EV_UpdateSpeed = "EV_UpdateSpeed";
    public const string EV_UpdateScore = "EV_UpdateScore";
	/// <summary>
	/// Unlike its EV_ neighbours this key uses the E_ prefix, so code must reference it as
	/// E_UpdateTime.
	/// </summary>
	public const string E_UpdateTime = "E_UpdateTime";
    public const string EV_UpdateCoin = "EV_UpdateCoin";
    public const string EV_UpdataRole = "EV_UpdataRole";
    public const string EV_NoMoney = "EV_NoMoney";
    public const string EV_Unlock = "EV_Unlock";
    public const string EV_UnlockGet = "EV_UnlockGet";

    // events to Ojbect manager
    public const string E_EnterScene = "E_EnterScene";
    public const string E_ExitScene = "E_ExitScene";
    /// <summary>
    /// The field name and value differ: anything matching by string sees E_SpawnAddBlock, and the
    /// same holds for the coin, road and building keys below, but not the rocket key.
    /// </summary>
    public const string E_SpawnBlock = "E_SpawnAddBlock";
    public const string E_SpawnCoin = "E_SpawnAddCoin";
    public const string E_SpawnRoad = "E_SpawnAddRoad";
    public const string E_SpawnBuilding = "E_SpawnAddBuilding";
    public const string E_SpawnRocket = "E_SpawnRocket";

    // control
    public const string E_Towards =             "E_Towards";
}
