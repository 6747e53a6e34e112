/*
 * Keeps a short rolling list of recent floats. Each added value is appended, passed to
 * OnValueAdded subscribers and then the oldest entries are trimmed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationCurveDisplayer : MonoBehaviour
{
	public List<float> values;

	public int maxSavedValuesLocally = 5;

	public Action<float> OnValueAdded;

	private void CheckListCount()
	{
		for (int i = values.Count - 1; i >= 0; i--)
		{
			// This removes from the front while Count is above maxSavedValuesLocally minus one, so
			// with the default of 5 the list settles at 4 values.
			if (values.Count > maxSavedValuesLocally - 1)
			{
				values.RemoveAt(0);
			}
		}
	}

	public void AddValueToList(float value)
	{
		values.Add(value);
		OnValueAdded?.Invoke(value);
		CheckListCount();
	}

	public void ClearList()
	{
		values.Clear();
	}
}
