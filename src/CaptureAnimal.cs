/*
 * Tracks whether an animal can still be captured and fires OnIsCaptured whenever IsCaptured is set
 * to true; capturing also makes IsCapturable false.
 */
using UnityEngine;

public class CaptureAnimal : MonoBehaviour
{
	public bool IsCapturable { get { return _isCapturable && !IsCaptured; } set { _isCapturable = value; } }
	private bool _isCapturable = true;

	private bool _isCaptured;

	public bool IsCaptured
	{
		get
		{
			return _isCaptured;
		}
		set
		{
			_isCaptured = value;
			// Setting true again fires the event again, while setting false fires nothing.
			if (_isCaptured)
			{
				SendOnIsCaptured();
			}
		}
	}

	public System.Action OnIsCaptured;

	public void SendOnIsCaptured()
	{
		if (OnIsCaptured != null)
		{
			OnIsCaptured();
		}
	}
}
