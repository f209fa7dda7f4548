/*
 * Groups six CraneLimitTrigger boxes around a box-shaped volume, places them from limitSize and
 * limitInterval, and uses their hit counts to zero any input component that would push toward a
 * side that is touching something. When inReverse is set, the forward/backward and left/right
 * references are swapped, so the same children serve a flipped orientation. Reset and
 * SearchChildLimitTrigger find the children by name and then read the size back from their
 * positions.
 */
using UnityEngine;

public class CraneLimitTriggerCombos : MonoBehaviour
{
    public CraneLimitTrigger forward;
    public CraneLimitTrigger backward;
    public CraneLimitTrigger left;
    public CraneLimitTrigger right;
    public CraneLimitTrigger up;
    public CraneLimitTrigger down;
    public Vector3 limitSize;
    public bool inReverse = false;
    /// <summary>
    /// limitInterval.x is the gap from a face of the volume to the center of the box on that side;
    /// limitInterval.y is the thickness of each box.
    /// </summary>
    public Vector2 limitInterval = new Vector2(0.1f, 0.1f);

    /// <summary>
    /// Clears the six lists directly, so all six references must be assigned;
    /// ClearTriggerColliderList is the variant that skips empty slots.
    /// </summary>
    public void ResetTrigger()
    {
        forward.colliderList.Clear();
        backward.colliderList.Clear();
        left.colliderList.Clear();
        right.colliderList.Clear();
        up.colliderList.Clear();
        down.colliderList.Clear();
    }

    [ContextMenu("SetTriggerCombosSize")]
    public void SetTriggerCombosSize()
    {
        // The layout must go to the real Forward, Backward, Left and Right children, so the
        // references are unswapped first and the earlier reversal is restored afterwards.
        // Otherwise a reversed state would place the forward position on the Backward child.
        bool flag_inverse = inReverse;
        
        SetInverDiretion(false);

        // With limitSize.z = 4 and limitInterval.x = 0.1, the forward box sits at z = 2.1 and the
        // backward box at z = -2.1.
        forward.transform.localPosition = new Vector3(0, 0, limitSize.z / 2 + limitInterval.x);
        backward.transform.localPosition = new Vector3(0, 0, -(limitSize.z / 2 + limitInterval.x));
        left.transform.localPosition = new Vector3(-(limitSize.x / 2 + limitInterval.x), 0, 0);
        right.transform.localPosition = new Vector3(limitSize.x / 2 + limitInterval.x, 0, 0);
        up.transform.localPosition = new Vector3(0, limitSize.y / 2 + limitInterval.x, 0);
        down.transform.localPosition = new Vector3(0, -(limitSize.y / 2 + limitInterval.x), 0);

        // Each box spans the whole face it guards and is limitInterval.y thick along that face's
        // axis.
        forward.transform.localScale = new Vector3(limitSize.x, limitSize.y, limitInterval.y);
        backward.transform.localScale = new Vector3(limitSize.x, limitSize.y, limitInterval.y);
        left.transform.localScale = new Vector3(limitInterval.y, limitSize.y, limitSize.z);
        right.transform.localScale = new Vector3(limitInterval.y, limitSize.y, limitSize.z);
        up.transform.localScale = new Vector3(limitSize.x, limitInterval.y, limitSize.z);
        down.transform.localScale = new Vector3(limitSize.x, limitInterval.y, limitSize.z);
        
        
        SetInverDiretion(flag_inverse);
    }

    [ContextMenu("GetTriggerCombosSize")]
    public void GetTriggerCombosSize()
    {
        // Reverses SetTriggerCombosSize: a right box at x = 2.1 with a 0.1 gap gives (2.1 - 0.1) *
        // 2 = 4. Abs keeps the result correct even when the references are swapped.
        limitSize.x = (Mathf.Abs(right.transform.localPosition.x) - limitInterval.x) * 2;
        limitSize.y = (Mathf.Abs(up.transform.localPosition.y) - limitInterval.x) * 2;
        limitSize.z = (Mathf.Abs(forward.transform.localPosition.z) - limitInterval.x) * 2;
    }

    /// <summary>
    /// Unity's editor Reset callback; it wires the six children automatically.
    /// </summary>
    public void Reset()
    {
        SearchChildLimitTrigger();
    }

    [ContextMenu("SearchChildLimitTrigger")]
    public void SearchChildLimitTrigger()
    {
        // Names must match exactly; a missing child leaves null, and GetTriggerCombosSize then
        // needs right, up and forward to be present.
        forward = FindLimitTrigger("Forward");
        backward = FindLimitTrigger("Backward");
        left = FindLimitTrigger("Left");
        right = FindLimitTrigger("Right");
        up = FindLimitTrigger("Up");
        down = FindLimitTrigger("Down");

        GetTriggerCombosSize();
    }

    /// <summary>
    /// Swaps only when the flag changes, so calling it again with the same value does nothing; up
    /// and down are never swapped.
    /// </summary>
    public void SetInverDiretion(bool flag)
    {
        if (inReverse != flag)
        {
            inReverse = flag;
            CraneLimitTrigger temp = forward;
            forward = backward;
            backward = temp;
            temp = left;
            left = right;
            right = temp;
        }
    }

    public CraneLimitTrigger FindLimitTrigger(string childName)
    {
        CraneLimitTrigger result = null;
        // A plain name with no slashes is looked up among this transform's children.
        Transform tempTrans = transform.FindChild(childName);
        if(tempTrans!= null)
        {
            result = tempTrans.GetComponent<CraneLimitTrigger>();
        }
        return result;
    }

    /// <summary>
    /// Blocks negative Y when forward or down is hit, positive Y when backward or up is hit,
    /// negative X when left is hit and positive X when right is hit. Returns true if any component
    /// was zeroed. For example, (0.5, -1) with forward hit becomes (0.5, 0) and returns true. Empty
    /// slots are ignored, and each hitCount read also prunes that trigger's list.
    /// </summary>
    public bool ClampBodyRotationInput(ref Vector2 bodyRotationInput)
    {
        float inputX = bodyRotationInput.x;
        float inputY = bodyRotationInput.y;
        bool flag = false;
        if (forward != null && 
            forward.hitCount > 0 &&
            inputY < 0)
        {
            inputY = 0;
            flag = true;
        }

        if (backward != null &&
            backward.hitCount > 0 &&
            inputY > 0)
        {
            inputY = 0;
            flag = true;
        }

        if (left != null &&
            left.hitCount > 0 &&
            inputX < 0)
        {
            inputX = 0;
            flag = true;
        }

        if (right != null &&
            right.hitCount > 0 &&
            inputX > 0)
        {
            inputX = 0;
            flag = true;
        }
        if (up != null &&
            up.hitCount > 0 &&
            inputY >0)
        {
            inputY = 0;
            flag = true;
        }
        if (down != null &&
            down.hitCount > 0 &&
            inputY < 0)
        {
            inputY = 0;
            flag = true;
        }

        bodyRotationInput.x = inputX;
        bodyRotationInput.y = inputY;
        return flag;
    }

    /// <summary>
    /// For stretch input, forward blocks positive X and backward blocks negative X; up blocks
    /// positive X and negative Y; down blocks negative X and positive Y. Returns true if anything
    /// was zeroed.
    /// </summary>
    public bool ClampStretchInput(ref Vector2 stretchInput)
    {
        float inputX = stretchInput.x;
        float inputY = stretchInput.y;
        bool flag = false;
        if (forward != null &&
            forward.hitCount > 0 &&
            inputX > 0)
        {
            inputX = 0;
            flag = true;
        }

        if (backward != null &&
            backward.hitCount > 0 &&
            inputX < 0)
        {
            inputX = 0;
            flag = true;
        }

        if (left != null &&
            left.hitCount > 0)
        {
        }

        if (right != null &&
            right.hitCount > 0)
        {
        }
        if (up != null &&
            up.hitCount > 0)
        {
            // With up hit, an input of (1, -0.5) becomes (0, 0); an input of (-1, 0.5) passes
            // through unchanged.
            if (inputX > 0)
            {
                inputX = 0;
                flag = true;
            }
            if (inputY < 0)
            {
                inputY = 0;
                flag = true;
            }
        }
        if (down != null &&
            down.hitCount > 0)
        {
            if (inputX < 0)
            {
                inputX = 0;
                flag = true;
            }
            if (inputY > 0)
            {
                inputY = 0;
                flag = true;
            }
        }

        stretchInput.x = inputX;
        stretchInput.y = inputY;
        return flag;
    }

    /// <summary>
    /// The same as ResetTrigger, but tolerant of unassigned slots.
    /// </summary>
    public void ClearTriggerColliderList()
    {
        ClearLimitTrigger(forward);
        ClearLimitTrigger(backward);
        ClearLimitTrigger(left);
        ClearLimitTrigger(right);
        ClearLimitTrigger(up);
        ClearLimitTrigger(down);
    }

    /// <summary>
    /// True if any side has a hit. After the first hit the remaining sides are not read, so their
    /// lists are not pruned on that call. All six references must be assigned.
    /// </summary>
    public bool LimitFlag()
    {
        bool result = false;
        if (forward.hitCount > 0)
        {
            result = true;
        }
        if (!result)
        {
            if (backward.hitCount > 0)
            {
                result = true;
            }
        }
        if (!result)
        {
            if (left.hitCount > 0)
            {
                result = true;
            }
        }
        if (!result)
        {
            if (right.hitCount > 0)
            {
                result = true;
            }
        }
        if (!result)
        {
            if (up.hitCount > 0)
            {
                result = true;
            }
        }
        if (!result)
        {
            if (down.hitCount > 0)
            {
                result = true;
            }
        }
        return result;
    }

    public void ClearLimitTrigger(CraneLimitTrigger targetTrigger)
    {
        if(targetTrigger!=null)
        {
            targetTrigger.colliderList.Clear();
        }
    }

    /// <summary>
    /// Single-side helpers that clear only the up or only the down list.
    /// </summary>
    public void ClearLimitTriggerUp()
    {
        ClearLimitTrigger(up);
    }
    public void ClearLimitTriggerDown()
    {
        ClearLimitTrigger(down);
    }
}
