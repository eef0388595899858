// Stand-in for the Unity engine (namespace UnityEngine), which is not rebuilt: only the members that the game's
// scripts call, in plain form, plus Engine, the few calls that the program playing the engine's part needs.
// AndroidJavaClass/AndroidJavaObject stand in for the Android device: they print each call and answer nothing.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static int Range( int min, int max ) { return s_Random.Next( min, max ); }
	}

	public static class Application
	{
		public static bool isEditor;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static event System.Action quitting;

		public static void Quit()
		{
			// Quit only raises quitting and returns, so the run goes on, unlike a Unity player,
			// which closes.
			if( quitting != null ) {
				quitting();
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color Lerp( Color from, Color to, float t )
		{
			// t is not clamped here, unlike Unity's Color.Lerp, which clamps it to 0..1.
			return new Color( from.r + ( to.r - from.r ) * t, from.g + ( to.g - from.g ) * t, from.b + ( to.b - from.b ) * t, from.a + ( to.a - from.a ) * t );
		}
	}

	public class Object
	{
		public static Object Instantiate( Object original )
		{
			return ( (GameObject)original )._Copy( null );
		}
	}

	public class TextAsset : Object
	{
		public string text;

		public TextAsset( string text ) { this.text = text; }
	}

	// Assets added by the engine's program, else text files under Resources/ beside the program.
	public static class Resources
	{
		internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		public static Object Load( string path )
		{
			Object asset;
			if( s_Assets.TryGetValue( path, out asset ) ) {
				return asset;
			}
			string file = Path.Combine( System.AppContext.BaseDirectory, "Resources", path + ".txt" );
			return File.Exists( file ) ? new TextAsset( File.ReadAllText( file ) ) : null;
		}

		public static T Load<T>( string path ) where T : Object { return Load( path ) as T; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_Scene = new List<GameObject>();

		public string name;
		public Transform transform;
		bool m_Active = true;
		List<Component> m_Components = new List<Component>();

		public GameObject( string name )
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			s_Scene.Add( this );
		}

		public bool activeInHierarchy
		{
			get{ return m_Active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		public static GameObject Find( string name )
		{
			return s_Scene.Find( obj => obj.name == name && obj.activeInHierarchy );
		}

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive( bool value ) { m_Active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			_Add( component );
			return component;
		}

		public T GetComponent<T>() where T : class { return m_Components.Find( c => c is T ) as T; }

		public T[] GetComponents<T>() where T : class
		{
			return m_Components.FindAll( c => c is T ).ConvertAll( c => c as T ).ToArray();
		}

		public void SendMessage( string methodName, object value = null )
		{
			// A message that no component answers is dropped silently, unlike Unity, whose default
			// SendMessage logs an error for a missing receiver.
			foreach( Component component in m_Components.ToArray() ) {
				component._Call( methodName, value );
			}
		}

		void _Add( Component component )
		{
			component.gameObject = this;
			m_Components.Add( component );
			// Awake runs at once even on an inactive object, unlike Unity, which waits until the
			// object is active.
			component._Call( "Awake", null );
		}

		internal GameObject _Copy( Transform parent )
		{
			GameObject copy = new GameObject( name );
			copy.m_Active = m_Active;
			copy.transform.parent = parent;
			foreach( Component component in m_Components ) {
				copy._Add( component._Clone() );
			}
			foreach( Transform child in transform.m_Children ) {
				child.gameObject._Copy( copy.transform );
			}
			return copy;
		}

		internal void _Leave()
		{
			s_Scene.Remove( this );
			transform.m_Children.ForEach( child => child.gameObject._Leave() );
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get{ return gameObject.transform; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>() where T : class
		{
			// Inactive children are searched too, unlike Unity's GetComponentsInChildren without
			// arguments, which skips them.
			List<T> found = new List<T>( gameObject.GetComponents<T>() );
			foreach( Transform child in transform.m_Children ) {
				found.AddRange( child.GetComponentsInChildren<T>() );
			}
			return found.ToArray();
		}

		internal Component _Clone() { return (Component)MemberwiseClone(); }

		internal void _Call( string methodName, object value )
		{
			MethodInfo method = GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			if( method != null ) {
				method.Invoke( this, method.GetParameters().Length == 0 ? null : new object[]{ value } );
			}
		}
	}

	public class Transform : Component
	{
		Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Transform parent
		{
			get{ return m_Parent; }
			set{
				if( m_Parent != null ) {
					m_Parent.m_Children.Remove( this );
				}
				m_Parent = value;
				if( value != null ) {
					value.m_Children.Add( this );
				}
			}
		}

		// Finds a child by its path ("a/b/c"), active or not.
		public Transform Find( string path )
		{
			Transform found = this;
			foreach( string name in path.Split( '/' ) ) {
				found = found.m_Children.Find( child => child.gameObject.name == name );
				if( found == null ) {
					return null;
				}
			}
			return found;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;
	}

	public class AndroidJavaObject : System.IDisposable
	{
		string m_Name;

		public AndroidJavaObject( string name ) { m_Name = name; }

		public T GetStatic<T>( string fieldName ) { return (T)(object)new AndroidJavaObject( m_Name + "." + fieldName ); }

		public void Call( string methodName, params object[] args )
		{
			System.Console.WriteLine( "Android: " + m_Name + "." + methodName + "(" + string.Join( ", ", args ) + ")" );
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className ) : base( className ) { }
	}

	// The engine's part, for the program that plays it: frames, assets and a clean scene.
	public static class Engine
	{
		// One frame: Start once on each enabled behaviour of an active object, then Update on every started one.
		public static void Frame( float deltaTime )
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach( GameObject obj in GameObject.s_Scene.FindAll( obj => obj.activeInHierarchy ) ) {
				behaviours.AddRange( obj.GetComponents<MonoBehaviour>() );
			}
			foreach( MonoBehaviour behaviour in behaviours ) {
				if( behaviour.enabled && !behaviour.m_Started ) {
					behaviour.m_Started = true;
					behaviour._Call( "Start", null );
				}
			}
			foreach( MonoBehaviour behaviour in behaviours ) {
				if( behaviour.enabled && behaviour.m_Started && behaviour.gameObject.activeInHierarchy ) {
					behaviour._Call( "Update", null );
				}
			}
		}

		// Makes a prefab built in code an asset: out of the scene, loadable at path.
		public static void AddAsset( string path, GameObject prefab )
		{
			prefab._Leave();
			Resources.s_Assets[path] = prefab;
		}

		public static void Reset()
		{
			GameObject.s_Scene.Clear();
			Resources.s_Assets.Clear();
			Time.deltaTime = 0.0f;
			Application.isEditor = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}
}
