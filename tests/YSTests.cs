/*
 * Checks the scenario player against the example scene. For each test, the constructor points
 * Application.dataPath at the example folder in the build output and builds a fresh scene and a
 * fresh YSTatie. Most tests feed lines straight to YSTatie.Click, and one drives YSText through
 * Start and Update. Results are read back from the Image and RectTransform components and from the
 * message Text.
 */
using System;
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using Xunit;

//ObjectDatas.Instance が static なので、テストはこのクラス一つで順に走らせます
public class YSTests {

	ObjectDatas od;
	YSTatie ys;

	public YSTests(){
		Application.dataPath = Path.Combine(AppContext.BaseDirectory,"example");
		// AddComponent runs ObjectDatas.Awake, so ObjectDatas.Instance now refers to this test's
		// scene.
		od = Player.Scene();
		ys = new YSTatie();
	}

	void Click(params string[] lines){
		foreach(string str in lines){
			ys.Click(str);
		}
	}

	//立ち絵１〜３の画像の幅（なければ 0）と透明度
	string Tatie(){
		string str = "";
		foreach(GameObject go in od.tatie){
			Image img = go.GetComponent<Image>();
			str += (img.sprite==null ? 0 : img.sprite.texture.width)+":"+img.color.a+" ";
		}
		return str.Trim();
	}

	[Fact]
	public void ScenarioIsReadOneLineAClick(){
		od.gameObject.AddComponent<YSText>();
		od.gameObject.SendMessage("Start");
		// With mouseDown false, Update must not read a line, so every slot stays empty at alpha 1.
		Input.mouseDown = false;
		od.gameObject.SendMessage("Update");
		Assert.Equal("0:1 0:1 0:1",Tatie());
		Input.mouseDown = true;
		od.gameObject.SendMessage("Update");
		Assert.Equal("2:1 0:0.5 0:0.5",Tatie());
		Assert.Null(od.uimesse.text);
		od.gameObject.SendMessage("Update");
		Assert.Equal("ありすです。",od.uimesse.text);
		string[] lines = File.ReadAllLines(Path.Combine(Application.dataPath,"scenario.txt"));
		// Two lines have already been read, so this loop clicks the rest; the one further Update
		// after it must leave the screen as it was.
		for(int i=2;i<lines.Length;i++){
			od.gameObject.SendMessage("Update");
		}
		string gamen = Player.Gamen(od);
		od.gameObject.SendMessage("Update");
		Assert.Equal(gamen,Player.Gamen(od));
	}

	[Fact]
	public void CharactersTakeTheSlotsInTurn(){
		Click("％ありす＝a","％ぼぶ＝b","％きゃろる＝c");
		// The expected slot anchors are x 0, -210 and 220, all at y -62; only the latest character
		// shown is at alpha 1.
		Assert.Equal("tatie1: 2x3 alpha 0.5 at 0,-62 scale 1",Player.Gamen(od.tatie[0]));
		Assert.Equal("tatie2: 3x4 alpha 0.5 at -210,-62 scale 1",Player.Gamen(od.tatie[1]));
		Assert.Equal("tatie3: 5x6 alpha 1 at 220,-62 scale 1",Player.Gamen(od.tatie[2]));
		Click("％でーぶ＝d");
		Assert.Equal("6:1 1:0.5 1:1",Tatie());
	}

	[Fact]
	public void ShownCharacterComesToTheFront(){
		Click("％ありす＝a","％ぼぶ＝b","％ありす");
		Assert.Equal("2:1 3:0.5 0:0.5",Tatie());
		Click("％ぼぶ＝b");
		Assert.Equal("2:0.5 3:1 0:0.5",Tatie());
	}

	[Fact]
	public void ShownCharacterChangesPicture(){
		Click("％ありす＝a","％ぼぶ＝b","％ありす＝a2");
		Assert.Equal("4:1 3:0.5 0:0.5",Tatie());
	}

	[Fact]
	public void BlockDefinesAPictureWithParameters(){
		// A ％％ block only defines a picture: haikei stays empty until ％へや shows it at x 5, y 3 and
		// scale 2.
		Click("％％へや＝room","％たいぷ＝2","％ｘ＝5","％ｙ＝3","％さいず＝2","％％えんど");
		Assert.Equal("haikei: none alpha 1 at 0,0 scale 1",Player.Gamen(od.haikei));
		Click("％へや");
		Assert.Equal("haikei: 16x9 alpha 1 at 5,3 scale 2",Player.Gamen(od.haikei));
		Click("％ありす＝a","％％ぼぶ＝b","％ｘ＝5","％ｙ＝3","％さいず＝2","％％えんど","％ぼぶ");
		// The block's offsets are added to slot two's anchor: -210+5 = -205 and -62+3 = -59.
		Assert.Equal("tatie2: 3x4 alpha 1 at -205,-59 scale 2",Player.Gamen(od.tatie[1]));
	}

	[Fact]
	public void EventHidesCharactersUntilEnd(){
		Click("％ありす＝a","％いべんと＝ev","％ぼぶ＝b");
		Assert.Equal("haikei: 12x8 alpha 1 at 0,0 scale 1",Player.Gamen(od.haikei));
		Assert.Equal("1:1 1:0.5 1:0.5",Tatie());
		// During an event the message window is expected at alpha 0, and back at 1 once ％えんど and a
		// character follow.
		Assert.Equal(0,od.box.GetComponent<Image>().color.a);
		Click("％えんど","％ぼぶ");
		Assert.Equal(1,od.box.GetComponent<Image>().color.a);
		Assert.Contains("3:1",Tatie());
	}

	[Fact]
	public void AllCharactersAtOnce(){
		Click("％ありす＝a","％ぼぶ＝b","％ばっく");
		Assert.Equal("2:0.5 3:0.5 0:0.5",Tatie());
		Click("％ふろんと");
		Assert.Equal("2:1 3:1 0:1",Tatie());
		Click("％くりあ","％ぼぶ");
		Assert.Equal("3:1 1:0.5 1:0.5",Tatie());
	}

	[Fact]
	public void TwoCharacterModeUsesSlotsTwoAndThree(){
		Click("％もーど＝2","％ありす＝a","％ぼぶ＝b");
		Assert.Equal("1:0.5 2:0.5 3:1",Tatie());
		Click("％きゃろる＝c","％でーぶ＝d");
		Assert.Equal("1:0.5 5:0.5 6:1",Tatie());
		Click("％もーど＝1","％ありす","％ぼぶ");
		Assert.Equal("2:0.5 3:1 1:0.5",Tatie());
	}

	[Fact]
	public void ErrorsAreShownInTheMessage(){
		Click("％ぜっと＝nofile","％ありす＝a","％ぜっと");
		Assert.Equal("nofile：画像がありません。",od.uimesse.text);
		Assert.Equal("2:0.5 0:0.5 0:0.5",Tatie());
		// A picture that failed to load takes no slot, so its postion stays 0.
		Assert.Equal(0,ys.getCG("ぜっと").postion);
		Click("％ありす＝nofile2");
		Assert.Equal("nofile2：画像がありません。",od.uimesse.text);
		Click("％いべんと＝noev");
		Assert.Equal("noev：画像がありません。",od.uimesse.text);
		Click("％％へや＝nofile3","％たいぷ＝2","％％えんど","％へや");
		Assert.Equal("nofile3：画像がありません。",od.uimesse.text);
		Click("％％ぜっと");
		Assert.Equal("％画像名＝画像ファイル名の形式になっていません",od.uimesse.text);
	}

	[Fact]
	public void AskAboutACharacter(){
		Click("％ありす＝a");
		YSTatie.CG cg = ys.getCG("ありす");
		Assert.True(ys.isTatie("ありす"));
		Assert.Equal(("ありす","a",1,0f,0f,1,1f),(cg.name,cg.pass,cg.postion,cg.x,cg.y,cg.type,cg.scale));
		cg = ys.getCG("ぼぶ");
		Assert.False(ys.isTatie("ぼぶ"));
		// An unknown name is expected to give a CG filled with defaults, not null.
		Assert.Equal(("ぼぶ",null,0,0f,0f,1,1f),(cg.name,cg.pass,cg.postion,cg.x,cg.y,cg.type,cg.scale));
	}
}
