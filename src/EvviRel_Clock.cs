/*
 * Shows a clock-face time picker that starts at the current time rounded up to the next quarter
 * hour. The user picks the hour and then the minute by dragging a pointer, and the choice is
 * reported through a callback. Set must run first: it fills the state, draws the labels and stores
 * the callback. SelectHour and SelectMinut switch the mode that SetPointer reads, relabel the dial
 * and restore that mode's saved angle. ClickOK passes {hour, minute} and ClickCancel passes {-1,
 * -1}, and both then destroy the whole picker object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EvviRel_Clock : MonoBehaviour {

	public GameObject pointer;

	public Text textHour, textMinut, formatAM, formatPM;

	/// <summary>
	/// True when the 13-to-00 dial labels and the PM marker are active; hours are then read as 13
	/// to 23 or 0.
	/// </summary>
	bool is24H;
	int selectedHour, selectedMinut;
	/// <summary>
	/// Saved pointer angles: angleHour holds the negated dial angle, and angleMinute holds the
	/// positive one, which SelectMinut negates when it rotates the pointer.
	/// </summary>
	float angleHour, angleMinute;
	bool isSelectHour = true;

	public Text[] textsOfNumbers;

	public System.Action<int[]> action;

	const float hoursToDegrees = 360f * 12f; // 360 per hour (because you go a full circle) times 12 hours
	const float minutesToDegrees = 360f / 60f; // 360 degrees in a circle, divided by 60 minutes in an hour
	const float secondsToDegrees = 360f / 60f; // 360 degrees in a circle, divided by 60 seconds in a minute

	/// <summary>
	/// Dimmed white for the inactive part, whether hour or minute, AM or PM.
	/// </summary>
	public Color32 disableNumber = new Color32(255, 255, 255, 140);

	void Start () {
	}
	public void Set (System.Action<int[]> action) {
		DateTime date = DateTime.Now;

		selectedHour = date.Hour;
		selectedMinut = date.Minute;

		selectedMinut = RoundMinut(selectedMinut);
		// The quarter after 45 is 0 of the next hour.
		if (selectedMinut == 0)
			selectedHour = (selectedHour + 1) % 24;

		// Example: at 14:07 the minute rounds to 15 and hour 14 is above 12, so PM is lit and the
		// dial reads 13 to 00. At exactly 12 it stays in 12-hour mode.
		if (selectedHour > 12) 
		{ 
			is24H = true; 
			formatAM.color = disableNumber; 
			formatPM.color = Color.white; 
		} 

		else 
		{ 
			is24H = false; 
			formatAM.color = Color.white; 
			formatPM.color = disableNumber; 
		} 

		SelectHour();

		textHour.text = selectedHour.ToString();
		if (selectedMinut < 10) 
			textMinut.text = "0" + selectedMinut.ToString();
		else
			textMinut.text = selectedMinut.ToString();

		// 30 degrees per hour mark, stored negative as SetPointer does, e.g. 15 gives -450, the
		// same position as 3.
		angleHour = -selectedHour * 30;
		angleMinute = (selectedMinut) * 6;

		pointer.transform.rotation = Quaternion.AngleAxis(angleHour, Vector3.forward);

		this.action = action;

		transform.SetAsLastSibling();
	}

	/// <summary>
	/// Atan2(x, y) on the mouse offset gives the angle clockwise from straight up, in degrees.
	/// </summary>
	public void SetPointer() {
		if (isSelectHour) {
			Vector3 mouse = Input.mousePosition - pointer.transform.position;

			angleHour = Mathf.Atan2 (mouse.x, mouse.y) * Mathf.Rad2Deg;
			// Hour mode snaps to 30-degree steps. Example: the mouse to the right gives 90 and
			// rotation -90, so localEulerAngles.z is 270 and (360 - 270) / 30 = 3, or 15 in
			// 24-hour mode.
			angleHour = Mathf.Round (-angleHour / 30.0f) * 30;
			pointer.transform.rotation = Quaternion.AngleAxis (angleHour, Vector3.forward);

			selectedHour = (int)System.Math.Round ((360 - pointer.transform.localEulerAngles.z) * 1.0f / 30.0f);

			// Straight up gives z 0, so 360 / 30 = 12; this branch turns it into 24 and then 0,
			// while 12-hour mode keeps 12.
			if (is24H) {
				if (selectedHour == 0)
					selectedHour = 0;
				else
					selectedHour += 12;
				
				if (selectedHour == 24)
					selectedHour = 0;
			} else if (selectedHour == 0) 
				selectedHour = 12;

			if (selectedHour < 10)
				textHour.text = "0" + selectedHour.ToString ();
			else
				textHour.text = selectedHour.ToString ();
		} else {
			Vector3 mouse = Input.mousePosition - pointer.transform.position;

			// Minutes are not snapped: the pointer follows the mouse and the value rounds to the
			// nearest minute. The mouse to the right gives (360 - 270) / 6 = 15, and straight up
			// gives 60, stored as 0.
			angleMinute = Mathf.Atan2 (mouse.x, mouse.y) * Mathf.Rad2Deg;
			pointer.transform.rotation = Quaternion.AngleAxis (-angleMinute, Vector3.forward);

			selectedMinut = (int)System.Math.Round ((360 - pointer.transform.localEulerAngles.z) / 6.0f);

			if (selectedMinut == 60)
				selectedMinut = 0;
			
			if (selectedMinut < 10)
				textMinut.text = "0" + selectedMinut.ToString ();
			else
				textMinut.text = selectedMinut.ToString ();
		}
	}

	public void SelectHour() {
		textHour.color = Color.white;
		textMinut.color = disableNumber;

		isSelectHour = true;

		if(is24H)
			SetNumbers(24); 
		else
			SetNumbers(12);
		
		// AM and PM respond only while the hour is being picked; SelectMinut turns them off.
		formatAM.GetComponent<Button> ().interactable = true;
		formatPM.GetComponent<Button> ().interactable = true;
		pointer.transform.rotation = Quaternion.AngleAxis (angleHour, Vector3.forward);
	}

	public void SelectMinut() {
		textHour.color = disableNumber;
		textMinut.color = Color.white;

		isSelectHour = false;

		SetNumbers (60);

		formatAM.GetComponent<Button> ().interactable = false;
		formatPM.GetComponent<Button> ().interactable = false;
		pointer.transform.rotation = Quaternion.AngleAxis (-angleMinute, Vector3.forward);
	}

	/// <summary>
	/// Works in hour mode only. It flips the dial labels and the AM/PM highlight and shifts the
	/// hour by twelve: 15 becomes 3, 3 becomes 15, and 12 becomes 24, stored as 0.
	/// </summary>
	public void ClickChangeFormat() {
		if (isSelectHour) {
			if (is24H) {
				SetNumbers (12);
				is24H = false;
				formatAM.color = Color.white;
				formatPM.color = disableNumber;
			} else {
				SetNumbers (24);
				is24H = true;
				formatAM.color = disableNumber;
				formatPM.color = Color.white;
			}

			if (selectedHour > 12)
				selectedHour -= 12;
			else
				selectedHour += 12;

			if (selectedHour == 24) {
				selectedHour = 0;
			}

			if (selectedHour < 10)
				textHour.text = "0" + selectedHour.ToString ();
			else
				textHour.text = selectedHour.ToString ();
		}
	}

	/// <summary>
	/// Labels the dial by index i: 12 gives i + 1, 24 gives i + 13 with 24 shown as "00", and 60
	/// gives steps of five with 60 shown as "00". Any other value leaves the labels as they are.
	/// </summary>
	public void SetNumbers(int format) {
		string textTemp = string.Empty;

		for (int i = 0; i < textsOfNumbers.Length; i++) {
			switch (format) {
			case 12:
				textsOfNumbers [i].text = (i + 1).ToString ();
				break;
			case 24:
				textTemp = (i + 13).ToString ();
				if (textTemp == "24")
					textTemp = "00";

				textsOfNumbers [i].text = textTemp;
				break;
			case 60:
				textTemp = (5 * i + 5).ToString ();
				if (textTemp == "60")
					textTemp = "00";

				textsOfNumbers [i].text = textTemp;
				break;
			}
		}
	}

	public void ClickCancel()
	{
		// -1 in both slots tells the callback that no time was chosen.
		int[] date = new int[2]{ -1, -1 };
		action(date);
		Close();
	}

	public void ClickOK()
	{
		if (selectedHour == 24)
			selectedHour = 0;

		int[] date = new int[2]{ selectedHour, selectedMinut };
		action(date);
		Close();
	}

	public void Close()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Rounds strictly up to the next quarter: 0 to 14 give 15, 30 gives 45, and 45 to 59 give 0,
	/// which Set turns into the next hour. Values of 60 or more also give 0.
	/// </summary>
	int RoundMinut(float minut)
	{
		int temp = 0;
		if (minut < 15)
			temp = 15;
		else if (minut < 30)
			temp = 30;
		else if (minut < 45)
			temp = 45;
		else if (minut < 60)
			temp = 0;

		return temp;
	}
}
