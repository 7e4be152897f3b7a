// Stand-in for the Unity engine, which is not on these machines: game objects, components and behaviours,
// with only the members the scripts call and what a start and the tests need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public String name;
		
		// The object leaves the scene at the end of the frame; the caller's code runs on.
		public static void Destroy( Object obj ) {
			( ( obj as Component )?.gameObject ?? ( GameObject )obj ).destroyed = true;
		}
		
		/// <summary>
		/// A component passed here makes the cast throw in this stub, unlike Unity, which keeps the
		/// component's game object.
		/// </summary>
		public static void DontDestroyOnLoad( Object target ) {
			( ( GameObject )target ).keptOnLoad = true;
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		
		public Component GetComponent( Type type ) {
			return gameObject.GetComponent( type );
		}
		
		public void SendMessage( String methodName , System.Object value ) {
			Boolean received = false;
			foreach( Component c in gameObject.components.ToArray() ) {
				MethodInfo m = c.GetType().GetMethod( methodName , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				if( m != null ) {
					m.Invoke( c , new[] { value } );
					received = true;
				}
			}
			if( !received ) {
				Console.WriteLine( "SendMessage " + methodName + " has no receiver!" );
			}
		}
	}
	
	public class Behaviour : Component {
		public Boolean enabled = true;
	}
	
	public class MonoBehaviour : Behaviour {
		internal Boolean started;
		
		public void StartCoroutine( IEnumerator routine ) {
			Engine.Resume( this , routine );
		}
		
		internal void Call( String method ) {
			GetType().GetMethod( method , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic , Type.EmptyTypes )?.Invoke( this , null );
		}
	}
	
	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal Boolean destroyed;
		public Boolean keptOnLoad;
		public Transform transform;
		
		public GameObject( String name ) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add( this );
		}
		
		public static GameObject Find( String name ) {
			return Engine.objects.Find( o => !o.destroyed && o.name == name );
		}
		
		public Component GetComponent( Type type ) {
			return components.Find( c => type.IsInstanceOfType( c ) );
		}
		
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add( c );
			( c as MonoBehaviour )?.Call( "Awake" );
			return c;
		}
	}
	
	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3( 0 , 0 , 1 );
		
		public void LookAt( Transform target ) {
			Vector3 d = target.position - position;
			if( d.magnitude > 0 ) {
				forward = d * ( 1 / d.magnitude );
			}
		}
	}
}
