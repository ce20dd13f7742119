/*
 * Logs the scene path of each component of type T. It searches under the listed root objects when
 * there are any, and across the whole scene otherwise. Each path comes from GetFullPath, and an
 * empty result logs one not-found message.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 查询sence中指定的component 或者你也可以选择查询某个GameObject跟节点下的component
/// </summary>
public class FindCompentInNowScence : MonoBehaviour {


	//增加需要查询的父物体
	public List<GameObject> rootObjs = new List<GameObject>();
	void Awake () {
	


	}




	/// <summary>
	///  得到当前scence中指定的component
	/// </summary>
	/// <typeparam name="T">需要查询的component类型</typeparam>
	public void GetComponentPathInSence <T>() where T :Component{
		//判断一下需要查找的父节点是否存在
		if (rootObjs.Count != 0) {
			List<T> allComponet =new List<T>();
			//将父节点下面的查询组件存储在allobj中
			for (int i = 0;i < rootObjs.Count; i ++) {
				// Passing true includes inactive children. If one listed root sits inside another,
				// a component under both is collected and logged twice.
				T[] obj = rootObjs[i].GetComponentsInChildren<T>(true);
				
				for (int j = 0; j < obj.Length; j++) {
					allComponet.Add(obj[j]);		
					
				}
			}
			
			
			
			string path =string.Empty;
			//遍历obj中每一个组件就是路径
			foreach (var item in allComponet) {
				path =GetFullPath(item.gameObject);
				Debug.Log(item.gameObject.name + "    path in sence is   "+ path);		
			}
			 if (allComponet.Count == 0) {
				
				Debug.Log("not componet");
				
			}

		}
		else{
			string path =string.Empty;
			// Unlike the root-based branch, FindObjectsOfType returns only active objects.
			Object[] obj = FindObjectsOfType(typeof(T));
			foreach (T item in obj) {
				path =GetFullPath(item.gameObject);
				Debug.Log(item.name + "    path in sence is   "+ path);		
			}
			 if(obj.Length == 0){
				
				Debug.Log("not componet");
				
			}

		}

		
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// 获取componet完整path 
	/// </summary>
	/// <param name="obj">Object.找到这个object所在的完整绝对全路径</param>
	/// <returns>Object的全路径 </returns>
	private string GetFullPath(GameObject obj) {
		string path = string.Empty;
		// Climbs from the object to the scene root and puts each name in front, so a Button under
		// Panel under Canvas yields Canvas/Panel/Button.
		for (Transform trans = obj.transform; trans != null; trans = trans.parent) {
			if (path.Length > 0) {
				path = trans.gameObject.name + "/" + path;
			}
			else {
				path = trans.gameObject.name;
			}
		}
		return path;
	}
	
	
	
	
	
}
