/*
 * Parses a rule of the form "name:min~max" or "name:value" into a name and a random value between
 * the bounds; for example, "speed:1~3" gives a float from 1 to 3, and "speed:2" gives 2.
 */
using UnityEngine;



public class TransitionData
{
	public string name;
	public float value;
	
	
	public void set(string rule)
	{
	
		string[] data = rule.Split(':');
		name = data[0];
		
		string tValue = data[1];
		
		string[] v = tValue.Split('~');
		// Parsing with the invariant culture means the decimal point is always ".", whatever the
		// device locale.
		float v0 = (float) System.Convert.ToDouble(v[0], System.Globalization.CultureInfo.InvariantCulture);
		float v1 = (v.Length > 1)? (float)System.Convert.ToDouble(v[1], System.Globalization.CultureInfo.InvariantCulture): (float)System.Convert.ToDouble(v[0], System.Globalization.CultureInfo.InvariantCulture);
		
		value = Random.Range(v0, v1);
	
	}
	
}
