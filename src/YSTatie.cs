/*
 * Reads script command lines that begin with "％" and uses them to show, swap, dim and clear
 * character sprites, the background and the text box. Named entries are kept in cg. Lines that
 * start with "％％" open a block that queues entries in cgt; numeric settings lines then apply to
 * the whole queue, and "％％えんど" merges it into cg. Hyouji looks at each entry's type: type 1 places
 * it in the next sprite slot, which tcounter tracks, and type 2 sets the background. An event mode
 * hides the sprites and the box until "％えんど". The constructor reads od.tatie, od.haikei and
 * od.box, so ObjectDatas.Instance must already hold them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using UnityEngine.UI;



using System.IO;



public class YSTatie{
	
	//ゲーム全体の情報を保持しているスクリプト
	private ObjectDatas od;
	
	//キャラクターたちの情報
	//画像名＝ファイル名で登録されます
	private List<CG> cg;
	/// <summary>
	/// While a block is open, entries wait here and are not displayed; at block end each one
	/// replaces any cg entry with the same name.
	/// </summary>
	private List<CG> cgt;
	private CG[] cgd;
	/// <summary>
	/// When true, name lines are queued rather than shown, and the ％ｘ, ％ｙ, ％たいぷ and ％さいず settings
	/// lines are accepted.
	/// </summary>
	private bool isBlock = false;

	//立ち絵の数
	private int kazu;
	private Image[] img;
	private Image imgh;
	private Image imgi;
	private Image imgb;
	private Image imgw;
	private Sprite empty;
	private Color act;
	private Color back;
	private Color touka;
	
	/// <summary>
	/// Index of the next slot to fill; Tatie writes img[tcounter] and then increments, so a placed
	/// CG's postion is the slot index plus one.
	/// </summary>
	private int tcounter;

	//表示数が２の時に使う
	private int number;

	//イベント中かどうか
	private bool isEvent;
	//表示数が１の時の初期X座標
	private float X1;
	/// <summary>
	/// Horizontal offsets for positions 2 and 3, and a vertical offset shared by every position,
	/// added to a sprite entry's own x and y.
	/// </summary>
	private float X2 = -210f;
	private float X3 = 220f;
	private float Y1 = -62;
	
	//初期化
	public YSTatie(){
		od = ObjectDatas.Instance;
		kazu = od.tatie.Length;
		cg = new List<CG>();
		cgt = new List<CG>();
		img = new Image[od.tatie.Length];
		
		for(int i=0;i<od.tatie.Length;i++){
			img[i] = od.tatie[i].GetComponent<Image>();
		}
		
		imgh = od.haikei.GetComponent<Image>();
		imgb = od.box.GetComponent<Image>();
		
		act = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		back = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		touka = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		
		empty = Resources.Load<Sprite>("Gazo/empty");
		
		tcounter = number;
	}
	
	//文字列を解析して、立ち絵を表示する
	public void Click(string instr){
		// Only the full-width '＝' splits a line; a line using ASCII '=' stays as one element.
		string[] list = instr.Split('＝');
		

		
		if(list.Length==2){
			float f;
			// Settings apply only inside a block; a value that does not parse falls through to the
			// later handling.
			if(Single.TryParse(list[1],out f) && isBlock){
				switch(list[0]){
					case "％ｙ":
						for(int i=0;i<cgt.Count;i++){
							cgt[i].y = f;
						}
					break;
					case "％ｘ":
						for(int i=0;i<cgt.Count;i++){
							cgt[i].x = f;
						}
					break;
					case "％たいぷ":
						for(int i=0;i<cgt.Count;i++){
							// The cast truncates, so 2.7 becomes type 2, a background.
							cgt[i].type = (int)f;
						}
					break;
					case "％さいず":
						for(int i=0;i<cgt.Count;i++){
							cgt[i].scale = f;
						}
						break;
				}
				
				return;
			}

			if(!isBlock){
				switch(list[0]){
					case "%image":
					return;
					case "%window":
					return;
					case "％いべんと":
						Ibento(list[1]);
					return;
					case "％もーど":
						TatieNumber(list[1]);
						return;
					case "％ぽじしょん":
					// "％ぽじしょん" and unmatched keys leave the switch and are handled as a name line
					// below.
					break;
				}
			}
		}
		else{
			switch(list[0]){
				case "％えんど":
					end();
					return;
				case "％くりあ":
					AllTouka();
					tcounter = number;
				return;
				case "％ばっく":
					AllBack();
					return;
				case "％ふろんと":
					AllAct();
				return;
			}
		}

		// Checked on the part before '＝', so "％％えんど" ends the block whatever follows it.
		if(list[0].StartsWith("％％えんど")){
			isBlock = false;
			for(int j=0;j<cgt.Count;j++){
				
				for(int k=0;k<cg.Count;k++){
					
					// Earlier entries with the same name are removed so that the block's entry
					// replaces them.
					if(cg[k].name.Equals(cgt[j].name)){
						cg.RemoveAt(k);
					}
				}
				cg.Add(cgt[j]);
			}
			cgt.Clear();
			return;
		}
		
		// Every "％" is stripped, so "％％あ" and "％あ" give the same name; isBlock is set again on
		// each name line.
		string name = list[0].Replace("％","");
		isBlock = list[0].StartsWith("％％");
		bool isExist = false;
		bool isChange = false;
		
		//まずすでに登録済みのキャラなのか確認
		for(int i=0;i<cg.Count;i++){
			if(name.Equals(cg[i].name)){
				isExist = true;
				// A known name with a new file updates pass and sets isChange, so Hyouji swaps the
				// image in place instead of only highlighting it.
				if(list.Length==2){
					if(cg[i].pass.Equals(list[1])){
						continue;
					}

					cg[i].pass = list[1];
					isChange = true;
				}
			}
		}
		
		//登録されてなかったら登録する
		if(!isExist && !isBlock && list.Length==2){
			CG temp = new CG();
			temp.name = name;
			temp.pass = list[1];
			cg.Add(temp);
			Hyouji(name,false);
		}
		else if(!isBlock){
			
			Hyouji(name,isChange);
		}

		else{
			// Queued block entries are not displayed until they are named again after the block
			// ends.
			CG temp = new CG();
			temp.name = name;
			if(list.Length<2){
				od.uimesse.text = "％画像名＝画像ファイル名の形式になっていません";
				return;
			}
			temp.pass = list[1];
			cgt.Add(temp);
		}
	}
	
	//立ち絵を表示する
	private void Hyouji(string name,bool isChange){
		for(int i=0;i<cg.Count;i++){
			if(name.Equals(cg[i].name)){
				switch(cg[i].type){
					
					//立ち絵
					case 1:
						// During an event, sprite entries are neither placed nor highlighted,
						// while backgrounds still change.
						if(!isEvent){
							// A postion of 0 means not on screen, so the entry takes the next free
							// slot and is not re-highlighted.
							if(cg[i].postion==0){
								if(!Tatie(cg[i].pass)){
									break;
								}
								cg[i].postion = tcounter;
								setParaTatie(cg[i],od.tatie[tcounter-1],tcounter);
							}
							else if(isChange){
								ActCGChange(cg[i].postion,cg[i].pass);
							}
							else{
								Act(cg[i].postion);
							}
						}
					break;
					
					//背景
					case 2:
						Haikei(cg[i].pass);
						setParaHaikei(cg[i],od.haikei);
					break;
					
					//効果・本文の制御（現段階では実装してません）
					case 3:
					break;
					case 4:
					break;
					default:
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Dims every slot to half alpha, then brings slot x-1 back to full.
	/// </summary>
	private void Act(int x){
		AllBack();
		img[x-1].color = act;
	}
	
	private void AllAct(){
		for(int i=0; i<img.Length;i++){
			img[i].color = act;
		}
	}
	
	
	private void ActCGChange(int x,string pass){
		AllBack();
		try{
			Texture2D tex = (Texture2D)od.sf.readOutImage("/"+od.imagePass+"/"+pass+".png");
			img[x-1].sprite = Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),Vector2.zero);
			img[x-1].color = act;
		}catch{
			od.uimesse.text = pass+"：画像がありません。";
		}
	}
	
	private void Back(){
	}
	
	private void AllBack(){
		for(int i=0; i<img.Length;i++){
			img[i].color = back;
		}
	}
	
	private void AllTouka0(){
		for(int i=0; i<img.Length;i++){
			img[i].color = touka;
		}
		
		for(int i=0;i<cg.Count;i++){
			cg[i].postion = 0;
		}
	}
	
	/// <summary>
	/// Clears the sprites but keeps their colors, and resets every postion so the next appearance
	/// places them again.
	/// </summary>
	private void AllTouka(){
		for(int i=0; i<img.Length;i++){
			img[i].sprite = empty;
		}
		
		for(int i=0;i<cg.Count;i++){
			cg[i].postion = 0;
		}
	}
	
	private bool Tatie(string pass){
		// With 3 slots and tcounter at 3, all slots are cleared and filling restarts at number;
		// otherwise the existing sprites are dimmed.
		if(tcounter==od.tatie.Length){
			AllTouka();
			tcounter = number;
		}
		else{
			AllBack();
		}
		
		// If loading fails, a message is shown, tcounter is left unchanged and false is returned,
		// so Hyouji leaves postion at 0.
		try{
			Texture2D tex = (Texture2D)od.sf.readOutImage("/"+od.imagePass+"/"+pass+".png");
			img[tcounter].sprite = Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),Vector2.zero);
			img[tcounter].color = act;
			tcounter++;
			return true;
		}catch{
			od.uimesse.text = pass+"：画像がありません。";
		}
		return false;
		
		
	}
	
	private void Haikei(string pass){
		try{
			// Backgrounds are loaded from .jpg files, while sprites are loaded from .png files.
			Texture2D tex = (Texture2D)od.sf.readOutImage("/"+od.imagePass+"/"+pass+".jpg");
			imgh.sprite = Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),Vector2.zero);
		}catch{
			od.uimesse.text = pass+"：画像がありません。";
		}
	}
	
	private void Ibento(string pass){
		Debug.Log("Ibento");
		try{
			Texture2D tex = (Texture2D)od.sf.readOutImage("/"+od.imagePass+"/"+pass+".jpg");

			imgh.sprite = Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),Vector2.zero);
		}catch{
			od.uimesse.text = pass+"：画像がありません。";
		}
		// Shows an event picture as the background, clears the sprites and hides the text box
		// until end() restores it.
		AllTouka();
		imgb.color = touka;
		isEvent = true;
	}
	
	private void end(){
		isEvent = false;
		imgb.color = act;
	}
	
	//登録しているキャラであれば
	//全体制御用の関数
	public bool isTatie(string name){
		for(int i=0;i<cg.Count;i++){
			if(name.Equals(cg[i].name)){
				return true;
			}
		}
		return false;
	}
	
	//画像名＝ファイル名で登録された
	//情報を提供する
	public CG getCG(string name){
		if(cg.Count!=0){
			for(int i=0;i<cg.Count;i++){
				if(name.Equals(cg[i].name)){
					return cg[i];
				}
			}
		}
		CG temp = new CG();
		temp.name = name;
		return temp;
	}
	
	//立てｆ絵の移動とか
	private void setParaTatie(CG cg1,GameObject go1,int p1){
		
		float temp = X1;
		switch(p1){
			case 1:temp = X1;
			break;
			case 2:temp = X2;
			break;
			case 3:temp = X3;
			break;
		}
		
		Vector3 scale = new Vector3(cg1.scale,cg1.scale,1);
		go1.transform.localScale = scale;
		
		// For position 3 with x=0 and y=0, the result is (220, -62).
		Vector2 position = new Vector2(cg1.x+temp,cg1.y+Y1);
		go1.GetComponent<RectTransform>().anchoredPosition = position;
	}
	
	private void resetParaTatie(int x){
	}
	
	private void setParaHaikei(CG cg1,GameObject go1){
		Vector3 scale = new Vector3(cg1.scale,cg1.scale,1);
		go1.transform.localScale = scale;
		
		// The background uses the entry's x and y directly, with no slot offsets.
		Vector2 position = new Vector2(cg1.x,cg1.y);
		go1.GetComponent<RectTransform>().anchoredPosition = position;
		
	}
	
	//表示数を２にして実験（まだ未完成）
	private void TatieNumber(string str){
		// "2" sets number to 1, so filling starts at img[1] and later resets return there; any
		// other value sets number to 0.
		if(str.Equals("2")){
			AllTouka();
			number = 1;
			tcounter = number;
		}
		else{
			number = 0;
			AllTouka();
		}
	}
	
	//立ち絵情報用のクラス
	public class CG{
		public string name;
		public string pass;
		public int postion;
		public float x;
		public float y;
		public int type = 1;
		public float scale = 1;
	}
}
