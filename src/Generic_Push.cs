/*
 * Shows a notification banner, optionally with an image, that slides in to local y 0 and later
 * slides back to its starting y, then destroys itself and tells PushGeneric the show has ended.
 * Set must run first, because it builds both tweens that Open and Close use.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using GenericPush;

public class Generic_Push : MonoBehaviour 
{
	public	Text 	 text1;
	public	Text 	 text2;
	public	GameObject		mask;
	public	RawImage		rawImage;
	public	Image	image;
	private float 	 timeWait;
	public Action<int[]> action;
	private float	 yInit;
	private float	 yEnd;
	Hashtable hashIn;
	Hashtable hashOut;

	void Start()
	{
		this.transform.SetAsLastSibling();
	}
	void Update()
	{
	}

	public void	Set(string text, float timeWait, Action<int[]> action= null, Texture2D texture2D =null)
	{
		yInit = image.gameObject.transform.localPosition.y;
		yEnd = 0;
		hashIn = iTween.Hash("y", yEnd, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", 1);
		hashOut = iTween.Hash("y", yInit, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", 1, "oncomplete", "Destroy", "oncompletetarget", gameObject);
		if (texture2D == null)
		{
			text1.text = text;
			text2.text = string.Empty;
			mask.SetActive(false);

		}
		else
		{
			text1.text = string.Empty;
			text2.text = text;
			mask.SetActive(true);
			rawImage.texture = texture2D;
			GameManager.instance.ResizeWH(rawImage.gameObject, 150, 150);
		}
		this.timeWait = timeWait;
		this.action = action;
		this.transform.SetAsLastSibling();
		Open();
	}
	public void	Open()
	{
		iTween.MoveTo(image.gameObject, hashIn);
		// A wait of zero keeps the banner up until ClickOK; any other value closes it by itself.
		if (timeWait != 0)
			StartCoroutine(WaitAndClose());
	}
	IEnumerator WaitAndClose()
	{
		// The extra second covers the one-second slide-in, so the banner stays fully visible for
		// timeWait seconds.
		yield return new WaitForSeconds(timeWait + 1);
		Close();
	}
	public void Close()
	{
		iTween.MoveTo(image.gameObject, hashOut);
	}
	public void ClickOK()
	{
		Close();
	}
	/// <summary>
	/// The out tween's oncomplete calls this method by name once the banner has slid back.
	/// </summary>
	public void Destroy()
	{
		PushGeneric.instance.EndShow();
		Destroy(this.gameObject);
	}
}
