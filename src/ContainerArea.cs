/*
 * Marks a spot that holds one cargo box. On Start it can hide the placeholder container and spawn
 * the goods prefab in its place, and two seconds later it can move the adjust trigger onto the
 * container, keeping only the container's yaw. SetFull records the box, hides the view and tells
 * parent objects or, in crane mode, posts a notification. Reset clears the spot again, but only in
 * crane mode.
 */
using UnityEngine;

public class ContainerArea : MonoBehaviour
{


    //---------------------------------------------
    public GameObject container;
    public GameObject goodsPrefab;



    DiscControl targetDisc;

    public CargoBox currentCargoBox;

    public bool autoAdd = true;
    public bool isEmpty = true;

    public bool sendMassage = true;

    public GameObject view;

    public bool usePreAdjust;
    public Transform adjustTrigger;

    public bool isCraneMode = false;

    void Start () {
		if (autoAdd)
        {
            ReplaceGoods();
            
        }
        if (usePreAdjust)
        {
            // Invoke finds the method by its name string, so renaming DoPreAdjust makes this call
            // silently do nothing.
            Invoke("DoPreAdjust",2);
        }
	}

    public void DoPreAdjust()
    {
        adjustTrigger.position = container.transform.position;
        adjustTrigger.eulerAngles = new Vector3(0, container.transform.eulerAngles.y, 0);
    }

    public void SetFull(CargoBox target)
    {
        this.isEmpty = false;

        this.currentCargoBox = target;
        if (this.view != null)
        {
            this.view.SetActive(false);
        }

        if (sendMassage)
        {
            gameObject.SendMessageUpwards("ContainOK");
        }
        

		if (isCraneMode)
		{
			NotificationCenter.DefaultCenter.PostNotification(this,"FreshAreaContainArea");
        }
    }

    public void Reset()
    {
        if (isCraneMode)
        {
            isEmpty = true;

            currentCargoBox = null;
            if (this.view != null)
            {
                this.view.SetActive(true);
            }
        }

    }


    public void ReplaceGoods()
    {
        container.SetActive(false);
        GameObject.Instantiate(goodsPrefab, container.transform.position, container.transform.rotation);
        
    }
}
