/*
 * Holds one node of a quest map: its place, sprite, region, level and the ids of the nodes that
 * follow it, which link the nodes into paths.
 */
using System.Collections.Generic;
using UnityEngine;

// An encounter node of a quest's map
public class MapEncounter
{
    public int id;
    public Vector3 position;
    public Sprite sprite;
    public Regions region;
    public int encounterLevel;
    public List<int> nextEncounters;

    public MapEncounter(int id, Vector3 position, Sprite sprite, Regions region, int encounterLevel, List<int> nextEncounters)
    {
        this.id = id;
        this.position = position;
        this.sprite = sprite;
        this.region = region;
        this.encounterLevel = encounterLevel;
        // The list is stored as passed, not copied, so the caller's later changes to it show here.
        this.nextEncounters = nextEncounters;
    }

    // One next encounter only
    public MapEncounter(int id, Vector3 position, Sprite sprite, int region, int encounterLevel, int nextEncounter)
        : this(id, position, sprite, (Regions)region, encounterLevel, new List<int> { nextEncounter })
    {
    }
}
