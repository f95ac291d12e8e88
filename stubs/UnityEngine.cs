// Unity エンジンの代わり（スタンドイン）です。本物の Unity ではなく、何も描きません。
// YS が呼ぶメンバーだけを持ちます。画像の大きさは StbImageSharp で読み取ります。
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using StbImageSharp;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class GameObject : Object {
		private List<Component> components = new List<Component>();
		public Transform transform;

		//新しい GameObject は RectTransform を持ちます
		public GameObject(string name){
			this.name = name;
			// Unity gives new GameObject(name) a plain Transform, but this stub always gives it a
			// RectTransform.
			transform = AddComponent<RectTransform>();
		}

		//MonoBehaviour なら Awake を呼びます
		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if(c is MonoBehaviour){
				Send(c,"Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components){
				if(c is T){
					return (T)c;
				}
			}
			return null;
		}

		//すべてのコンポーネントの同じ名前のメソッドを呼びます（private も）
		public void SendMessage(string methodName){
			foreach(Component c in components.ToArray()){
				Send(c,methodName);
			}
		}

		private static void Send(Component c,string methodName){
			MethodInfo m = c.GetType().GetMethod(methodName,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			// Here a component without the method is skipped silently, while Unity's SendMessage
			// logs an error when no component receives the message.
			if(m!=null){
				m.Invoke(c,BindingFlags.DoNotWrapExceptions,null,null,null);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localScale = new Vector3(1,1,1);
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component {
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r,float g,float b,float a){
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public struct Vector2 {
		public static Vector2 zero = new Vector2(0,0);
		public float x, y;
		public Vector2(float x,float y){
			this.x = x; this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x,float y,float z){
			this.x = x; this.y = y; this.z = z;
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x,float y,float width,float height){
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width,int height){
			this.width = width;
			this.height = height;
		}

		//画像でなければ例外になります
		public bool LoadImage(byte[] data){
			// Data that cannot be decoded throws here, while Unity's LoadImage returns false; only
			// the width and height are kept here, not the pixels.
			ImageResult image = ImageResult.FromMemory(data);
			width = image.Width;
			height = image.Height;
			return true;
		}
	}

	public class Sprite : Object {
		public Texture2D texture;

		/// <summary>
		/// Unlike Unity, this stub ignores rect and pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture,Rect rect,Vector2 pivot){
			Sprite s = new Sprite();
			s.texture = texture;
			return s;
		}
	}

	//ビルドの出力先の Resources フォルダから読みます（なければ null）
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory,"Resources",path+".png");
			if(!File.Exists(file)){
				return null;
			}
			Texture2D tex = new Texture2D(0,0);
			tex.LoadImage(File.ReadAllBytes(file));
			return Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),Vector2.zero) as T;
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	//ゲームのデータフォルダ：ホストが決めなければ今のフォルダ
	public static class Application {
		public static string dataPath = Environment.CurrentDirectory;
	}

	//ホストがマウスを押したフレームだけ mouseDown を true にします
	public static class Input {
		public static bool mouseDown;

		public static bool GetMouseButtonDown(int button){
			return button==0 && mouseDown;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public Color color = new Color(1,1,1,1);
	}

	public class Text : MonoBehaviour {
		public string text;
	}
}

namespace UnityEngine.Events {
}

namespace UnityEngine.EventSystems {
}
