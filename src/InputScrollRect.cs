/*
 * Enables and focuses an InputField on click, and disables it when editing ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputScrollRect : MonoBehaviour 
{
    public void ClickInput(InputField inf)
    {
        inf.enabled = true;
        inf.Select();
    }

	public void EndInput(InputField inf)
	{
		inf.enabled = false;
	}
}
