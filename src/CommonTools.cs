/*
 * Static helpers for Unity scene objects. They restart animations and particle effects, and they
 * stop effects. They search a transform hierarchy breadth-first by name or tag, merge and shuffle
 * arrays, and toggle activity without redundant calls. The two PlayEffect overloads and the two
 * StopEffect overloads each gather child components first, then hand the array to the array
 * version.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class CommonTools
{
	public const string TAG_PLAYER = "Player";

	public const string TAG_OBSTACLE = "Obstacle";

	public const string NAME_PLAYER = "Player";

	/// <summary>
	/// Covers both animation systems, Animator and the legacy Animation, on the object and all of
	/// its children.
	/// </summary>
	public static void PlayAnimation(GameObject obj)
	{
		Animator[] animators = obj.GetComponentsInChildren<Animator>();
		if(animators != null)
		{
			for(int i = 0; i < animators.Length; i++)
			{
				animators[i].Play(0);
				// A zero-length update applies the restarted state immediately instead of waiting
				// for the next frame's tick.
				animators[i].Update(0);
			}
		}

		Animation[] animations = obj.GetComponentsInChildren<Animation>();
		if(animations != null)
		{
			for(int i = 0; i < animations.Length; i++)
			{
                animations[i].Play();
				animations[i].Rewind();
			}
		}
	}

	public static float PlayEffect(GameObject effect) {
		ParticleSystem[] particles = effect.GetComponentsInChildren<ParticleSystem>();
		return PlayEffect(particles);
	}

	/// <summary>
	/// Restarts each system and returns the longest finite play time among the non-looping systems
	/// with emission on. Looping systems add nothing, so an all-looping set returns 0.
	/// </summary>
	public static float PlayEffect(ParticleSystem[] particles) {
		float wait = 0;
		if (particles != null)
		{
			for (int i = 0; i < particles.Length; i++)
			{
				if (particles[i].enableEmission)
				{
					if (!particles[i].loop)
					{
						if (particles[i].emissionRate <= 0)
						{
							// With no continuous emission, only the delay and one particle
							// lifetime count. For example, a delay of 0.5 and a lifetime of 1
							// gives 1.5.
							wait = Mathf.Max(wait, particles[i].startDelay + particles[i].startLifetime);
						}
						else
						{
							// For example, a delay of 0.5, a duration of 2 and a lifetime of 1
							// gives 0.5 + max(2, 1) = 2.5.
							wait = Mathf.Max(wait, particles[i].startDelay + Mathf.Max(particles[i].duration, particles[i].startLifetime));
						}
					}
				}

				// Every system is rewound and played, including those skipped by the timing checks
				// above.
				particles[i].time = 0;
				particles[i].Play();
			}
		}

		return wait;
	}

	public static void StopEffect(GameObject effect)
	{
		ParticleSystem[] particles = effect.GetComponentsInChildren<ParticleSystem>();
		StopEffect(particles);
	}

	public static void StopEffect(ParticleSystem[] particles)
	{
		if (particles != null)
		{
			for (int i = 0; i < particles.Length; i++)
			{
                // Only running systems are stopped, and Clear also removes the particles that are
                // already alive.
                if(particles[i].isPlaying)
                {
                    particles[i].Stop();
                    particles[i].Clear();
                }
			}
		}
	}

	/// <summary>
	/// Breadth-first search that checks the root itself first and uses the list as a queue. The
	/// shallowest match is returned, or null if no name matches.
	/// </summary>
	public static Transform FindChildByName(Transform tr , string childName)
	{
		List<Transform> list = new List<Transform>();
		list.Add(tr);
		
		while(list.Count > 0)
		{
			if(list[0].name == childName)return list[0];
			
			for (int i = 0; i < list[0].childCount; i++)
			{
				list.Add(list[0].GetChild(i));
			}
			list.RemoveAt(0);
		}
		return null;
	}


	public static Transform FindChildByTag(Transform tr, string tag)
	{
		List<Transform> list = new List<Transform>();
		list.Add(tr);

		while (list.Count > 0)
		{
			// An exception from the tag check is logged with the object's name. The search then
			// still queues that object's children.
			try
			{
				if(list[0].tag == tag)return list[0];
			}
			catch(Exception)
			{
				DortanorLog.Error(list[0].name + ": tag不存在");
			}

			for (int i = 0; i < list[0].childCount; i++)
			{
				list.Add(list[0].GetChild(i));
			}
			list.RemoveAt(0);
		}

		return null;
	}

	/// <summary>
	/// Same breadth-first walk as FindChildByTag, but it collects every match in visit order. It
	/// returns an empty array when nothing matches.
	/// </summary>
	public static Transform[] FindChildByTags(Transform tr, string tag)
	{
		List<Transform> list = new List<Transform>();
		list.Add(tr);

		List<Transform> ret = new List<Transform>();

		while (list.Count > 0)
		{
			try
			{
				if(list[0].tag == tag)ret.Add(list[0]);
			}
			catch(Exception)
			{
				DortanorLog.Error(list[0].name + ": tag不存在");
			}

			for (int i = 0; i < list[0].childCount; i++)
			{
				list.Add(list[0].GetChild(i));
			}
			list.RemoveAt(0);
		}

		return ret.ToArray();
	}

	/// <summary>
	/// Null entries are skipped in both the length pass and the copy pass. For example, [1,2],
	/// null, [3] gives [1,2,3].
	/// </summary>
	public static T[] CombineArrays<T>(params T[][] arrays) {
		if (arrays.Length == 0) return new T[0];
		int length = 0;
		for (int i = 0; i < arrays.Length; i++) {
			if (arrays[i] != null) length += arrays[i].Length;
		}
		T[] ret = new T[length];
		int index = 0;
		for (int i = 0; i < arrays.Length; i++) {
			if (arrays[i] != null) {
				arrays[i].CopyTo(ret, index);
				index += arrays[i].Length;
			}
		}
		return ret;
	}

	/// <summary>
	/// Returns every integer from minValue to maxValue inclusive, in random order. For example,
	/// 2..4 might give [3,2,4].
	/// </summary>
	public static int[] RandomRange(int minValue, int maxValue) {
		int length = maxValue - minValue + 1;
		List<int> list = new List<int>();
		for (int i = 0; i < length; i++) {
			list.Add(minValue + i);
		}
		int[] ret = new int[length];
		int index = 0;
		while (list.Count > 0) {
			// The integer Range overload excludes its upper bound, so n is always a valid index.
			// Removing the picked value prevents repeats.
			int n = UnityEngine.Random.Range(0, list.Count);
			ret[index++] = list[n];
			list.RemoveAt(n);
		}
		return ret;
	}
	
	/// <summary>
	/// Shuffles the array in place and returns the same instance. The copy is needed because
	/// writing into the array would otherwise overwrite values not yet read. A null array, or one
	/// of length 0 or 1, is returned untouched.
	/// </summary>
	public static T[] RandomArrayElements<T>(T[] array) {
		if (array != null && array.Length > 1) {
			int[] indeies = RandomRange(0, array.Length - 1);
			T[] checkArray = new T[array.Length];
			Array.Copy(array, checkArray, array.Length);
			for (int i = 0; i < array.Length; i++) {
				array[i] = checkArray[indeies[i]];
			}
		}
		return array;
	}

	/// <summary>
	/// Extension method that calls SetActive only when the object's own flag differs. activeSelf
	/// ignores whether its parents are active.
	/// </summary>
	public static void SetSafeActive(this GameObject gameObject, bool active){
		if (gameObject.activeSelf != active) {
			gameObject.SetActive(active);
		}
	}
}
