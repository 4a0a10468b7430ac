using UnityEngine;

#region first class
[System.Serializable]
public class EconomyData
{
	public float FM = 1000;
	public float PM = 100; 
	public float Energy = 100;
}
#endregion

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
		if (FM == true)
			theLabel.text = string.Empty + Mathf.Round (Economy.Instance.GetFM ());
		if (PM == true)
			theLabel.text = string.Empty + Mathf.Round (Economy.Instance.GetPM ());
		if (Energy == true)
			theLabel.text = string.Empty + Mathf.Round (Economy.Instance.GetEnergy ());
	}
}
