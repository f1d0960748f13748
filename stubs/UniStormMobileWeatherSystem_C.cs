// Stand-in for the UniStorm mobile sky and weather renderer: only the clock counters and weather
// fields ClockUniStorm reads and writes; it renders nothing and does not advance time itself.
using UnityEngine;

public class UniStormMobileWeatherSystem_C : MonoBehaviour
{
	public int hourCounter;
	public int minuteCounter;
	public int dayCounter;
	public int monthCounter;
	public int yearCounter;
	public int temperature;
	public int weatherForecaster;
	public string weatherString = "";

	/// <summary>Applies the forecaster code to the weather at once.</summary>
	public void InstantWeather()
	{
		switch (weatherForecaster)
		{
		case 1: weatherString = "Foggy"; break;
		case 2: weatherString = "Light Rain"; break;
		case 3: weatherString = "Thunder Storm"; break;
		case 4: weatherString = "Partly Cloudy"; break;
		case 7: weatherString = "Mostly Clear"; break;
		case 8: weatherString = "Sunny"; break;
		case 10: weatherString = "Lightning Bugs"; break;
		case 11: weatherString = "Mostly Cloudy"; break;
		case 12: weatherString = "Heavy Rain"; break;
		case 13: weatherString = "Falling Leaves"; break;
		}
	}
}
