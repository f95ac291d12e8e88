/*
 * Both readers append the given path straight onto Application.dataPath, with no separator added
 * between the two.
 */
using System.IO;

using UnityEngine;

//ゲームのデータフォルダからファイルを読み込む
public class SystemFile {

	//画像を読み込む（なければ例外）
	public Texture readOutImage(string pass){
		Texture2D tex = new Texture2D(0,0);
		tex.LoadImage(File.ReadAllBytes(Application.dataPath+pass));
		return tex;
	}

	//シナリオを行ごとに読み込む
	public string[] readOutText(string pass){
		return File.ReadAllLines(Application.dataPath+pass);
	}
}
