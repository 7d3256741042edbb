/*
 * Drives a share form where the user sets a place, date and time, then captures the share card's
 * render texture, saves it as a PNG and, outside the editor, sends it through an Android share
 * intent before closing the form. dateTime holds the chosen day and time and is updated by the
 * calendar and clock callbacks. The labels hold the text that is copied to
 * GameManager.instance.canvasShare when sharing. isProcessing stops a second tap from starting a
 * second capture.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using GalneRix.Core;
using System.IO;
using PrisaVio;
using TorreVio;
using Share;

public class K2Share : MonoBehaviour
{
	public InputField 	textPlace;
	public Text 	textDate;
	DateTime dateTime;
	public Text 	textTime;
	int	MINTIME;
	public RenderTexture	renderTextureShare;
	bool	isProcessing = false;

	void Start ()
	{
		dateTime = DateTime.Today;
		textDate.text = GetToday();
		textTime.text = GetHour();
	}
	public void ButtonBack()
	{
		DestroyImmediate(gameObject);
	}
	public void ShowCalendar()
	{
		CalendarCore.instance.Show (HandleUIDateChanged);
	}
	public void HandleUIDateChanged(DateTime dataTime)
	{
		// A year of 2000 counts as no choice and resets only the label to today; any other date
		// replaces dateTime's day while keeping its hour and minute.
		if (dataTime.Year == 2000)
		{
			textDate.text = GetToday();
		}
		else
		{
			dateTime = new DateTime(dataTime.Year, dataTime.Month, dataTime.Day, dateTime.Hour, dateTime.Minute, 0);
			textDate.text = dataTime.Day + " / " + dataTime.Month + " / " + dateTime.Year;
		}
	}
	public void ShowClock()
	{
		Clock.instance.Show(HandleUITimeChanged);
	}
	public void HandleUITimeChanged(int[] time)
	{
		DateTime now = DateTime.Now;
		
		// A negative hour means no time was chosen, so neither the label nor dateTime changes.
		if (time[0] < 0)
		{
			return ;
		}
		// For today's date, a time that has already passed is refused and the label shows the
		// current time instead: at 14:30, 13:50 fails on the hour check and 14:20 fails because 30
		// > 20 + MINTIME.
		if (now.Date == dateTime.Date)
		{
			if (now.Hour > time[0])
			{
				textTime.text =  GetHour();
				return ;
			}
			else if (now.Hour == time[0] && now.Minute > time[1] + MINTIME)
			{
				textTime.text =  GetHour();
				return ;
			}
		}
		
		string minute;
		// A char plus a string concatenates, so a minute of 7 becomes "07".
		if (time[1] < 10)
			minute = '0' + time[1].ToString();
		else
			minute = time[1].ToString();

		
		string hour;
		if (time[0] < 10)
			hour = '0' + time[0].ToString();
		else
			hour = time[0].ToString();
		
		textTime.text = (hour + " : " + minute);
		dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, time[0], time[1], 0);
	}
	string GetToday()
	{
		DateTime dateTime = DateTime.Today;
		string today = dateTime.Day + " / " + dateTime.Month + " / " + dateTime.Year;
		return today;
	}
	string GetHour()
	{
		DateTime dateTime = DateTime.Now;
		string hour = string.Empty;
		string minute = string.Empty;
		
		if (dateTime.Hour < 10)
			hour = '0' + dateTime.Hour.ToString();
		else
			hour = dateTime.Hour.ToString();
		
		if (dateTime.Minute < 10)
			minute = '0' + dateTime.Minute.ToString();
		else
			minute = dateTime.Minute.ToString();
		
		string time = hour + " : " + minute;
		return time;
	}
	public void	ButtonShare()
	{
		if (!isProcessing)
		{
			GameManager.instance.canvasShare.SetPlace(textPlace.text, textDate.text, textTime.text);
			StartCoroutine(ShareScreenshot());
		}
	}
	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		// Waiting for the end of the frame lets the card finish rendering before its pixels are
		// read.
		yield return new WaitForEndOfFrame();

		Texture2D screenTexture = GetImageToShare();

		byte[] dataToSave = screenTexture.EncodeToPNG();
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
		ButtonBack();
	}
	Texture2D GetImageToShare()
	{
		Texture2D texture = new Texture2D(renderTextureShare.width, renderTextureShare.height, TextureFormat.RGB24, false);
		// ReadPixels reads from the active render texture, so renderTextureShare must be made
		// active first; RGB24 leaves out alpha.
		RenderTexture.active = renderTextureShare;
		texture.ReadPixels( new Rect(0,0, renderTextureShare.width, renderTextureShare.height),0,0);
		texture.Apply();
		return texture;
	}
}
