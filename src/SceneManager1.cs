/*
 * Reskins the level for a season chosen in PlayerPrefs. It swaps textures on six materials, sets
 * the skybox and directional light, and plays snow particles only for the daytime snow look. Start
 * maps the stored GPSeason string to an index in the six-entry season table and calls
 * changeSeason. Update lets keys 1 and 2 step backward and forward through the same table.
 * Assigning mainTexture changes the material itself, so every renderer using that material changes
 * at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManager1 : MonoBehaviour 
{
	/// <summary>
	/// Six looks in fixed order, day then dusk for spring, snow and autumn. changeSeason matches on
	/// these exact strings, so renaming an entry makes that index do nothing but stop the snow.
	/// </summary>
	string[] season;
	/// <summary>
	/// Used only by the number-key stepping in Update. It starts at 0 and is not set from the
	/// season Start picked, so the first press of key 2 always gives index 1, spring_dusk.
	/// </summary>
	int index = 0;

	string mySeason;

	public Material ground;
	public Material trees;
	public Material ground_rocks;
	public Material side_rocks;
	public Material water_rocks;
	public Material flowers;

	public Texture2D spring_Ground;
	public Texture2D spring_Trees;
	public Texture2D spring_ground_rocks;
	public Texture2D spring_side_rocks;
	public Texture2D spring_water_rocks;
	public Texture2D spring_flowers;

	public Texture2D snow_Ground;
	public Texture2D snow_Trees;
	public Texture2D snow_ground_rocks;
	public Texture2D snow_side_rocks;
	public Texture2D snow_water_rocks;
	public Texture2D snow_flowers;

	public Texture2D autumn_Ground;
	public Texture2D autumn_Trees;
	public Texture2D autumn_ground_rocks;
	public Texture2D autumn_side_rocks;
	public Texture2D autumn_water_rocks;
	public Texture2D autumn_flowers;

	public Material currentSkybox;
	public Material spring;
	public Material spring_dusk;
	public Material snow;
	public Material snow_dusk;
	public Material autumn;
	public Material autumn_dusk;



	public Light directionalLightObj;
	public Color32  DirectionLightColor_SpringDay;
	public Color32  DirectionLightColor_SpringDust;
	public Color32  DirectionLightColor_SnowDay;
	public Color32  DirectionLightColor_SnowDust;
	public Color32  DirectionLightColor_AutumnDay;
	public Color32  DirectionLightColor_AutumnDust;


	public ParticleSystem SnowEffect;

	// Use this for initialization
	void Start ()
    {
		SnowEffect.Stop (true);
		season = new string[6]; 
		season [0] = "spring"; 
		season [1] = "spring_dusk";
		season [2] = "snow";
		season [3] = "snow_dusk";
		season [4] = "autumn";
		season [5] = "autumn_dusk";

		// Any other or missing GPSeason value leaves the materials and skybox untouched. Autumn
		// maps to index 5, its dusk variant.
		if (PlayerPrefs.GetString ("GPSeason").Equals ("Spring")) 
		{
			mySeason = season [0];
			changeSeason (0);
		} 
		else if (PlayerPrefs.GetString ("GPSeason").Equals ("Snow")) 
		{
			mySeason = season [2];
			changeSeason (2);
		} 
		else if (PlayerPrefs.GetString ("GPSeason").Equals ("Autumn")) 
		{
			mySeason = season [5];
			changeSeason (5);
		}
				
	}

	void changeSeason(int indexer)
	{
		
		mySeason = season [indexer];
		// Snow particles are stopped first, so only the daytime snow branch restarts them. Every
		// other look, snow_dusk included, ends with them off.
		SnowEffect.Stop (true);
		if (mySeason.Equals ("spring")) 
		{
			ground.mainTexture = spring_Ground;
			trees.mainTexture = spring_Trees;
			ground_rocks.mainTexture = spring_ground_rocks;
			side_rocks.mainTexture = spring_side_rocks;
			water_rocks.mainTexture = spring_water_rocks;
			flowers.mainTexture = spring_flowers;
			RenderSettings.skybox = spring;
			directionalLightObj.intensity = 1;
			directionalLightObj.color = DirectionLightColor_SpringDay;
		} 
		else if (mySeason.Equals ("spring_dusk"))
		{
			ground.mainTexture = spring_Ground;
			trees.mainTexture = spring_Trees;
			ground_rocks.mainTexture = spring_ground_rocks;
			side_rocks.mainTexture = spring_side_rocks;
			water_rocks.mainTexture = spring_water_rocks;
			flowers.mainTexture = spring_flowers;
			RenderSettings.skybox = spring_dusk;
			directionalLightObj.color = DirectionLightColor_SpringDust;
			directionalLightObj.intensity = 1;
		}
		else if (mySeason.Equals ("snow"))
		{
			ground.mainTexture = snow_Ground;
			trees.mainTexture = snow_Trees;
			ground_rocks.mainTexture = snow_ground_rocks;
			side_rocks.mainTexture = snow_side_rocks;
			water_rocks.mainTexture = snow_water_rocks;
			flowers.mainTexture = snow_flowers;
			RenderSettings.skybox = snow;
			directionalLightObj.color = DirectionLightColor_SnowDay;
			// Both snow looks dim the light to 0.6, while spring and autumn day use 1.
			directionalLightObj.intensity = 0.6f;
			SnowEffect.Play (true);
		}
		else if (mySeason.Equals ("snow_dusk")) 
		{
			ground.mainTexture = snow_Ground;
			trees.mainTexture = snow_Trees;
			ground_rocks.mainTexture = snow_ground_rocks;
			side_rocks.mainTexture = snow_side_rocks;
			water_rocks.mainTexture = snow_water_rocks;
			flowers.mainTexture = snow_flowers;
			RenderSettings.skybox = snow_dusk;
			directionalLightObj.color = DirectionLightColor_SnowDust;
			directionalLightObj.intensity = 0.6f;
		}
		else if (mySeason.Equals ("autumn")) 
		{
			ground.mainTexture = autumn_Ground;
			trees.mainTexture = autumn_Trees;
			ground_rocks.mainTexture = autumn_ground_rocks;
			side_rocks.mainTexture = autumn_side_rocks;
			water_rocks.mainTexture = autumn_water_rocks;
			flowers.mainTexture = autumn_flowers;
			RenderSettings.skybox = autumn;
			directionalLightObj.color = DirectionLightColor_AutumnDay;
			directionalLightObj.intensity = 1f;
		}
		else if (mySeason.Equals ("autumn_dusk"))
		{
			ground.mainTexture = autumn_Ground;
			trees.mainTexture = autumn_Trees;
			ground_rocks.mainTexture = autumn_ground_rocks;
			side_rocks.mainTexture = autumn_side_rocks;
			water_rocks.mainTexture = autumn_water_rocks;
			flowers.mainTexture = autumn_flowers;
			RenderSettings.skybox = autumn_dusk;
			directionalLightObj.color = DirectionLightColor_AutumnDust;
			directionalLightObj.intensity = 5.16f;
		}

	}
	// Update is called once per frame
	void Update ()
    {
		if (Input.GetKeyUp (KeyCode.Alpha1)) 
		{
			// This guard always holds because index stays within 0..5. From index 0, key 1 gives
			// -1, which is clamped back to 0, so spring is reapplied.
			if (index < season.Length) 
			{
				index--;
				if (index < 0) 
				{
					index = 0;
				}
			}
			changeSeason(index);
		}

		else if (Input.GetKeyUp (KeyCode.Alpha2)) 
		{
			if (index < season.Length) 
			{
				index++;
				// Clamped at 5, so pressing key 2 past autumn_dusk keeps reapplying it.
				if (index > season.Length-1) 
				{
					index = season.Length-1;
				}
			}
			changeSeason(index);
		}
	}
}
