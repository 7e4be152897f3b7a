// Stand-in for the Unity engine, which is not on these machines: the frame loop, time, coroutines,
// PlayerPrefs kept in memory and Random. No rendering, physics, scene loading or real audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, Single wakeAt)> waiting = new List<(MonoBehaviour, IEnumerator, Single)>();
		
		// Empties the scene, the coroutines, PlayerPrefs and the clock.
		public static void Reset() {
			objects.Clear();
			waiting.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0;
		}
		
		// Runs the routine up to its next yield; a WaitForSeconds holds it back that long, any other yield a frame.
		internal static void Resume( MonoBehaviour owner , IEnumerator routine ) {
			if( routine.MoveNext() ) {
				waiting.Add( ( owner , routine , Time.time + ( ( routine.Current as WaitForSeconds )?.seconds ?? 0 ) ) );
			}
		}
		
		public static void RunFrame( Single deltaTime ) {
			Time.time += deltaTime;
			foreach( MonoBehaviour b in Behaviours() ) {
				if( !b.started ) {
					b.started = true;
					b.Call( "Start" );
				}
			}
			var due = waiting.Where( w => w.wakeAt <= Time.time ).ToList();
			waiting.RemoveAll( due.Contains );
			foreach( var w in due ) {
				if( !w.owner.gameObject.destroyed ) {
					Resume( w.owner , w.routine );
				}
			}
			foreach( NavMeshAgent agent in Live<NavMeshAgent>() ) {
				agent.Move( deltaTime );
			}
			foreach( MonoBehaviour b in Behaviours() ) {
				b.Call( "Update" );
			}
			objects.RemoveAll( o => o.destroyed );
		}
		
		// The components of type T on objects not destroyed.
		static T[] Live<T>() {
			return objects.Where( o => !o.destroyed ).SelectMany( o => o.components ).OfType<T>().ToArray();
		}
		
		static MonoBehaviour[] Behaviours() {
			return Live<MonoBehaviour>().Where( b => b.enabled ).ToArray();
		}
	}
	
	public static class Time {
		public static Single time;
	}
	
	public class WaitForSeconds {
		internal Single seconds;
		
		public WaitForSeconds( Single seconds ) {
			this.seconds = seconds;
		}
	}
	
	public static class PlayerPrefs {
		internal static Dictionary<String, Int32> values = new Dictionary<String, Int32>();
		
		public static void SetInt( String key , Int32 value ) {
			values[key] = value;
		}
		
		public static Int32 GetInt( String key , Int32 defaultValue ) {
			return values.GetValueOrDefault( key , defaultValue );
		}
	}
	
	public static class Random {
		static System.Random random = new System.Random();
		
		// max is excluded.
		public static Int32 Range( Int32 min , Int32 max ) {
			return random.Next( min , max );
		}
	}
}
