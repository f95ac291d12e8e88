using UnityEngine;

public class YSText : MonoBehaviour {

	ObjectDatas od;

	// Use this for initialization
	void Start () {
		od = ObjectDatas.Instance;
	}

	// Update is called once per frame
	void Update () {

	}
}
