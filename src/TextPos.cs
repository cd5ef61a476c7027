using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps this element just past the end of the followed text, at its preferred width.
/// </summary>
public class TextPos : MonoBehaviour {
    public Text FollowObj;
    // Update is called once per frame
    void Update () {
        transform.localPosition = new Vector2(FollowObj.preferredWidth, transform.localPosition.y);
    }
}
