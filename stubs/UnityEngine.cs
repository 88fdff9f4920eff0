// Unity engine stand-in, not Unity: only the members that src/ and example/ call. Objects and components,
// the MonoBehaviour messages (Awake, OnEnable, OnDisable, Start, Update), coroutines, scene loads, audio
// sources, Resources (WAV files only) and JsonUtility. Time is simulated: each Application.Step is one frame
// of Time.deltaTime. Application.Scenes, Step and HostLog are the host's side, the stand-in's own members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool keepOnLoad;

		public static void Destroy( Object obj )
		{
			if( obj is GameObject gameObject )
			{
				gameObject.SetActive( false );
				foreach( Transform child in gameObject.transform.children.ToList() ) Destroy( child.gameObject );
				GameObject.all.Remove( gameObject );
			}
			else if( obj is Component component )
			{
				component.gameObject.components.Remove( component );
				( component as Behaviour )?.Refresh();
			}
		}

		public static void DontDestroyOnLoad( Object obj )
		{
			( (GameObject)obj ).keepOnLoad = true;
		}

		/// <summary>Unity finds active objects only, unless asked to include the inactive ones.</summary>
		public static T[] FindObjectsOfType<T>( bool includeInactive = false ) where T : Object
		{
			return GameObject.all.SelectMany( g => g.components ).OfType<T>()
				.Where( c => includeInactive || ( c as Component ).gameObject.activeInHierarchy ).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { isEnabled = value; Refresh(); }
		}
		internal virtual void Refresh() { }
	}

	public class MonoBehaviour : Behaviour
	{
		private bool awoken;
		internal bool live, started;
		private readonly List<(IEnumerator routine, float until)> routines = new List<(IEnumerator, float)>();

		internal void Send( string message )
		{
			GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes )?.Invoke( this, null );
		}

		/// <summary>Sends Awake and OnEnable, or OnDisable, as the behaviour comes alive or goes.</summary>
		internal override void Refresh()
		{
			if( Application.loading ) return;
			bool now = enabled && gameObject.activeInHierarchy && gameObject.components.Contains( this );
			if( now == live ) return;
			live = now;
			if( now && !awoken )
			{
				awoken = true;
				Send( "Awake" );
			}
			Send( now ? "OnEnable" : "OnDisable" );
			if( !gameObject.activeInHierarchy ) routines.Clear();
		}

		public void StartCoroutine( IEnumerator routine )
		{
			if( routine.MoveNext() )
			{
				float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : Time.deltaTime / 2;
				routines.Add( ( routine, Time.time + wait ) );
			}
		}

		internal void RunCoroutines()
		{
			foreach( var waiting in routines.ToList() )
			{
				if( !live || Time.time < waiting.until - 1e-4f ) continue;
				routines.Remove( waiting );
				StartCoroutine( waiting.routine );
			}
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds( float seconds ) { this.seconds = seconds; }
	}

	[AttributeUsage( AttributeTargets.Field )]
	public class SerializeField : Attribute { }

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject( string name = "GameObject" )
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add( this );
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

		public void SetActive( bool value )
		{
			active = value;
			foreach( Behaviour behaviour in Behaviours() ) behaviour.Refresh();
		}

		internal IEnumerable<Behaviour> Behaviours()
		{
			return components.OfType<Behaviour>().ToList().Concat( transform.children.ToList().SelectMany( c => c.gameObject.Behaviours() ) );
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add( component );
			( component as Behaviour )?.Refresh();
			return component;
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove( this );
				parentTransform = value;
				value?.children.Add( this );
				gameObject.SetActive( gameObject.activeSelf );
			}
		}

		public Transform FindChild( string name ) => children.FirstOrDefault( c => c.gameObject.name == name );
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +( Vector3 a, Vector3 b ) => new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	/// <summary>Plays nothing aloud: it tells the host what starts and stops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		private bool playing;
		private float playedAt;
		/// <summary>A clip that does not loop ends after its length.</summary>
		public bool isPlaying => playing && ( loop || Time.time < playedAt + clip.length );

		public void Play()
		{
			if( clip == null ) return;
			playing = true;
			playedAt = Time.time;
			Application.HostLog( "play " + clip.name );
		}
		public void Stop() => halt( "stop " );
		public void Pause() => halt( "pause " );
		private void halt( string what )
		{
			if( !isPlaying ) return;
			playing = false;
			Application.HostLog( what + clip.name );
		}
	}

	public static class Resources
	{
		/// <summary>Loads a file under the Resources folder beside the program; a WAV becomes an AudioClip.</summary>
		public static Object Load( string path )
		{
			string folder = Path.Combine( AppContext.BaseDirectory, "Resources", Path.GetDirectoryName( path ) );
			string file = Directory.Exists( folder ) ? Directory.GetFiles( folder, Path.GetFileName( path ) + ".wav" ).FirstOrDefault() : null;
			if( file == null ) return null;
			byte[] wav = File.ReadAllBytes( file );
			// RIFF chunks follow the 12-byte header; the length is the data chunk's size over the byte rate.
			int at = 12;
			while( Encoding.ASCII.GetString( wav, at, 4 ) != "data" ) at += 8 + BitConverter.ToInt32( wav, at + 4 );
			return new AudioClip { name = Path.GetFileNameWithoutExtension( file ), length = (float)BitConverter.ToInt32( wav, at + 4 ) / BitConverter.ToInt32( wav, 28 ) };
		}
	}

	public static class Application
	{
		public static string persistentDataPath = ".";
		public static string loadedLevelName { get; private set; }
		/// <summary>The host's side: the builder of each scene, by name, in place of Unity's scene files.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>The host's side: what the player would see or hear, told as text.</summary>
		public static Action<string> HostLog = text => { };
		internal static bool loading;
		private static string pendingLevel;

		/// <summary>As in Unity, the scene changes at the end of the frame.</summary>
		public static void LoadLevel( string name ) { pendingLevel = name; }

		/// <summary>The host's side: one frame. Start, Update, coroutines, then a scene load asked for.</summary>
		public static void Step()
		{
			Time.frameCount++;
			List<MonoBehaviour> behaviours = GameObject.all.ToList().SelectMany( g => g.components.ToList() ).OfType<MonoBehaviour>().ToList();
			foreach( MonoBehaviour behaviour in behaviours.Where( b => b.live && !b.started ) )
			{
				behaviour.started = true;
				behaviour.Send( "Start" );
			}
			foreach( MonoBehaviour behaviour in behaviours.Where( b => b.live ) ) behaviour.Send( "Update" );
			foreach( MonoBehaviour behaviour in behaviours ) behaviour.RunCoroutines();
			if( pendingLevel == null ) return;

			string name = pendingLevel;
			pendingLevel = null;
			foreach( GameObject root in GameObject.all.Where( g => g.transform.parent == null && !g.keepOnLoad ).ToList() ) Object.Destroy( root );
			// The scene's fields are set before Awake, as Unity does with a scene file.
			loading = true;
			if( Scenes.TryGetValue( name, out Action build ) ) build();
			loading = false;
			loadedLevelName = name;
			HostLog( "scene " + name );
			foreach( GameObject gameObject in GameObject.all.ToList() ) gameObject.SetActive( gameObject.activeSelf );
		}
	}

	public static class Time
	{
		public static int frameCount;
		public static readonly float deltaTime = 1f / 30f;
		public static float time => frameCount * deltaTime;
	}

	public static class Handheld
	{
		public static void Vibrate() => Application.HostLog( "vibrate" );
	}

	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson( object obj ) => JsonSerializer.Serialize( obj, obj.GetType(), options );
		public static T FromJson<T>( string json ) => JsonSerializer.Deserialize<T>( json, options );
	}
}
