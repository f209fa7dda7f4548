using UnityEngine;

/// <summary>
/// Applies the chosen weather preset at start: light, sky, ambient and water colours, and rain.
/// </summary>
public class SceneChanger : MonoBehaviour
{
    public WeatherData[] weathers;
    public int nowWeaher;
    public GameObject rain;
    public Light sun;
    public Material skyBox;
    public Material water;

    void Start()
    {
        WeatherData data = weathers[nowWeaher];
        sun.color = data.lightColor;
        sun.intensity = data.lightValue;
        skyBox.color = data.skyBoxColor;
        RenderSettings.ambientSkyColor = data.skyColor;
        water.color = data.waterColor;
        rain.SetActive(data.rain);
    }
}
