/*
 * Animates the shop panel open on E_Shop and closed on EB_ShopClose. Reset first restores the
 * colours and scales that the last close tweened to zero. This matters because the From() tweens
 * in Show animate from zero toward whatever value is current. Show pops the box children in one by
 * one. Hide shrinks them with a shorter stagger and waits in a coroutine for the last one before
 * fading the box and mask and deactivating the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class UIShop : View
{

    // Editor fields
    //-------------------------------------
    public UnityEngine.UI.Image mask;
    public Transform box;
    public Image imgBox;
    public Image imgBtnBack;
    public Image imgBtnRestore;
    public Color m_colMask;
    Color m_colBox;

    public override string Name { get { return "E_Shop"; } }


    private void Reset()
    {
        mask.color = m_colMask;

        imgBox.color = Color.white;

        for (int i = 0; i < box.childCount; i++)
        {
            box.GetChild(i).localScale = Vector2.one;
        }
        
        imgBtnBack.rectTransform.localScale = Vector2.one;
        imgBtnRestore.rectTransform.localScale = Vector2.one;
    }

    private void Show()
    {
        base.gameObject.SetActive(true);
        mask.DOFade(0f, 0.3f).From();
        imgBox.DOFade(0f, 0.2f).From();

        foreach (Transform child in box)
        {
            // Each child waits 0.1 s per sibling index, so the third child starts at 0.2 s.
            child.DOScale(Vector2.zero, 0.4f).From()
                 .SetEase(Ease.OutBack)
                 .SetDelay(0.1f * child.GetSiblingIndex());
        }

        imgBtnBack.rectTransform.DOScale(Vector2.zero, 0.3f).From()
            .SetEase(Ease.OutBack);

        imgBtnRestore.rectTransform.DOScale(Vector2.zero, 0.3f).From()
            .SetEase(Ease.OutBack);
    }

    private void Hide()
    {
        // maxTime is the end of the last child's shrink: its delay (0, 0.04, 0.08, ...) plus the
        // 0.4 s shrink. The panel waits that long before fading.
        float maxTime = 0f;
        foreach (Transform child in box)
        {
            float delay = 0.04f * child.GetSiblingIndex();
            maxTime = Mathf.Max(maxTime, delay + 0.4f);
            child.DOScale(new Vector2(0f, 0f), 0.4f)
                   .SetEase(Ease.InBack)
                   .SetDelay(delay);
        }

        imgBtnBack.rectTransform.DOScale(Vector2.zero, 0.3f)
            .SetEase(Ease.OutBack);

        imgBtnRestore.rectTransform.DOScale(Vector2.zero, 0.3f)
            .SetEase(Ease.OutBack);
        
        // With an empty box maxTime stays 0, so the fades start at once.
        StartCoroutine(IEEndHide(maxTime));
    }

    IEnumerator IEEndHide(float dur)
    {
        yield return new WaitForSeconds(dur);
        imgBox.DOFade(0f, 0.2f);
        mask.DOFade(0f, 0.2f);
        // Deactivates only after the 0.2 s box and mask fades have run.
        yield return new WaitForSeconds(0.2f);
        base.gameObject.SetActive(false);
    }

	public override void RegisterEvents()
	{

        AttentionEvents.Add("E_Shop");
        AttentionEvents.Add("EB_ShopClose");
    }

	public override void HandleEvent(string eventName, object data)
	{
        switch (eventName)
        {
            case "E_Shop":
                Reset();
                Show();
                break;

            case "EB_ShopClose":
                Hide();
                break;

        }
    }
}
