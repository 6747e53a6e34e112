/*
 * Holds the valid and invalid materials plus the mesh renderer and filter for a preview object.
 * Show and Hide switch its GameObject on and off, and Remove destroys it.
 */
using System;
using UnityEngine;

public class GhostDisplayer : MonoBehaviour
{
	public Material validMaterial;

	public Material invalidMaterial;

    public MeshRenderer meshRenderer;
    
    public MeshFilter meshFilter;
    
	public void Show()
	{
		base.gameObject.SetActiveSafe(true);
	}

	public void Hide()
	{
		base.gameObject.SetActiveSafe(false);
	}

	public void Remove()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
