/*
 * Serializable entries pairing an audio clip with a pitch, or with a delay and name.
 */
using UnityEngine;
using System;

 [Serializable]
 public class PitchedSound
 {
 	public AudioClip clip;
 	public float pitch = 1f;
 }

 [Serializable]
 public class IdleAnimSound
 {
 	public AudioClip clip;
 	public float delay;
 	public string name;
 }
