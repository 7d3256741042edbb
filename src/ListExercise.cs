/*
 * Fills a grid with one row for each text key and one for each image path of each exercise entry,
 * then adds a blank row and hides the loading object. Rows are tracked in items so that Clear can
 * destroy them. Set clears the grid and restarts the build, and RefreshList stops any running
 * build first. Images load asynchronously one at a time, so the rows appear progressively.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ListExercise : MonoBehaviour
{
	public GameObject itemBarText;
    public GameObject itemBarImage;

    List<GameObject> items;

    public GameObject grid;

	List<ExerciseInfo> listExerciseInfo = new List<ExerciseInfo>();

    public GameObject load;

    void Awake()
    {
        items = new List<GameObject>();
    }

    public void Set(List<ExerciseInfo> listExerciseInfo)
    {
        Clear();
        this.listExerciseInfo = listExerciseInfo;

        RefreshList();
    }

    public void RefreshList()
    {
		// A build still waiting on an image would go on adding its rows after the new ones.
		StopAllCoroutines();
		StartCoroutine(GenerateItems());
	}

	public IEnumerator GenerateItems()
    {
		Clear();
        for (int i = 0; i < listExerciseInfo.Count; i++)
        {
            if (listExerciseInfo[i].keyText1 != string.Empty && listExerciseInfo[i].keyText1 != null)
            {
                GameObject localItem = (GameObject)Instantiate(itemBarText, Vector3.zero, Quaternion.identity);
                localItem.transform.SetParent(grid.transform);
                // The key is looked up through K2Locale, and each "|" in the result becomes a line
                // break.
                string text = GalneRix.Core.K2Locale.Instance.Value[listExerciseInfo[i].keyText1];
                localItem.GetComponent<Text>().text = text.Replace("|", "\n"); ;
                localItem.transform.localScale = Vector3.one;
                localItem.transform.localPosition = Vector3.zero;
                items.Add(localItem);
            }
            if (listExerciseInfo[i].imagePath != string.Empty && listExerciseInfo[i].imagePath != null)
            {
                GameObject localItem = (GameObject)Instantiate(itemBarImage, Vector3.zero, Quaternion.identity);
                localItem.transform.SetParent(grid.transform);
                localItem.transform.localScale = Vector3.one;
                localItem.transform.localPosition = Vector3.zero;
                items.Add(localItem);

                // The row is already in the grid while its texture loads, and Clear removes it.
                ResourceRequest request = Resources.LoadAsync(listExerciseInfo[i].imagePath, typeof(Texture2D));
                yield return request;
                Texture2D t2d = request.asset as Texture2D;

                float tw = t2d.width;
                float th = t2d.height;
                float neww = this.gameObject.GetComponent<RectTransform>().rect.width;
                Debug.Log(neww+" * "+th+ " / "+ tw);

                RawImage ri = localItem.GetComponent<RawImage>();
                ri.texture = t2d;
                VerticalLayoutGroup veg = localItem.GetComponent<VerticalLayoutGroup>();
                // Row height comes from the texture's aspect ratio scaled to this object's width
                // and is applied as bottom padding. Example: a width of 600 with a 1000x500
                // texture gives 300.
                float newh = neww * th / tw;
                veg.padding.bottom = (int) newh;
            }

        }
        // Once the loop finishes, a blank text row is added after the entries, even when there are
        // none.
        GameObject localItem2 = (GameObject)Instantiate(itemBarText, Vector3.zero, Quaternion.identity);
        localItem2.transform.SetParent(grid.transform);
        localItem2.GetComponent<Text>().text = string.Empty;


        localItem2.transform.localScale = Vector3.one;
        localItem2.transform.localPosition = Vector3.zero;
        items.Add(localItem2);

        yield return new WaitForEndOfFrame();
        // The load indicator is hidden only when a build completes. A stopped build leaves it as
        // it was.
        load.SetActive(false);
    }

    public void Clear()
    {
        if (items != null)
        { // Clears local list
            items.ForEach((GameObject go) =>
            {
                Destroy(go);
            });
            items.Clear();
        }

    }
}
