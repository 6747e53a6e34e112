/*
 * Keeps the list of notes and answers, through the notebook registered in Awake, whether any
 * unlocked note points to a given destination.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ChunkPointType
{
    Landmark_RadioTower,
    Landmark_CaravanIsland
}

/// <summary>
/// A note whose radio frequency points at a destination.
/// </summary>
[Serializable]
public class NoteBookNote
{
    public ChunkPointType destination;
    public bool isUnlocked;
}

public class NoteBook : MonoBehaviour
{
    public List<NoteBookNote> notes = new List<NoteBookNote>();

    private void Awake()
    {
        ComponentManager<NoteBook>.Value = this;
    }

    public static bool HasUnlockedFrequencyNoteAtDestination(ChunkPointType destination)
    {
        // False when the list is empty or holds only locked notes for that place.
        return ComponentManager<NoteBook>.Value.notes.Exists(note => note.isUnlocked && note.destination == destination);
    }
}
