/*
 * When an object named Momo enters, places a Water prefab loaded from Resources 20 units ahead at
 * height 9.5. A new one is loaded on the first entry and on every sixth entry after that. The
 * trigger's parent is destroyed after 5.5 unpaused seconds.
 */
using UnityEngine;

public class WaterCreator : MonoBehaviour {  //通过它不断地创建，不断销毁水
	
	public GameObject water ;
	private  float  existLife;
	private  bool  existStart;
	private  bool  paues;
	/// <summary>
	/// Starts at 5 so the first entry instantiates, then counts from 0 to 5: entries 1 and 7 create
	/// water, and entries 2 to 6 move the existing one.
	/// </summary>
	private  int  index = 5;
	
	NotificationCenter pauseCenter;
	
	// Use this for initialization
	void Start () 
	{
		pauseCenter = NotificationCenter.DefaultCenter;
		
		pauseCenter.AddObserver(this,"PauseGame",null);
		pauseCenter.AddObserver(this,"ReturnGame",null);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(existStart && !paues)  //延时销毁水
		{
			existLife += Time.deltaTime;
			
			if(existLife >= 5.5f)
			{
				Debug.Log("Destroy！");
				existLife = 0;
				Destroy(transform.parent.gameObject);
				
			}
		}    
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name=="Momo")
		{
			existStart = true;                   //产生1个水
			
			Debug.Log("start creat");
			
			if( index != 5 )
			{
				index++;
			}
			
			else if(index == 5)
			{
				water = (GameObject)Instantiate(Resources.Load("Water"));               
				index = 0;                
			}
			
			water.transform.position = new Vector3(transform.position.x, 9.5f,transform.position.z + 20f);
			
		}
	}
	
	
	
	
	
	#region 监听 ==========================================================================================
	
	void ReturnGame()
	{
		paues = false;
	}
	
	void PauseGame()
	{
		paues = true;
	}
	
	
	#endregion
}
