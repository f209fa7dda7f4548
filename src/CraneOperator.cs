/*
 * Mirrors crane input onto an operator rig. While the crane can be controlled, Update copies its
 * rotation and stretch inputs and hides the animated operator object; otherwise it zeroes the
 * copies and shows that object again. Every frame, two handler transforms are also tilted by
 * handlerAngle times the crane's current input. If nothing is assigned in the inspector, Start
 * looks up the crane from the parents and the animator from this object.
 */
using UnityEngine;

class CraneOperator : MonoBehaviour
{
    public CraneControl targetCrane;
    public Vector2 craneRotationInput;
    public Vector2 handerStretchInput;
    public Transform rotationHandler;
    public Vector3 rotationHandlerTargetRotation;
    public Transform stretchHandler;
    public Vector3 stretchHandlerTargetRotation;
    public float handlerAngle;
    public AnimatorIKControl craneOperatorAnimator;
    void Start()
    {
        if (targetCrane == null)
        {
            // GetComponentInParent also checks this GameObject itself before it walks up the
            // parents.
            targetCrane = this.gameObject.GetComponentInParent<CraneControl>();
        }
        if (craneOperatorAnimator == null)
        {
            craneOperatorAnimator = this.gameObject.GetComponent<AnimatorIKControl>();
        }
    }

    void Update()
    {
        if (targetCrane != null &&
            targetCrane.canControl)
        {
            craneRotationInput = targetCrane.craneRotationInput;
            handerStretchInput = targetCrane.handerStretchInput;
            if (craneOperatorAnimator != null)
            {
                // SetActive is called every frame, in both branches, whether or not the state has
                // changed.
                craneOperatorAnimator.gameObject.SetActive(false);
            }
        }
        else
        {
            craneRotationInput = Vector2.zero;
            handerStretchInput = Vector2.zero;
            if (craneOperatorAnimator != null)
            {
                craneOperatorAnimator.gameObject.SetActive(true);
            }
        }
        
        if(rotationHandler != null)
        {
            // Reads the crane's live input rather than the copied fields, so the handlers move
            // even when canControl is false; targetCrane must be set whenever a handler is. With
            // handlerAngle 20 and input x 0.5, the handler tilts 10 degrees about local X; input y
            // drives Z, and Y keeps its inspector value.
            rotationHandlerTargetRotation.x = handlerAngle * targetCrane.craneRotationInput.x;
            rotationHandlerTargetRotation.z = handlerAngle * targetCrane.craneRotationInput.y;
            rotationHandler.localRotation = Quaternion.Euler(rotationHandlerTargetRotation);
        }
        if(stretchHandler != null)
        {
            stretchHandlerTargetRotation.x = handlerAngle * targetCrane.handerStretchInput.x;
            stretchHandlerTargetRotation.z = handlerAngle * targetCrane.handerStretchInput.y;
            stretchHandler.localRotation = Quaternion.Euler(stretchHandlerTargetRotation);
        }
    }
}
