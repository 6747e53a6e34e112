/*
 * Packs the text of every non-empty sign into a serializable network message, then later writes
 * that text back onto the sign in a given array whose ObjectIndex matches each saved entry. Saved
 * entries are built with RGDType.Block.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Message_Sign_Create : Message_NetworkBehaviour
{
	public RGD_TextWriterObject[] rgdsigns;
    public Message_Sign_Create(Messages p_type, MonoBehaviour_Network p_behaviour, TextWriterObject[] p_signs) : base(p_type, p_behaviour)
    {
		List<RGD_TextWriterObject> temprgds = new List<RGD_TextWriterObject>();

		// When p_signs is null the constructor returns before assigning rgdsigns, so it stays null
		// and RestoreSigns does nothing.
		if (p_signs == null)
			return;

		for (int i = 0; i < p_signs.Length; i++)
		{
			// Signs with empty text are not saved, so restoring leaves such signs untouched.
			if (p_signs[i].GetText() != string.Empty)
			{
				temprgds.Add(new RGD_TextWriterObject(RGDType.Block, p_signs[i]));
			}
		}

		rgdsigns = temprgds.ToArray();
    }

	public void RestoreSigns(TextWriterObject[] p_signs)
	{
		if (p_signs == null || p_signs.Length == 0 || rgdsigns == null)
			return;


		foreach (RGD_TextWriterObject rgd in rgdsigns)
		{
			if(rgd != null)
			{
				// Saved entries with no matching sign in p_signs are skipped.
				TextWriterObject sign = GetSignFromObjectIndex(p_signs, rgd.connectedObjectIndex);
				if (sign != null)
				{
					sign.SetText(rgd.text, true);
				}
			}
		}
	}

	/// <summary>
	/// Linear scan that returns the first sign whose ObjectIndex equals objectIndex, or null if
	/// none matches.
	/// </summary>
	private TextWriterObject GetSignFromObjectIndex(TextWriterObject[] p_signs, uint objectIndex)
	{
		for (int i = 0; i < p_signs.Length; i++)
		{
			if(p_signs[i].ObjectIndex == objectIndex)
			{
				return p_signs[i];
			}
		}

		return null;
	}
}
