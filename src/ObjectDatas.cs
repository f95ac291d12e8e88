/*
 * Holds the scene objects and the picture and scenario settings; its Awake makes it the shared
 * ObjectDatas.Instance and creates its SystemFile.
 */
using UnityEngine;
using UnityEngine.UI;

//ゲーム全体の情報を保持しているスクリプト
public class ObjectDatas : MonoBehaviour {

	public static ObjectDatas Instance;

	//ファイルの読み込み
	public SystemFile sf;

	//シーンが入れるもの
	//立ち絵（１〜３）、背景、メッセージウィンドウ、本文
	public GameObject[] tatie;
	public GameObject haikei;
	public GameObject box;
	public Text uimesse;

	//画像のフォルダとシナリオのファイル
	public string imagePass;
	public string textPass;

	void Awake () {
		Instance = this;
		sf = new SystemFile();
	}
}
