// Unity の役だけをする例のホストです（Unity の代わり）。シーンが持つものを組み立てて Start を送り、
// 標準入力の一行を一回のクリックにして Update を送り、そのたびに画面（各画像の大きさ、透明度、位置、
// 拡大率と本文）を表示します。引数はゲームのデータフォルダです。
using System;

using UnityEngine;
using UnityEngine.UI;

public class Player {

	static void Main(string[] args){
		// The folder argument becomes Application.dataPath, which SystemFile puts in front of
		// every path it reads.
		Application.dataPath = args[0];
		ObjectDatas od = Scene();
		// YSText is added after Scene, so ObjectDatas.Awake has already set ObjectDatas.Instance
		// and its SystemFile.
		od.gameObject.AddComponent<YSText>();
		od.gameObject.SendMessage("Start");
		// mouseDown is set once and never cleared, so every Update that follows counts as a click.
		Input.mouseDown = true;
		// The text of each input line is ignored; the loop ends when input ends.
		while(Console.ReadLine()!=null){
			//Update の例外は表示して次のクリックへ（Unity と同じ）
			try{
				od.gameObject.SendMessage("Update");
			}catch(Exception e){
				Console.WriteLine(e);
			}
			// The screen is printed even after an exception, showing the state that the failed
			// Update left.
			Console.WriteLine(Gamen(od));
		}
	}

	//シーンが持つもの：立ち絵３つ、背景、メッセージウィンドウ、本文
	public static ObjectDatas Scene(){
		ObjectDatas od = new GameObject("ObjectDatas").AddComponent<ObjectDatas>();
		od.tatie = new GameObject[3];
		for(int i=0;i<od.tatie.Length;i++){
			od.tatie[i] = Gazo("tatie"+(i+1));
		}
		od.haikei = Gazo("haikei");
		od.box = Gazo("box");
		od.uimesse = new GameObject("uimesse").AddComponent<Text>();
		od.imagePass = "Gazo";
		od.textPass = "scenario.txt";
		return od;
	}

	private static GameObject Gazo(string name){
		GameObject go = new GameObject(name);
		go.AddComponent<Image>();
		return go;
	}

	//画面：背景、立ち絵、メッセージウィンドウと本文
	public static string Gamen(ObjectDatas od){
		string str = Gamen(od.haikei)+"\n";
		for(int i=0;i<od.tatie.Length;i++){
			str += Gamen(od.tatie[i])+"\n";
		}
		return str+Gamen(od.box)+"\nuimesse: "+od.uimesse.text;
	}

	//画像一つ：大きさ、透明度、位置、拡大率
	public static string Gamen(GameObject go){
		Image img = go.GetComponent<Image>();
		RectTransform rt = go.GetComponent<RectTransform>();
		// A picture with no sprite prints none instead of a size; only the x part of localScale is
		// printed.
		string size = img.sprite==null ? "none" : img.sprite.texture.width+"x"+img.sprite.texture.height;
		return go.name+": "+size+" alpha "+img.color.a+" at "+rt.anchoredPosition.x+","+rt.anchoredPosition.y+" scale "+rt.localScale.x;
	}
}
