/*
 * Fills a share card layout with two teams' names and scores, the place, date and time, and each
 * team's logo or tinted T-shirt, so the card can be rendered and captured; callers set these
 * fields before the capture.
 */
using UnityEngine;
using UnityEngine.UI;
using GalneRix.Core;

public class CanvasShare : MonoBehaviour
{
	public Text 	teamA;
	public Text 	teamB;
	public Text 	scoreA;
	public Text 	scoreB;
	public Text 	textPlace;
	public Text 	textData;
	public Text 	textTime;

	public RawImage rawImageA;
	public RawImage rawImageB;
	public Image	tShirtA;
	public Image	tShirtB;
	public Image	tShirtAcolor;
	public Image	tShirtBcolor;

	public void	SetTeams(string teamA, string scoreA, string teamB, string scoreB)
	{
		this.teamA.text		= teamA;
		this.teamB.text		= teamB;
		this.scoreA.text	= scoreA;
		this.scoreB.text	= scoreB;
	}
	public void	SetPlace(string textPlace, string textData, string textTime)
	{
		this.textPlace.text	= textPlace;
		this.textData.text	= textData;
		this.textTime.text	= textTime;
	}
	/// <summary>
	/// isTeamA picks side A or B, and the two branches are otherwise the same. The color always
	/// tints the raw image. With a logo, its texture is copied and the image is passed with 212 and
	/// 200 to GameManager.instance.ResizeFullArea, hiding the T-shirt. Without one, the raw image
	/// is hidden and the shown T-shirt takes the color.
	/// </summary>
	public void	SetTeamLogo(bool isTeamA, Color color, RawImage ri = null)
	{
		if (isTeamA)
		{
			rawImageA.color = color;
			if (ri != null)
			{
				rawImageA.gameObject.SetActive(true);
				rawImageA.texture = ri.texture;
				GameManager.instance.ResizeFullArea(rawImageA.gameObject, 212, 200);
				tShirtA.gameObject.SetActive(false);
			}
			else
			{
				rawImageA.gameObject.SetActive(false);
				tShirtA.gameObject.SetActive(true);
				tShirtAcolor.color = color;
			}
		}
		else
		{
			rawImageB.color = color;
			if (ri != null)
			{
				rawImageB.gameObject.SetActive(true);
				rawImageB.texture = ri.texture;
				GameManager.instance.ResizeFullArea(rawImageB.gameObject, 212, 200);
				tShirtB.gameObject.SetActive(false);
			}
			else
			{
				rawImageB.gameObject.SetActive(false);
				tShirtB.gameObject.SetActive(true);
				tShirtBcolor.color = color;
			}
		}
	}
}
