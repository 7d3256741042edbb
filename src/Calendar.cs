/*
 * Shows a month grid of day buttons, lets the user pick a date and hands it to a callback. Start
 * sizes the cells, then InitCalendar builds one header row and 42 day cells once and fills in the
 * current month. nextMonth and previousMonth move monthCounter and yearCounter, blank the cells
 * with ClearTexts and refill them with CreateCalendarList. ClickItem or ClickCancel sends a date
 * through action and then destroys the parent object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VelbeVio;
using System;
using Object = UnityEngine.Object;

public class Calendar : MonoBehaviour
{
	public static Calendar instance;

	public GameObject grid;
	public GameObject itemD;
	public Text textHeader;
	
	/// <summary>
	/// Label of each of the 42 day cells in grid order; listBgClick holds that cell's selection
	/// highlight at the same index.
	/// </summary>
	private List<Text>listTexts = new List<Text>();
	private List<GameObject>listBgClick = new List<GameObject>();
	
	/// <summary>
	/// Column headers; GetDays puts Sunday in the first column, so the first label heads Sunday.
	/// </summary>
	private string[] weekName = { "D", "S", "T", "Q", "Q", "S", "S" };
	
	private DateTime currentDate;
	/// <summary>
	/// Set by ClickItem; ValidateBtn highlights the cell whose date equals it.
	/// </summary>
	private DateTime dateClick;
	
	private int monthCounter = DateTime.Now.Month;
	private int yearCounter = DateTime.Now.Year;
	
	public GameObject arrowLeft;
	public GameObject arrowRight;
	
	public Color textWeek;
	public Color bgWeek;
	public Color textDay;
	public Color bgDay;
	public Color textDaySelect;
	public Color bgDaySelect;
	
	public Color dayPast;
	public Color daySunday;
	public Color dayToday;

	/// <summary>
	/// Invoked without a null check, so it must be set, as CalendarCore.Show does, before a day or
	/// cancel is clicked.
	/// </summary>
	public System.Action<DateTime> action;

	/// <summary>
	/// A second copy is destroyed at once. After the kept one is destroyed, Unity's bool test on it
	/// turns false, so a later copy can take over.
	/// </summary>
	void Awake ()
	{
		if (instance) {
			Object.DestroyImmediate(this.gameObject);
		} else {
			Object.DontDestroyOnLoad (this.gameObject);
			instance = this;
		}
	}
	
	void Start ()
	{
		GridLayoutGroup gr = grid.GetComponent<GridLayoutGroup>();
		Rect rect = grid.GetComponent<RectTransform>().rect;

		// Seven columns with six gaps, and seven rows (header plus six weeks). For example, a
		// 700-wide grid with spacing 10 gives (700 - 60) / 7 = 91, truncated to an int.
		int width = (int)((rect.width - gr.spacing.x * 6) / 7);
		int height = (int)((rect.height - gr.spacing.y * 6) / 7);

		gr.cellSize = new Vector2(width,height);

		currentDate = new DateTime (DateTime.Now.Year, DateTime.Now.Month, 1);		
		
		InitCalendar ();
		
		arrowLeft.GetComponent<Button>().onClick.AddListener(()=>{previousMonth();});
		arrowRight.GetComponent<Button>().onClick.AddListener(()=>{nextMonth();});
	}
	
	void InitCalendar ()
	{
		CreateItensInGrid ();
		
		ClearTexts ();
		
		currentDate = new DateTime (DateTime.Now.Year, DateTime.Now.Month, 1);
		monthCounter = currentDate.Month; 
		yearCounter = currentDate.Year;

		textHeader.text = GetMonthName (currentDate.Month) + " " + currentDate.Year;
		
		CreateCalendarList ();
	}
	
	void CreateItensInGrid ()
	{
		
		for (int i = 0; i < 7; i++) {
			GameObject clone = (GameObject)Instantiate (itemD, Vector3.zero, Quaternion.identity);
			clone.transform.SetParent (grid.transform);
			clone.transform.localScale = Vector3.one;
			clone.transform.localPosition = Vector3.zero;
			
			clone.GetComponent<Image>().color = bgWeek;
			
			clone.transform.FindChild ("BgClick").gameObject.SetActive (false);
			
			Text txt = clone.GetComponentInChildren<Text> ();
			txt.text = weekName [i];
			txt.color = textWeek;
		}
		
		for (int i=0; i<(7*6); i++) {
			GameObject clone = (GameObject)Instantiate (itemD, Vector3.zero, Quaternion.identity);
			clone.name = (i + 1).ToString ();
			clone.transform.SetParent (grid.transform);
			clone.GetComponent<Button>().onClick.AddListener (()=>ClickItem (clone));
			clone.transform.localScale = Vector3.one;
			clone.transform.localPosition = Vector3.zero;
			
			clone.GetComponent<Image>().color = bgDay;
			
			Text labelTxt = clone.transform.FindChild ("Text").GetComponent<Text> ();
			
			labelTxt.color = textDay;
			listTexts.Add (labelTxt);
			
			GameObject itemClick = clone.transform.FindChild ("BgClick").gameObject;
			itemClick.GetComponent<Image>().color = bgDaySelect;
			listBgClick.Add (itemClick);
		}
	}
	
	/// <summary>
	/// CreateCalendarList writes only the cells that hold a day of the month, so this must run
	/// first to clear the previous month's numbers and colours.
	/// </summary>
	void ClearTexts ()
	{
		for (int i=0; i<listTexts.Count; i++) {
			listTexts [i].color = textDay;
			listTexts [i].text = null; 
			listBgClick [i].SetActive (false);
		}
	}
	
	int GetDays (DayOfWeek day)
	{
		switch (day) {
		case DayOfWeek.Sunday:
			return 1;
		case DayOfWeek.Monday:
			return 2;
		case DayOfWeek.Tuesday:
			return 3;
		case DayOfWeek.Wednesday:
			return 4;
		case DayOfWeek.Thursday:
			return 5;
		case DayOfWeek.Friday:
			return 6;
		case DayOfWeek.Saturday:
			return 7;
		default:
			throw new Exception ("Unexpected DayOfWeek: " + day);
		}
	}
	
	string GetMonthName (int month)
	{
		switch (month) {
		case 1:
			return EvviRelLocale.Instance.Value["JANUARY"];
		case 2:
			return EvviRelLocale.Instance.Value["FEBRUARY"];
		case 3:
			return EvviRelLocale.Instance.Value["MARCH"];
		case 4:
			return EvviRelLocale.Instance.Value["APRIL"];
		case 5:
			return EvviRelLocale.Instance.Value["MAY"];
		case 6:
			return EvviRelLocale.Instance.Value["JUNE"];
		case 7:
			return EvviRelLocale.Instance.Value["JULY"];
		case 8:
			return EvviRelLocale.Instance.Value["AUGUST"];
		case 9:
			return EvviRelLocale.Instance.Value["SEPTEMBER"];
		case 10:
			return EvviRelLocale.Instance.Value["OCTOBER"];
		case 11:
			return EvviRelLocale.Instance.Value["NOVEMBER"];
		case 12:
			return EvviRelLocale.Instance.Value["DECEMBER"];
		default:
			throw new Exception ("Mes invalido");
		}
		
	}
	
	void CreateCalendarList ()
	{
		// The left arrow is hidden only while the real current month is shown, so paging back
		// stops there.
		if (yearCounter == DateTime.Now.Year) {
			if (monthCounter == DateTime.Now.Month) {
				arrowLeft.SetActive (false);
			} else {
				arrowLeft.SetActive (true);
			}	
		} else {
			arrowLeft.SetActive (true);
		}
		
		
		DateTime curDisplay = currentDate;
		// The weekday of the 1st picks the starting cell: if the 1st is a Wednesday, GetDays gives
		// 4, so day 1 lands at index 3 under the fourth header.
		int days = GetDays (curDisplay.DayOfWeek);
		
		int i = 0;
		if (days > 0) {
			i = days - 1;
		} else {	
			i = days;
		}
		
		// Fills one cell per day until AddDays crosses into the next month. A 31-day month
		// starting on Saturday ends at index 6 + 30 = 36, inside the 42 cells.
		while (curDisplay.Month == currentDate.Month) {
			ValidateBtn (listTexts [i], listBgClick [i], curDisplay);
			listTexts [i].text = curDisplay.Day.ToString ();
			curDisplay = curDisplay.AddDays (1);
			i++;
		}
	}
	
	/// <summary>
	/// Later checks override earlier ones: Sunday colour, then past days of the current month, then
	/// today, then the picked date over all.
	/// </summary>
	void ValidateBtn (Text label , GameObject bg , DateTime curDisplay)
	{
		if (curDisplay.Date.DayOfWeek.ToString () == "Sunday") {
			label.color = daySunday;
		}
		
		if (System.DateTime.Now.Year == curDisplay.Date.Year && System.DateTime.Now.Month == curDisplay.Date.Month) {
			if (curDisplay.Date.Day < System.DateTime.Now.Day) {
				label.color = dayPast;
			}
		}
		
		if (System.DateTime.Now.Date == curDisplay.Date) {
			
			label.color = dayToday;
			bg.SetActive (false);
		}
		
		if (dateClick.Date == curDisplay.Date) {
			label.color = textDaySelect;
			bg.SetActive (true);
		}
	}	
	
	/// <summary>
	/// From December, monthCounter reaches 13 and is wrapped to January of the next year before the
	/// DateTime is built, since month 13 would throw.
	/// </summary>
	public void nextMonth ()
	{
		monthCounter++;
		if (monthCounter > 12) {
			monthCounter = 1;
			yearCounter++;
		}
		textHeader.text = GetMonthName(monthCounter) + " " + yearCounter;
		ClearTexts ();
		currentDate = new DateTime (yearCounter, monthCounter, 1);
		CreateCalendarList ();
	}
	
	public void previousMonth ()
	{
		monthCounter--;
		if (monthCounter < 1) {
			monthCounter = 12;
			yearCounter--;
		}
		textHeader.text = GetMonthName(monthCounter) + " " + yearCounter;
		ClearTexts ();
		currentDate = new DateTime (yearCounter, monthCounter, 1);
		CreateCalendarList ();
	}
	
	public void ClickItem (GameObject go)
	{
        Text txt = go.transform.FindChild("Text").GetComponent<Text>();

		// The day comes from the cell's label, so cells left blank outside the month do nothing.
		if (txt.text != string.Empty) {
			int year = yearCounter;
			int month = monthCounter;
			int day = int.Parse (txt.text);
			
			// Days before today in the current month are refused, the same days ValidateBtn
			// colours as past.
			if (System.DateTime.Now.Year == year && System.DateTime.Now.Month == month) {
				if (day < System.DateTime.Now.Day) {	
					return;
				}
			}
				
			dateClick = new DateTime (year, month, day);
			
			Debug.Log(year + " "+ month + " "+day);
			
			ClearTexts();
			CreateCalendarList();

			//sucesso
			action(new DateTime(year,month,day));
			
			Close ();
		}
	}
	public void Close()
	{
		Destroy(transform.parent.gameObject);
	}
	
	/// <summary>
	/// Sends a fixed date built here through action in place of a picked one, then closes.
	/// </summary>
	public void ClickCancel()
	{
		DateTime d = new DateTime(2000,1,1);
		
		action(d);
		
		Close ();
	}
}
