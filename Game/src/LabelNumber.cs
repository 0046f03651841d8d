using UnityEngine;

public class LabelNumber : MonoBehaviour {

	// 顯示數字
	public UILabel Num;
	
	int count;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// 增加數字
	public void AddNum()
	{
		if(int.Parse(Num.text) >= 99)
		{
			return;
		}

		count = int.Parse(Num.text) + 1;
		Num.text = count.ToString();
	}
	
	/// 減少數字
	public void reduceNum()
	{
		if(int.Parse(Num.text) <= 0)
		{
			return;
		}
		
		count = int.Parse(Num.text) - 1;
		Num.text = count.ToString();
	}
	
	
	public void BuyItem ()
	{
		int sNum = int.Parse(Num.text);

		if (sNum > 0)
		{
			Debug.Log(sNum);
			Debug.Log(this.name);
		}
	}
}
