/*
 * Captures renderTextureShare as a PNG in the persistent data folder and, outside the editor,
 * shares it through an Android send intent. isProcessing blocks a second ClickShare until the
 * coroutine ends, after which the GUITexture on this object is enabled again.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using PrisaVio;
using TorreVio;
using System;

public class ShareEX : MonoBehaviour
{
	public RenderTexture	renderTextureShare;
	bool isProcessing = false;

	public void ClickShare()
	{
		if (!isProcessing)
			StartCoroutine(ShareScreenshot());
	}
	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		// Pixels are read at the end of the frame so the render texture holds the finished frame.
		yield return new WaitForEndOfFrame();
		
		Texture2D screenTexture = GetImageToShare();
		
		byte[] dataToSave = screenTexture.EncodeToPNG();
		// Only the PNG bytes are needed from here on, so the texture is destroyed before the file
		// is written.
		Destroy(screenTexture);
		
		// The Application.persistentDataPath is unique to the game and the current user.
		string destination = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);
		
		if (!Application.isEditor)
		{
			//creating object instance
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			
			//Intent object 
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			
			//call setAction to the Intent object
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			//creating object instance
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			
			//put extra to the Intent 
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			//object for UnityPlayer class to access current activity
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			//refer the current activity
			AndroidJavaObject unityActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			
			unityActivity.Call("startActivity", intentObject);
		}
		
		isProcessing = false;
		GetComponent<GUITexture>().enabled = true;
	}
	Texture2D GetImageToShare()
	{
		// This constructor gives the default RGBA32 format with mipmaps; ReadPixels takes from
		// RenderTexture.active, which is why it is set just before the read.
		Texture2D texture = new Texture2D(renderTextureShare.width, renderTextureShare.height);
		RenderTexture.active = renderTextureShare;
		texture.ReadPixels( new Rect(0,0, renderTextureShare.width, renderTextureShare.height),0,0);
		texture.Apply();
		return texture;
	}
}
