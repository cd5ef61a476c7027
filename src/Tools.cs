/*
 * Downloads an image with WWW inside a coroutine and assigns it to a UI Image as a sprite covering
 * the whole texture with a centered pivot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public static class Tools {

    public static IEnumerator LoadImage(string url,Image img)
    {
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return www;
        }
        Texture2D texture = www.texture;
        www.Dispose();
        Sprite sp = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height) ,new Vector2(0.5f,0.5f));
        img.sprite = sp;
    }


}
