/*
 * Holds one saved level: its parts, gravity, fill rate and five medal time thresholds, marked
 * serializable.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class SlothSave1
{
	public List<LevelPart> parts;
	public float gravity;
	public float fillRate;
	public float bronzeMedalTime;
	public float silverMedalTime;
	public float goldMedalTime;
	public float developerMedalTime;
	public float legendMedalTime;
}
