/*
 * Counts elapsed time up from zero, capped at a fixed length, and reports progress as a 0 to 1
 * fraction that Finished compares with 1.
 */
using UnityEngine;

/// <summary>
/// Timer class that counts up from 0 to a given length.
/// </summary>
public class CounterTimer {

	private float time;
	private float length = 1;

	public CounterTimer( float length ) {
		this.length = length;
		time = 0;
	}

	/// <summary>
	/// Caps at length, e.g. length 1, time 0.8 and delta 0.5 give 1 rather than 1.3, so Finished
	/// becomes exactly true.
	/// </summary>
	public void Update(float delta){
		if( time + delta >= length ) {
			time = length;
		} else {
			time += delta;
		}
	}

	public bool Finished {
		get {
			return NormalizedTime == 1;
		}
	}

	public float NormalizedTime {
		get {
			// A zero length counts as already complete and avoids dividing by zero.
			return length == 0 ? 1 : Mathf.Clamp01( time/length );
		}
	}

	public float CurrentTime {
		get {
			return time;
		}
	}

	public float Length {
		get {
			return length;
		}
	}

	public void ResetTimer() {
		time = 0;
	}

	/// <summary>
	/// Lets a timer reference be tested directly as a condition; it is true whenever the reference
	/// is not null.
	/// </summary>
	public static implicit operator bool( CounterTimer exists ) {
		return exists != null;
	}
}
