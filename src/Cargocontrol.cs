/*
 * Holds a cargo's trigger combos, a type number and its size, exposing the size's z as length and
 * y as height.
 */
using UnityEngine;

public class Cargocontrol : MonoBehaviour
{
	public CraneLimitTriggerCombos triggerCombos;
	public int cargoType;
	[SerializeField]
	public Vector3 cargoSize = Vector3.zero;
	public float length
	{
		get
		{
            
				return this.cargoSize.z;
            
		}
	}
	public float height
	{
		get
		{
				return this.cargoSize.y;
			
		}
	}
}
