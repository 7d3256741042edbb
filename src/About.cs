/*
 * Backs an about panel: it shows the application version on start, removes the panel on click, and
 * opens web pages or a mail draft through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using GalneRix.Core;

public class About : MonoBehaviour
{
	public Text	version;

	void Start ()
	{
		version.text = Application.version;
	}
	public void	Click()
	{
		Destroy(gameObject);
	}
	public void Link()
	{
		Application.OpenURL("http://club.example");
	}
	public void LinkPdf()
	{
		Application.OpenURL("http://club.example/materiais/");
	}
	public void LinkTermos()
	{
		Application.OpenURL("http://club.example/termosdeuso/app/");
	}
	public void LinkDev()
	{
		SendEmail();
	}
	void SendEmail()
	{
		string subject = K2Locale.Instance.Value["SUBJECT"];
		string email = "developer@mail.example";
		
		string escapedSubject = MyEscapeURL(subject);
		Application.OpenURL("mailto:" + email + "?subject=" + escapedSubject);
	}
	string MyEscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
	public void LinkContact()
	{
		SendEmailContact();
	}
	void SendEmailContact()
	{
		string subject = K2Locale.Instance.Value["SUBJECT"];
		string email = "contact@mail.example";
		
		string escapedSubject = MyEscapeURL(subject);
		Application.OpenURL("mailto:" + email + "?subject=" + escapedSubject);
		
	}
}
