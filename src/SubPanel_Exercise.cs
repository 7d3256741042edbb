/*
 * Passes the exercise list to the ListExercise component, which rebuilds its rows, and scrolls the
 * view back to the top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubPanel_Exercise : MonoBehaviour
{
    public GameObject listExercise;
    public ScrollRect scrollRect;

    public void Set(List<ExerciseInfo> listExerciseInfo)
    {
        listExercise.GetComponent<ListExercise>().Set(listExerciseInfo);
        scrollRect.verticalNormalizedPosition = 1;
    }
}
