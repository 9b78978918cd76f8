using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets the user drag this UI object to a new place among its siblings. A press while hovered locks
/// the scroll view and records the start position. While the button stays down, moving past a
/// neighbour's size shifts the sibling index by one and restarts the measurement. Any release
/// unlocks scrolling and clears the start position; only the left and bottom directions have
/// handling.
/// </summary>
public class SiblingChanger : MonoBehaviourCustom
{
    public Direction direction;
    public Special spacial;
    bool mouseOver;
    Vector2 startPos;
    public ScrollRect lockScroll;
    /// <summary>
    /// Number of trailing children this object may not move into.
    /// </summary>
    public int lastLimit;

    void Start()
    {
        if (spacial.ToString() == "editor")
        {
            // Only in editor mode is the scroll view taken from four parents up; otherwise
            // lockScroll keeps its inspector value.
            lockScroll = transform.parent.parent.parent.parent.GetComponent<ScrollRect>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mouseOver && Input.GetMouseButtonDown(0))
        {
            TryAction(() =>
            {
                lockScroll.vertical = false;
                lockScroll.horizontal = false;

            });
            startPos = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0) && startPos != Vector2.zero)
        {
            // Vector2.zero in startPos marks no drag, so this branch keeps running after the
            // pointer leaves this object, until release.
            switch (direction.ToString())
            {
                case "left":
                    {
                        // A side whose neighbour size is not read stays infinite, so no drag
                        // distance triggers a move that way.
                        float leftObjWidth = float.PositiveInfinity;
                        float rightObjWidth = float.PositiveInfinity;
                        TryAction(() =>
                        {
                            leftObjWidth = transform.parent.GetChild(transform.GetSiblingIndex() + 1).GetComponent<RectTransform>().sizeDelta.x;
                        });
                        TryAction(() =>
                        {
                            rightObjWidth = transform.parent.GetChild(transform.GetSiblingIndex() - 1).GetComponent<RectTransform>().sizeDelta.x;
                        });
                        // Dragging right by more than the next sibling's width moves this object
                        // one place later. With 5 children and lastLimit 1, index 3 cannot move,
                        // since 4 < 4 fails.
                        if (Input.mousePosition.x - startPos.x > leftObjWidth && transform.GetSiblingIndex() + 1 < transform.parent.childCount - lastLimit)
                        {
                            transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
                            // Restarting from the current position means each further step needs a
                            // full neighbour's width of travel.
                            startPos = Input.mousePosition;
                        }
                        if (startPos.x - Input.mousePosition.x > rightObjWidth && transform.GetSiblingIndex() > 0)
                        {
                            transform.SetSiblingIndex(transform.GetSiblingIndex() - 1);
                            startPos = Input.mousePosition;
                        }
                        break;
                    }
                case "bottom":
                    {
                        float topObjWidth = float.PositiveInfinity;
                        float bottomObjWidth = float.PositiveInfinity;
                        TryAction(() =>
                        {
                            // Both values hold sizeDelta.y; screen y grows upward, so dragging
                            // down past the next sibling's height moves this object later.
                            bottomObjWidth = transform.parent.GetChild(transform.GetSiblingIndex() + 1).GetComponent<RectTransform>().sizeDelta.y;
                        });
                        TryAction(() =>
                        {
                            topObjWidth = transform.parent.GetChild(transform.GetSiblingIndex() - 1).GetComponent<RectTransform>().sizeDelta.y;
                        });
                        Debug.Log(gameObject.name);
                        if (startPos.y - Input.mousePosition.y > bottomObjWidth && transform.GetSiblingIndex() + 1 < transform.parent.childCount - lastLimit)
                        {
                            transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
                            startPos = Input.mousePosition;
                        }
                        if (Input.mousePosition.y - startPos.y > topObjWidth && transform.GetSiblingIndex() > 0)
                        {
                            transform.SetSiblingIndex(transform.GetSiblingIndex() - 1);
                            startPos = Input.mousePosition;
                        }
                        break;
                    }
            }
        }
        // Runs on any release, whatever was pressed, and re-enables both scroll axes.
        if (Input.GetMouseButtonUp(0))
        {
            TryAction(() =>
            {
                lockScroll.vertical = true;
                lockScroll.horizontal = true;
            });
            startPos = Vector2.zero;
        }
    }
    public void OnMouseEnter()
    {
        mouseOver = true;
    }
    public void OnMouseExit()
    {
        mouseOver = false;
    }

    /// <summary>
    /// The right and top values have no case in Update, so those settings never move the object.
    /// </summary>
    public enum Direction
    {
        left,
        right,
        top,
        bottom
    }

    public enum Special
    {
        editor
    }
}
