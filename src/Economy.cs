/*
 * Keeps the FM, PM and energy values in a serializable record, which a lazily created singleton
 * loads through GameSerializer under the key "economy" and writes back after each Add call.
 * MoneyUpdater reads these values every frame and shows one of them, rounded, on a UILabel.
 */
using UnityEngine;

[System.Serializable]
public class EconomyData
{
	public float FM = 1000;
	public float PM = 100; 
	public float Energy = 100;
}

//plain singleton, the money and energy are saved on each change
public class Economy
{
	private static Economy instance;
	private EconomyData data;
	
	private Economy ()
	{
		
	}
	
	public static Economy Instance {
		get {
			if (instance == null) {
				instance = new Economy ();
				// Load runs once, on first access; with no save present the defaults (1000, 100,
				// 100) are created and stored at once.
				instance.Load ();
			}
			return instance;
		}
	}
	
	private void Load ()
	{
		data = GameSerializer.Instance.GetElement<EconomyData> ("economy");
		if (data == null) {
			data = new EconomyData ();
			Save ();
		}
	}
	
	private void Save ()
	{
		GameSerializer.Instance.SaveElement<EconomyData> (data, "economy");
	}
	
	public float GetFM ()
	{
		return data.FM;
	}
	
	public float GetPM ()
	{
		return data.PM;
	}
	
	public float GetEnergy ()
	{
		return data.Energy;
	}
	
	public void AddFM (float amount)
	{
		data.FM += amount;
		Save ();
	}
	
	public void AddEnergy (float amount)
	{
		data.Energy += amount;
		Save ();
	}
}

public class MoneyUpdater : MonoBehaviour
{
	private UILabel theLabel;
	public bool FM = false;
	public bool PM = false;
	public bool Energy = false;
	
	void Start ()
	{
		theLabel = GetComponent<UILabel> ();	
	}
	
	void Update ()
	{
		// If several flags are set, later checks overwrite the label, so Energy wins over PM and
		// PM over FM.
		if (FM == true)
			theLabel.text = string.Empty + Mathf.Round (Economy.Instance.GetFM ());
		if (PM == true)
			theLabel.text = string.Empty + Mathf.Round (Economy.Instance.GetPM ());
		if (Energy == true)
			theLabel.text = string.Empty + Mathf.Round (Economy.Instance.GetEnergy ());
	}
}
