using UnityEngine;

/// <summary>
/// Disables every object when it wakes, then turns on NumOfEnableObjs random ones in Start; picks
/// can repeat, so fewer objects may end up active.
/// </summary>
public class RandomObjectEnabler : MonoBehaviour {
	
	public GameObject[] objects;
	public int NumOfEnableObjs;
	
	void Awake () {
		foreach(GameObject temp in objects)
		{
			temp.SetActive(false);
		}
	}
	
	public void Start () {
		 
		 for(int i = 0;i<NumOfEnableObjs;i++)
		 {
		 	objects[Random.Range(0,objects.Length)].SetActive(true);
		 }
	}
}
