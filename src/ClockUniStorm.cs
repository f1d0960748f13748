/*
 * Shows the weather component's clock, date, weather and temperature in four UI Text fields, and
 * lets callers force a weather type. Start finds a scene object by name and caches its weather
 * component, logging an error if either is missing. Update and changeWeather both read and write
 * that cached component, so Start has to run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockUniStorm : MonoBehaviour {
	/// <summary>
	/// The order of these values is not used as a code; changeWeather maps each value to its own
	/// forecaster number.
	/// </summary>
	public enum weatherType {Foggy, LightRain, LightSnow, ThunderStorm, SnowStorm, PartlyCloudy, MostlyClearWithDust, Sunny, LightningBugs, MostlyCloudy, HeavyRainNoThunder, FallingLeaves};
	private UniStormMobileWeatherSystem_C uniStormSystem;
	private GameObject uniStormObject;
	public bool use12hourclock;
	public Text ClockText;
	public Text DateText;
	public Text WeatherText;
	public Text TempText;
	// Use this for initialization
	void Start () {
		if(GameObject.Find("UniStormSystemEditor"))
		{
			uniStormObject = GameObject.Find("UniStormSystemEditor");
		}
		else
		{
			Debug.LogError("Null");
		}
		
		if(uniStormObject.GetComponent<UniStormMobileWeatherSystem_C>())
		{
			uniStormSystem = uniStormObject.GetComponent<UniStormMobileWeatherSystem_C>();
		}
		else
		{
			Debug.LogError("weather null");
		}
		
		
	}
	

	/// <summary>
	/// Each case writes a forecaster code, and some also set the temperature or the month counter.
	/// InstantWeather then applies the change at once. Cases that set no temperature leave the
	/// current one in place.
	/// </summary>
	public void changeWeather(weatherType weatherName)
	{
		switch (weatherName)
		{
		case weatherType.Foggy:
			uniStormSystem.weatherForecaster = 1;
			break;
			
		case weatherType.LightRain:
			uniStormSystem.temperature = 55;
			uniStormSystem.weatherForecaster = 2;
			break;
			
		case weatherType.LightSnow:
			uniStormSystem.temperature = 20;
			uniStormSystem.weatherForecaster = 2;
			break;
			
		case weatherType.ThunderStorm:
			uniStormSystem.temperature = 55;
			uniStormSystem.weatherForecaster = 3;
			break;
			
		case weatherType.SnowStorm:
			uniStormSystem.temperature = 20;
			uniStormSystem.weatherForecaster = 3;
			break;
			
		case weatherType.PartlyCloudy:
			uniStormSystem.weatherForecaster = 4;
			break;
			
		case weatherType.MostlyClearWithDust:
			uniStormSystem.weatherForecaster = 7;
			break;
			
		case weatherType.Sunny:
			uniStormSystem.weatherForecaster = 8;
			break;
			
		case weatherType.LightningBugs:
			uniStormSystem.temperature = 80;
			uniStormSystem.weatherForecaster = 10;
			break;
			
		case weatherType.MostlyCloudy:
			uniStormSystem.weatherForecaster = 11;
			break;
			
		case weatherType.HeavyRainNoThunder:
			uniStormSystem.weatherForecaster = 12;
			break;
			
		case weatherType.FallingLeaves:
			uniStormSystem.monthCounter = 8;
			uniStormSystem.weatherForecaster = 13;
			break;
		}
		
		uniStormSystem.InstantWeather();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// In 24-hour form the hour is unpadded and the minutes are padded to two digits, so hour 9
		// minute 5 shows Current Time:9:05.
		if(!use12hourclock)
		{
			ClockText.text = "Current Time:" + uniStormSystem.hourCounter.ToString() + ":" + uniStormSystem.minuteCounter.ToString("00");
			changeWeather(weatherType.HeavyRainNoThunder);
		}
			
		if (use12hourclock)
		{
			// Hours 0 to 11 are AM and 12 to 23 PM; 0 and 12 show as 12, so 15 shows as 3 PM.
			if(uniStormSystem.hourCounter < 12)
			{
				ClockText.text = "Current Time:" + (uniStormSystem.hourCounter == 0 ? 12 : uniStormSystem.hourCounter).ToString() + ":" + uniStormSystem.minuteCounter.ToString("00") + " AM";
			}
				
			if(uniStormSystem.hourCounter >= 12)
			{
				ClockText.text = "Current Time:" + (uniStormSystem.hourCounter == 12 ? 12 : uniStormSystem.hourCounter-12).ToString() + ":" + uniStormSystem.minuteCounter.ToString("00") + " PM";
			}
		}

		// The date is written month/day/year, with each counter unpadded.
		DateText.text = "Date:" + uniStormSystem.monthCounter.ToString() + "/" + uniStormSystem.dayCounter.ToString() + "/" + uniStormSystem.yearCounter.ToString();

		WeatherText.text = "Current Weather:" + uniStormSystem.weatherString.ToString();

		// The degree sign is appended with no unit letter.
		TempText.text = "Current Temperature:" + uniStormSystem.temperature.ToString() + "°";
	}
}
