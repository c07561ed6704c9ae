/*
 * Shows frames per second as the inverse of the mean frame time over the last 200 frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// FPSDisplay outputs frame per second to its text member.
/// </summary>
[RequireComponent(typeof(Text))]
public class FPSDisplay : MonoBehaviour
{
	private Text		text;

	private List<float> times;

	private void Start()
	{
		text = GetComponent<Text>();
		times = new List<float>();
	}


	private void Update()
	{
		times.Add(Time.deltaTime);
		if (times.Count > 200)
			times.RemoveAt(0);
		float time = 0f;
		foreach (var t in times)
			time += t;
		// For example, 200 frames of 0.02 s average 0.02, which shows 50; until 200 frames exist,
		// the mean covers only the frames seen so far.
		float avgTime = time / times.Count;
		text.text = (1f / avgTime).ToString();
	}
}
