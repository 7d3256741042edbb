using UnityEngine;

/// <summary>
/// A piece on the tactics board; its drag entry moves it to the pointer.
/// </summary>
public class DragPlayer : MonoBehaviour
{
    public void SetPosition(Position position)
    {
        transform.localPosition = position.v3;
    }

    public void OnDrag()
    {
        transform.position = Input.mousePosition;
    }
}
