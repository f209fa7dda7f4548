using UnityEngine;

namespace JointItems
{
    /// <summary>
    /// Moves each step's item to its value, one step after another, then calls back.
    /// </summary>
    public class JointItemSequenceAction : MonoBehaviour
    {
        public JointItemAction[] steps;
        public bool inSequenceActionState;

        int stepIndex;
        System.Action doneAction;

        public void BeginSequenceAction(System.Action done)
        {
            doneAction = done;
            stepIndex = 0;
            inSequenceActionState = true;
            StartStep();
        }

        void Update()
        {
            // A step whose item is already there passes on in the same frame.
            while (inSequenceActionState && !steps[stepIndex].item.InActionState())
            {
                stepIndex++;
                StartStep();
            }
        }

        void StartStep()
        {
            if (steps == null || stepIndex >= steps.Length)
            {
                Finish();
                return;
            }
            JointItemAction step = steps[stepIndex];
            step.item.SetActionDirection(1, step.value);
        }

        void Finish()
        {
            inSequenceActionState = false;
            System.Action callback = doneAction;
            doneAction = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
