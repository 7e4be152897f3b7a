// Stand-in for the Unity engine, which is not on these machines: vectors, the animator, the navigation
// agent (straight lines, no path finding) and audio that only keeps a record of the clips it started.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public Single x, y, z;
		
		public Vector3( Single x , Single y , Single z ) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public Single magnitude { get { return MathF.Sqrt( x * x + y * y + z * z ); } }
		
		public static Single Distance( Vector3 a , Vector3 b ) {
			return ( a - b ).magnitude;
		}
		
		public static Vector3 operator +( Vector3 a , Vector3 b ) {
			return new Vector3( a.x + b.x , a.y + b.y , a.z + b.z );
		}
		
		public static Vector3 operator -( Vector3 a , Vector3 b ) {
			return new Vector3( a.x - b.x , a.y - b.y , a.z - b.z );
		}
		
		public static Vector3 operator *( Vector3 a , Single d ) {
			return new Vector3( a.x * d , a.y * d , a.z * d );
		}
	}
	
	public class Animator : Behaviour {
		Dictionary<String, Single> floats = new Dictionary<String, Single>();
		Dictionary<String, Boolean> bools = new Dictionary<String, Boolean>();
		
		public void SetFloat( String name , Single value ) {
			floats[name] = value;
		}
		
		public Single GetFloat( String name ) {
			return floats.GetValueOrDefault( name );
		}
		
		public void SetBool( String name , Boolean value ) {
			bools[name] = value;
		}
		
		public Boolean GetBool( String name ) {
			return bools.GetValueOrDefault( name );
		}
	}
	
	public class NavMeshAgent : Behaviour {
		public const Single speed = 3.5f;
		Vector3 goal;
		Boolean hasGoal;
		public Vector3 velocity;
		
		public Vector3 destination {
			get { return goal; }
			set { goal = value; hasGoal = true; }
		}
		
		// Moves straight toward the destination at a fixed speed.
		internal void Move( Single deltaTime ) {
			velocity = new Vector3();
			if( enabled && hasGoal ) {
				Vector3 d = goal - transform.position;
				Single step = Math.Min( speed * deltaTime , d.magnitude );
				if( step > 0 ) {
					velocity = d * ( step / d.magnitude / deltaTime );
					transform.position = transform.position + velocity * deltaTime;
				}
			}
		}
	}
	
	public class AudioClip : Object {
		public Single length;
	}
	
	public class AudioSource : Behaviour {
		public Single volume = 1;
		public AudioClip clip;
		Single playingUntil = -1;
		public List<AudioClip> played = new List<AudioClip>();
		
		// True from Play or PlayOneShot until Stop or Pause, or until the clip's length has passed.
		public Boolean isPlaying { get { return Time.time < playingUntil; } }
		
		public void Play() {
			PlayOneShot( clip );
		}
		
		public void Stop() {
			playingUntil = -1;
		}
		
		public void Pause() {
			Stop();
		}
		
		public void PlayOneShot( AudioClip clip ) {
			played.Add( clip );
			playingUntil = Math.Max( playingUntil , Time.time + clip.length );
		}
		
		public void PlayOneShot( AudioClip clip , Single volumeScale ) {
			PlayOneShot( clip );
		}
	}
}
