/*
 * Makes a UI image behave as a press-down button. Start caches the released sprite and the
 * starting local y, then adds PointerDown and PointerUp entries to an EventTrigger, creating the
 * trigger if it is missing. ButtonDown swaps in ButtonDownImg and shifts the object down. ButtonUp
 * reverses both, but only after a down, so the shifts stay paired. ClearEvent removes the trigger
 * and with it both hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonClick : MonoBehaviour {
    public Sprite ButtonDownImg;
    Sprite ButtonUpImg;
    /// <summary>
    /// Starting local y, reused as the size of the press offset in both directions.
    /// </summary>
    float Y;
    /// <summary>
    /// True between a press and its release; while it is false ButtonUp does nothing, so an up
    /// without a down cannot lift the button twice.
    /// </summary>
    public bool bbtnDown = false;
    // Use this for initialization
    void Start()
    {
        // The sprite present at Start is cached as the released look.
        ButtonUpImg = gameObject.GetComponent<Image>().sprite;
        Y = transform.localPosition.y;
        ButtonPingpong(gameObject);
        Button btn = gameObject.GetComponent<Button>();
        if (btn != null)
        {
        }
        EventTrigger triggers = gameObject.GetComponent<EventTrigger>();
        if (triggers == null)
        {
            gameObject.AddComponent<EventTrigger>();
            triggers = gameObject.GetComponent<EventTrigger>();
        }
        EventTrigger.Entry upEntry = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        upEntry.callback.AddListener((data) => { ButtonUp(gameObject); });
        triggers.triggers.Add(upEntry);

        EventTrigger.Entry downEntry = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        downEntry.callback.AddListener((data) => { ButtonDown(gameObject); });
        triggers.triggers.Add(downEntry);
    }

    public void Init()
    {
        Button btn = gameObject.GetComponent<Button>();
        if (btn != null)
        {
        }
        EventTrigger triggers = gameObject.GetComponent<EventTrigger>();
        if (triggers == null)
        {
            gameObject.AddComponent<EventTrigger>();
            triggers = gameObject.GetComponent<EventTrigger>();
        }

             
    }
    public void ClearEvent()
    {
        EventTrigger triggers = gameObject.GetComponent<EventTrigger>();
        if (triggers != null)
        {
            // Destroying the component drops every entry Start registered; Unity carries this out
            // at the end of the frame.
            Destroy(triggers);
        }
    }
    public void ButtonDown(GameObject obj)
    {
        bbtnDown = true;
        GetComponent<Image>().sprite = ButtonDownImg;
        GetComponent<Image>().SetNativeSize();
        // Moves by the cached y in world space, and ButtonUp adds the same vector back; for
        // example, y 10 lowers the button by 10 and then raises it by 10.
        gameObject.transform.position = transform.position - new Vector3(0, Y, 0);
    }

    public void ButtonUp(GameObject obj)
    {
        if (!bbtnDown)
            return;
        bbtnDown = false;
        GetComponent<Image>().sprite = ButtonUpImg;
        GetComponent<Image>().SetNativeSize();
        gameObject.transform.position = transform.position + new Vector3(0, Y, 0);
        ResetButton(obj);
    }

    void ButtonPingpong(GameObject obj)
    {
    }
    void ButtonPingpong2(GameObject obj)
    {
        if (!bbtnDown)
            return;
    }
    void ResetButton(GameObject obj)
    {
    }
}
