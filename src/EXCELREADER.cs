/*
 * Builds a three-level static table of upgrade values in Awake and reports the level count for the
 * current selection. The JSON from PlayerDataProvider decides only how many outer entries exist.
 * Each entry gets the same seven tables, keyed 1 to 7, and each table's values come from the loop
 * index, not from the JSON. Callers of GetNowMaxLevel must run after an Awake has filled the
 * table.
 */
using System.Collections.Generic;  
using UnityEngine;  
using LitJson;

public class EXCELREADER : MonoBehaviour   
{  
	//对应关系
	// 1.上一层：player->upgrade 列表
	//2. 上一层：每个升级各阶数据 n.upgrade -> memenr  列表
	//3. 上一层：每项所对应的数据列表
	public static Dictionary<int, Dictionary<int,Dictionary<int,float>>> PlayerUpdateData;//player表dictionary
   
   
    
   private void Awake() {
		writeDictionay();
   }
   
   
  
   // Use this for initialization  
    
    void Start()   
    {  
      
    }  
    
    // Update is called once per frame  
    void Update()    
    {  
      
    }  
	
	private void writeDictionay(){
		JsonData data = PlayerDataProvider.getPlayers();
		
		//每个人物共有多少个升级类型
		int upgradeTypeCount = data.Count;
		// If the JSON count is zero, this stays empty, and a later GetNowMaxLevel lookup throws
		// KeyNotFoundException.
		PlayerUpdateData = new Dictionary<int, Dictionary<int, Dictionary<int, float>>>();
		
		//喷水柱表
		for (int i = 1; i <= upgradeTypeCount; i++) {
			float data_temp;
			string temp;
			int typeForJump = 20;
			Dictionary<int,float> playerUpdateDataTemp=new Dictionary<int,float>();
			// The loop runs typeForJump - 1 times, so b goes from 0 to 18 and each table gets 19
			// entries.
			for (int b = 0; b < typeForJump - 1; b++) {
				// float.Parse accepts the leading space. For b = 2 the string is " 300" and parses
				// to 300, so level index b always maps to (b + 1) * 100.
				temp =" "+ (b + 1) * 100;
				
				data_temp = float.Parse(temp);
			
				playerUpdateDataTemp.Add(b, data_temp);
			}
			
			//子弹数量
			Dictionary<int,float> specialWeaponTemp=new Dictionary<int,float>();
			for (int b = 0; b < typeForJump - 1; b++) {
				temp =" "+ (b + 1) * 100;
				
				data_temp = float.Parse(temp);
			
				specialWeaponTemp.Add(b, data_temp);
			}
			
			
			
			//分裂弹道
			Dictionary<int,float> splitingBullet=new Dictionary<int,float>();
			for (int b = 0; b < typeForJump - 1; b++) {
				temp =" "+ (b + 1) * 100;
				data_temp = float.Parse(temp);
			
				splitingBullet.Add(b, data_temp);
			}
			
			//子弹速度
			Dictionary<int,float> specialMagician=new Dictionary<int,float>();
			for (int b = 0; b < typeForJump - 1; b++) {
				temp =" "+ (b + 1) * 100;
			
				data_temp = float.Parse(temp);
			
				specialMagician.Add(b, data_temp);
			}
			
			//子弹寿命
			Dictionary<int,float> specialJelli=new Dictionary<int,float>();
			for (int b = 0; b < typeForJump - 1; b++) {
				temp =" "+ (b + 1) * 100;
				
				data_temp = float.Parse(temp);
			
				specialJelli.Add(b, data_temp);
			}
			
			//锚
			Dictionary<int,float> specialEnery=new Dictionary<int,float>();
			for (int b = 0; b < typeForJump - 1; b++) {
				temp =" "+ (b + 1) * 100;
				
				data_temp = float.Parse(temp);
			
				specialEnery.Add(b, data_temp);
			}
			
			//装枪速度
			Dictionary<int,float> specialArmor=new Dictionary<int,float>();
			for (int b = 0; b < typeForJump - 1; b++) {
				temp =" "+ (b + 1) * 100;
				data_temp = float.Parse(temp);
			
				specialArmor.Add(b, data_temp);
			}
			
			Dictionary<int,Dictionary<int,float>> playerTempDic=new Dictionary<int,Dictionary<int,float>>();
			
			//喷水柱跳跃时间
			playerTempDic.Add(1,playerUpdateDataTemp);
			
			//子弹伤害
			playerTempDic.Add(2,specialWeaponTemp);
			
			//分裂子弹弹道数量
			playerTempDic.Add(3,splitingBullet);

			//子弹攻速
			playerTempDic.Add(4,specialMagician);

			//子弹生存时间
			playerTempDic.Add(5,specialJelli);

			//子弹连发速度
			playerTempDic.Add(6,specialEnery);
			
			//弹幕外壳
			playerTempDic.Add(7,specialArmor);
			
			PlayerUpdateData.Add(i, playerTempDic);
		}
		
	}
	//=====获取最大等级=====
	public static int GetNowMaxLevel() {
		int nowType = Globe.list_currentIndex;
		// Outer keys start at 1, so the index from Globe is shifted by one to match. Table 1
		// always holds 19 entries, so this returns 19 whenever the key exists.
		int maxLevel = EXCELREADER.PlayerUpdateData[nowType + 1][1].Count;
		return maxLevel;
	}
  
}  
