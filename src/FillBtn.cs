using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SpiritFrame;

/// <summary>
/// Fills an image over fillTime seconds while the player runs, then swaps it for a button.
/// ClearFinish pauses the filling. Clicking the button shrinks the fill and, once that tween
/// completes, brings the image back and resumes filling.
/// </summary>
public class FillBtn : MonoBehaviour
{
	public GameObject player;
	public Image fullObj;
	public Button GameObjBtn;
	public Image GameObjImg;
	private float Fill;
	public float fillTime;
	private float fillNum;
	private bool ClearFinish;

	// Use this for initialization
    void Start ()
    {
		// fillTime 5 gives 0.2 of the fill per second.
		fillNum = 1 / fillTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!player.GetComponent<Player>().IsStart||ClearFinish)
		{
			return;
		}
		if (fullObj.fillAmount < 1)
		{
			fullObj.fillAmount += Time.deltaTime * fillNum;
		}
		else
		{
			ClearFinish = true;
			GameObjBtn.gameObject.SetActive(true);
			GameObjImg.gameObject.SetActive(false);
		}
	}

	public void clickBtn()
	{
		ClearFinish = true;
		// With fillTime 5 the fill drops to 0.02 over 0.1 s.
		fullObj.DOFillAmount(0.1f * fillNum, 0.1f).OnComplete(ImageChange);
	}

	private void ImageChange()
	{
		ClearFinish = false;
		GameObjBtn.gameObject.SetActive(false);
		GameObjImg.gameObject.SetActive(true);
	}
}
