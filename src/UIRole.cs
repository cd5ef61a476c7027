/*
 * Runs a horizontally swiped role picker. It lays eleven role boxes 350 units apart under
 * transContent and builds one car marker per role under transBar. While the pointer is down,
 * Update watches the content's x; each half-gap of travel calls Arrange, which moves an end box to
 * the other end, steps the wrapping role number and repaints that box. When dragging stops,
 * LerpToBtn eases the content to the slot for CurBoxIndex. CheckIsOwn then sets the play button,
 * fills the stat bars and slides the carSelect marker. E_Role builds and shows the view;
 * EB_RoleClose and E_Ready fade it out and destroy the boxes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UIRole : View
{
    public bool isRandom = false;

    public GameObject m_role;
    public GameObject m_carUnlock;
    public RectTransform transContent;
    public RectTransform transCenter;
    public RectTransform transBar;
    public Image carProg1;
    public Image carProg2;
    public Image carProg3;
    public Image carProg4;
    public GameObject btnPlay;
    public Transform transCoin;
    public Text texCoin;
    public Image mask;
    public Color m_colMask;

    private List<GameObject> m_listBtn;
    private List<GameObject> m_listCar;
    /// <summary>
    /// Slot counter that starts at m_centerIndex and changes by one per Arrange. It is used only to
    /// compute the snap target, so it is not kept within 0..10.
    /// </summary>
    private int m_curBoxIndex = 0;
    /// <summary>
    /// 1-based role number shown in the center box; role numbers run 1..m_totalRoles.
    /// </summary>
    private int m_curRoleIndex = 1;
    private int m_totalRoles = 0;
    private int m_initRoleIndex = 0;

    /// <summary>
    /// m_listBtn position of the highlighted box; with 11 boxes this leaves five on each side.
    /// </summary>
    private int m_centerIndex = 5;
    private int m_totalBoxes = 11;
    private bool m_dragging;
    private int btnDistance;
    /// <summary>
    /// Set in Init to -gap * m_centerIndex (-1750), which puts box 5 at x 0.
    /// </summary>
    private int offsetX;
    private float initContentX;
    /// <summary>
    /// Content x at the last slot change. Arrange shifts it by one gap so the next change needs
    /// another half-gap of travel.
    /// </summary>
    private float prePosX = 0.0f;
    /// <summary>
    /// True once the snap has settled; Update ignores new presses until then.
    /// </summary>
    private bool m_isStop = true;
    /// <summary>
    /// Set on a press and cleared on the first frame without dragging; while it is true, Update
    /// compares the content x with prePosX.
    /// </summary>
    private bool m_isCal = false;

    [Range(0f, 1f)]
    public float scale = 1.0f;
    [Range(0f, 1f)]
    public float scaleUp = 0.3f;
    [Range(0f, 1f)]
    public float scaleTime = 0.3f;
    public Ease scaleEase = Ease.OutBack;


    private int gap = 350;
    private float curPosX = 400f;

	public override string Name//新添加界面类别时，要重写这个属性
	{
		get {return "V_UIRole";}
	}

    // Accessors
    //-------------------------------------
    public bool Dragging { get{ return m_dragging; }	set{ m_dragging = value; } }
    public bool IsStop { get{ return m_isStop; }	set{ m_isStop = value; } }
    public bool IsCal { get{ return m_isCal; }	set{ m_isCal = value; } }
    public int CurBoxIndex { 
        get{ return m_curBoxIndex; }
        set{ m_curBoxIndex = value;}
    }
    public int CurRoleIndex { 
        get{ return m_curRoleIndex; }
        // Wraps only one step, so 0 becomes m_totalRoles and m_totalRoles + 1 becomes 1; anything
        // further out is pinned to those two ends, not taken modulo.
        set{ 
            m_curRoleIndex = value;
            if (m_curRoleIndex < 1) {
                m_curRoleIndex = m_totalRoles;
            } else if (m_curRoleIndex > m_totalRoles) {
                m_curRoleIndex = 1;
            }
        }

    }

    public int InitRoleIndex { 
        get{ return m_initRoleIndex; }
        set{ m_initRoleIndex = value;}
    }
    public bool IsRandom
    {
        get {return isRandom;}
    }
    //-------------------------------------




    void Reset()
    {
        // The content is put back at x -260 before initContentX is read, and every snap target in
        // LerpToBtn is offset by that reading.
        transContent.anchoredPosition = Vector2.zero +new Vector2(-260f,0);
        initContentX = transContent.transform.localPosition.x;

        m_totalRoles = Singleton<Game>.Instance.StaticData.PlayerInfo.Count;

        CurBoxIndex = m_centerIndex;
        InitRoleIndex = Saver.GetRole();
        Debug.Log("Current Role Indes: " + InitRoleIndex);
        mask.color = m_colMask;
        Init();


		AttentionEvents.Add("EB_RoleClose");
        AttentionEvents.Add("EV_UpdataRole");
        AttentionEvents.Add("EV_NoMoney");
        AttentionEvents.Add("E_Ready");
    }
        
    private void Init()
    {
        texCoin.text = Saver.GetCoin().ToString();

        m_listBtn = new List<GameObject>();
        m_listCar = new List<GameObject>();

        // Gives the role for box 0, five to the left of the saved role. Example with 8 roles and
        // saved role 3: 3 - 5 = -2, plus 8 gives 6, so boxes 0..5 show 6, 7, 8, 1, 2, 3. A result
        // of 0 is turned into 8 by the CurRoleIndex setter.
        int initIdx = InitRoleIndex - m_centerIndex;
        if (initIdx < 0)
            initIdx = m_totalRoles + initIdx;
        CurRoleIndex = initIdx;
        

        // One car marker per role; SetImage and CheckIsOwn index this list by role number minus
        // one.
        for (var i = 0; i < Singleton<Game>.Instance.StaticData.PlayerInfo.Count; i++)
        {
            GameObject carObj = Instantiate(m_carUnlock, Vector3.zero, Quaternion.identity) as GameObject;
            carObj.transform.SetParent(transBar);
            carObj.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);

            m_listCar.Add(carObj);
        }

        for (var i = 0; i < m_totalBoxes; i++)
        {
            GameObject btnObj = Instantiate(m_role, Vector3.zero, Quaternion.identity) as GameObject;
            btnObj.transform.SetParent(transContent);
            m_listBtn.Add(btnObj);

            offsetX = -gap*m_centerIndex;
            // Box i sits at i * 350 - 1750, so box 5 is at 0 and boxes 0 and 10 are at -1750 and
            // 1750.
            btnObj.GetComponent<RectTransform>().anchoredPosition = new Vector2((i * gap + offsetX), 0f);
            btnObj.GetComponent<RectTransform>().localScale = new Vector2(scale, scale);

            // Paints the current role; the increment then gives the next box the following role,
            // wrapping past m_totalRoles.
            SetImage(btnObj,0);
            CurRoleIndex++;
            btnObj.GetComponent<Image>().SetNativeSize();
            btnObj.transform.GetComponent<Image>().SetNativeSize();

            // All boxes start hidden; the E_Role handler turns on the center one.
            btnObj.SetActive(false);
        }

        // Puts the saved role back in the center so CheckIsOwn and later Arrange calls start from
        // it.
        CurRoleIndex = InitRoleIndex;
        m_listBtn[m_centerIndex].transform.DOScale(new Vector2(scale + scaleUp, scale + scaleUp), scaleTime).SetEase(scaleEase);
        SetName();
        CheckIsOwn();

        btnDistance = (int)Mathf.Abs(m_listBtn[1].GetComponent<RectTransform>().anchoredPosition.x - m_listBtn[0].GetComponent<RectTransform>().anchoredPosition.x);
    }
        
    private void Arrange(bool isLeft)
    {
        m_listBtn[m_centerIndex].transform.DOScale(new Vector2(scale, scale), scaleTime).SetEase(scaleEase);

        // isLeft false means the content moved right. The previous role comes to the center, and
        // the last box moves one gap before the first, becomes item 0, and is repainted with the
        // role five before the new center.
        if (!isLeft)
        {
            CurBoxIndex--;
            CurRoleIndex--;

            var newAnchoredPosition = new Vector2((m_listBtn[0].GetComponent<RectTransform>().anchoredPosition.x - gap), 0f);
            m_listBtn[m_listBtn.Count - 1].GetComponent<RectTransform>().anchoredPosition = newAnchoredPosition;
            m_listBtn.Insert(0, m_listBtn[m_listBtn.Count - 1]);
            m_listBtn.RemoveAt(m_listBtn.Count - 1);

            prePosX += gap;
            SetImage(m_listBtn[0].gameObject, -m_centerIndex);
        } else
        {
            // Mirror case: the first box moves one gap past the last and shows the role five after
            // the new center.
            CurBoxIndex++;
            CurRoleIndex++;

            var newAnchoredPosition = new Vector2((m_listBtn[m_listBtn.Count - 1].GetComponent<RectTransform>().anchoredPosition.x + gap), 0f);
            m_listBtn[0].GetComponent<RectTransform>().anchoredPosition = newAnchoredPosition;
            m_listBtn.Add(m_listBtn[0]);
            m_listBtn.RemoveAt(0);

            prePosX -= gap;
            SetImage(m_listBtn[m_listBtn.Count - 1].gameObject, m_centerIndex);
        }

        m_listBtn[m_centerIndex].transform.DOScale(new Vector2(scale + scaleUp, scale + scaleUp), scaleTime).SetEase(scaleEase);

        SetName();
        CheckIsOwn();

        // Only the center box and its two neighbours have their visibility set here.
        m_listBtn[m_centerIndex-1].SetActive(false);
        m_listBtn[m_centerIndex+1].SetActive(false);
        m_listBtn[m_centerIndex].SetActive(true);
    }

    private void SetName()
    {
    }

    private void SetImage(GameObject GameObj ,int offset = 0)
    {
        var pInfo = Singleton<Game>.Instance.StaticData.PlayerInfo[GetNewImgIndex(offset)];
        int id = pInfo.id;
        string name = pInfo.name;
        bool isOwn = Saver.GetRoleOwn(id,name);
        // Owned roles show in white with the unlock child hidden. Other roles are tinted black
        // with it shown, and the carLock child on the bar marker is switched to match.
        if (isOwn) {
            string imgName = Singleton<Game>.Instance.StaticData.PlayerInfo[GetNewImgIndex(offset)].name;
            GameObj.transform.GetComponent<Image>().sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites[imgName];
            GameObj.transform.GetComponent<Image>().color = Color.white;
            GameObj.transform.Find("unlock").gameObject.SetActive(false);
            m_listCar[GetNewImgIndex(offset)-1].transform.Find("carLock").gameObject.SetActive(true);
        } else {
            string imgName = Singleton<Game>.Instance.StaticData.PlayerInfo[GetNewImgIndex(offset)].name;
            GameObj.transform.GetComponent<Image>().sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites[imgName];
            GameObj.transform.GetComponent<Image>().color = Color.black;
            m_listCar[GetNewImgIndex(offset)-1].transform.Find("carLock").gameObject.SetActive(false);
            GameObj.transform.Find("unlock").gameObject.SetActive(true);
        }
    }

    private void CheckIsOwn()
    {
        PlayerInfo info = Singleton<Game>.Instance.StaticData.PlayerInfo[CurRoleIndex];
        int id = info.id;
        string name = info.name;
        bool isOwn = Saver.GetRoleOwn(id,name);
        if (isOwn) {
            btnPlay.SetActive(true);
            // Centring an owned role saves it as the chosen role at once.
            Saver.SetRole(CurRoleIndex);
        } else {
            btnPlay.SetActive(false);
        }

        PlayerInfo lockInfo = Singleton<Game>.Instance.StaticData.GetPlayerLock();
        // Each bar tweens over 0.5 s to the role's stat divided by the same stat of the
        // GetPlayerLock entry. A role with half that entry's speed fills carProg1 to 0.5.
        carProg1.DOFillAmount(info.speed/lockInfo.speed,0.5f);
        carProg2.DOFillAmount(info.acceleration/lockInfo.acceleration,0.5f);
        carProg3.DOFillAmount(info.handLing/lockInfo.handLing,0.5f);
        carProg4.DOFillAmount(info.oil/lockInfo.oil,0.5f);

        base.transform.Find("carSelect").DOMoveX(m_listCar[CurRoleIndex-1].transform.position.x,0.2f);
    }

    private void UpdateRole(int coins)
    {
        texCoin.text = coins.ToString();
        btnPlay.SetActive(true);
    }

    private int GetNewImgIndex(int offset)
    {
        // Example: CurRoleIndex 2, offset -5, 8 roles gives -3, plus 8 gives 5. The result wraps
        // once, so it stays in 1..m_totalRoles only while the offset's size is at most
        // m_totalRoles.
        int no = CurRoleIndex + offset;
        if (no < 1) {
            no += m_totalRoles;
        } else if (no > m_totalRoles) {
            no -= m_totalRoles;
        }
        return no;
    }
        
    private void LerpToBtn(int positionX)
    {
        // Each call moves the content a deltaTime * 12 share of the remaining distance, about 0.2
        // per frame at 60 fps, so it eases toward the slot over many frames.
        positionX += (int)initContentX;

        //获取当前x坐标//插值运算，逐渐趋近于目标x坐标positionX //时间补偿，保证动画的连贯性
        float newX = Mathf.Lerp(transContent.anchoredPosition.x, positionX, Time.deltaTime * 12);
        //设置内容的x坐标
        var newPosition = new Vector2(newX, transContent.anchoredPosition.y);

        if (IsStop == false) {
            // The snap counts as settled when the content is within 5 units, measured before this
            // frame's step. This lets Update accept presses again.
            if (Mathf.Abs(transContent.anchoredPosition.x - positionX) < 5) {
                IsStop = true;
            }
        }
        transContent.anchoredPosition = newPosition;
        Dragging = false;
    }

    private void Show()
    {
        base.gameObject.SetActive(true);
        // From() fades the mask up from transparent to the m_colMask alpha set in Reset. carSelect
        // is placed once the fade completes.
        mask.DOFade(0f,0.3f).From().OnComplete(showTitCar);
        foreach (Transform obj in transContent){
            obj.GetComponent<Image>().DOFade(1f, 0.3f);
        }
    }

    private void showTitCar(){
        base.transform.Find("carSelect").DOMoveX(m_listCar[CurRoleIndex-1].transform.position.x,0.2f);
    }

    private void Hide()
    {
        mask.DOFade(0f,0.3f).OnComplete(EndHide);
        foreach (Transform obj in transContent){
            obj.GetComponent<Image>().DOFade(0f, 0.3f);
            // Children are destroyed after their 0.3 s fade. The next E_Role runs Reset and Init,
            // which build new boxes and markers into fresh lists.
            Destroy(obj.gameObject,0.3f);
        }
        m_listBtn = null;

        foreach (Transform obj in transBar){
            obj.GetComponent<Image>().DOFade(0f, 0.3f);
            Destroy(obj.gameObject,0.3f);
        }
        m_listCar = null;
    }

    private void EndHide()
    {
        base.gameObject.SetActive(false);
    }

    public void StartDrag()
    {
        Dragging = true; 
    }

    public void EndDrag()
    { 
        Dragging = false;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0)) 
        { 
            // A press is ignored while the previous snap is still moving.
            if (IsStop == false) { 
                return; 
            }
            Dragging = true;
            IsStop = false;
            prePosX = transContent.anchoredPosition.x;
            IsCal = true;
        }

        if (IsCal) {
            curPosX = transContent.anchoredPosition.x;
            // Travel of more than half a gap (175) steps the role. Example: press at x 0 and drag
            // to 200; Arrange(false) runs and prePosX becomes 350, so another step needs x above
            // 525.
            if (curPosX - prePosX > gap * 0.5f) {
                Arrange(false);
            } else if (curPosX - prePosX < -gap * 0.5f) {
                Arrange(true);
            }
        }

        if (Dragging == false) {
            // Snap target before initContentX is added: CurBoxIndex * -350 + 1750. Slot 5 gives 0,
            // and slot 6 gives -350, one gap left.
            LerpToBtn(CurBoxIndex * -btnDistance - offsetX);
            IsCal = false;
        }

    }

    /// <summary>
    /// Steps to the previous role and applies one snap step; Update keeps snapping on later frames
    /// while Dragging is false.
    /// </summary>
    public void LeftBtn()
    {
        curPosX = transContent.anchoredPosition.x;
        Arrange(false);
        LerpToBtn(CurBoxIndex * -btnDistance - offsetX);
    }

    public void RightBtn()
    {
        curPosX = transContent.anchoredPosition.x;
        Arrange(true);
        LerpToBtn(CurBoxIndex * -btnDistance - offsetX);
    }

	/// <summary>
	/// Removes every event name this view adds, including E_Role from RegisterEvents.
	/// </summary>
	public void UnRegisterEvents()
	{
		AttentionEvents.Remove("E_Role");
        AttentionEvents.Remove("EB_RoleClose");
        AttentionEvents.Remove("EV_UpdataRole");
        AttentionEvents.Remove("EV_NoMoney");
        AttentionEvents.Remove("E_Ready");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Role");
    }

    public override void HandleEvent(string eventName,object data)
	{
        switch (eventName)
        {
            // Rebuilds from saved data each time the view opens, shows it, and reveals the center
            // box that Init left hidden.
            case "E_Role":
                Reset();
                Show();
                m_listBtn[m_centerIndex].SetActive(true);
                break;

            case "EB_RoleClose":
                Hide();
                break;
                
            case "EV_UpdataRole":
                ScoreArgs sArg = (ScoreArgs)data;
                UpdateRole(sArg.TotalCoins);
                break;

            case "EV_NoMoney":
                // Coin display grows to 1.15 and back: one 0.12 s loop out and one back.
                transCoin.DOScale(new Vector2(1.15f, 1.15f), 0.12f).SetLoops(2, LoopType.Yoyo);
                break;

            case "E_Ready":
                Hide();
                break;
        }
    }// 处理具体事件

}
