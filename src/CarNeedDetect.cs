using UnityEngine;
using GameDataEditor;

public class CarNeedDetect : EasyPrefabExData {
	public CarNeedDetect()
	{
	
	}
	public bool needCar=false;
	public string CarName = string.Empty;

	public bool needPaint=false;
	public int paintId=1;

	public bool needWheel=false;
	public int wheelId=1;

	public bool needFullLevel=false;

	public int missionId = 2;

	void Start()
	{
		// Checked once, two seconds after start, never again.
		Invoke ("Detect", 2);
	}
	void Detect()
	{
		GDECarData carData;
		// If no data exists for the current car, carData stays null and the paint, wheel and
		// level checks would throw.
		Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowcar, out carData);

		// Every enabled requirement must hold; with none enabled the mission always completes.
		bool detect = true;
		if (needCar) {
			if(Main.Sington().GetUserData().nowcar!=CarName)
			{
				detect = false;
			}
		}
		if (needPaint) {
			// Matched at the key's end, so paintId 1 does not match "Paint10".
			if(!carData.nowpaint.Key.EndsWith("Paint"+paintId))
			{
				detect = false;
			}
		}
		if (needWheel) {
			if(!carData.nowwheel.Key.EndsWith("Wheel"+wheelId))
			{
				detect = false;
			}
		}
		if (needFullLevel) {
			// Full level means exactly 5.
			if(carData.nowLevel!=5)
			{
				detect=false;
			}
		}
		if (detect) {
			CarParkGameRule.single.CompleteInGameMission(missionId);
		}
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (needCar, "needCar");
		RegisterValue (CarName, "CarName");
		RegisterValue (needPaint, "needPaint");
		RegisterValue (paintId, "paintId");
		RegisterValue (needWheel, "needWheel");
		RegisterValue (wheelId, "wheelId");
		RegisterValue (needFullLevel, "needFullLevel");
		RegisterValue (missionId, "missionId");
	}
}
