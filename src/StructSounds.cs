/*
 * Serializable pair of a name and an audio clip.
 */
using UnityEngine;

[System.Serializable]
public struct StructSounds
{
    public string name;
    public AudioClip clip;
}
