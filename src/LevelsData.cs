/*
 * Asset holding per-level description strings and highway distances, creatable from the editor's
 * asset menu.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Levels/LevelsData")]
public class LevelsData : ScriptableObject
{
    public string[] levelsDescription;
    public float[] highwayDistance;
}
