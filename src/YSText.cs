using UnityEngine;

public class YSText : MonoBehaviour {

	ObjectDatas od;
	YSTatie tatie;

	//シナリオの行と次に読む行
	string[] lines;
	int line;

	// Use this for initialization
	void Start () {
		od = ObjectDatas.Instance;
		tatie = new YSTatie();
		lines = od.sf.readOutText("/"+od.textPass);
	}

	// Update is called once per frame
	void Update () {
		//一回のクリックで一行
		if(Input.GetMouseButtonDown(0) && line<lines.Length){
			string str = lines[line++];
			// Both full-width and half-width percent signs mark a command.
			if(str.StartsWith("％") || str.StartsWith("%")){
				tatie.Click(str);
			}
			else{
				od.uimesse.text = str;
			}
		}
	}
}
