/*
 * Serializable record of four colors, a light value and a rain flag.
 */
using UnityEngine;

[System.Serializable]
public class WeatherData {
    public Color skyBoxColor;
    public Color skyColor;
    public Color waterColor;
    public Color lightColor;

    public float lightValue;

    public bool rain;
}
